// Stand-in for the iTween tweening plug-in and its iTweenPath editor component:
// only what the game calls (MoveTo/ScaleTo/RotateTo/FadeTo with a Hash of options, named paths).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack, easeOutQuart }

	enum Kind { Move, Path, Scale, Rotate, Fade }

	Kind kind;
	float time = 1f, delay, elapsed;
	/// <summary>
	/// A tween given no easetype runs linear here, whereas iTween's default is easeOutExpo.
	/// </summary>
	EaseType ease = EaseType.linear;
	string onComplete;
	GameObject onCompleteTarget;
	bool started, orientToPath;
	Vector3 from, to;
	Vector3[] path;
	float fromAlpha, toAlpha;

	/// <summary>
	/// Arguments are read as key then value. A trailing unpaired argument is dropped silently here,
	/// whereas iTween logs an error and returns null.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		if (args.Contains("path"))
		{
			iTween t = Add(target, args, Kind.Path);
			t.path = args["path"] as Vector3[];
			t.orientToPath = args.Contains("orienttopath") && (bool)args["orienttopath"];
			if (t.path == null) Debug.LogWarning("iTween: MoveTo with no path on " + target.name);
		}
		else
			Add(target, args, Kind.Move).to = (Vector3)args["position"];
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Add(target, args, Kind.Scale).to = (Vector3)args["scale"];
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Add(target, args, Kind.Rotate).to = (Vector3)args["rotation"];
	}

	/// <summary>
	/// Here only this object's own GUITexture or renderer fades, whereas iTween also fades children
	/// unless includechildren is false.
	/// </summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		Add(target, args, Kind.Fade).toAlpha = Convert.ToSingle(args["a"]);
	}

	static iTween Add(GameObject target, Hashtable args, Kind kind)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		if (args.Contains("time")) t.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) t.delay = Convert.ToSingle(args["delay"]);
		if (args.Contains("easetype")) t.ease = (EaseType)args["easetype"];
		t.onComplete = args["oncomplete"] as string;
		t.onCompleteTarget = args.Contains("oncompletetarget") ? args["oncompletetarget"] as GameObject : target;
		return t;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) { started = true; EndOthers(); Begin(); }
		float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		Apply(Ease(t));
		if (t < 1f) return;
		if (onComplete != null && onCompleteTarget) onCompleteTarget.SendMessage(onComplete);
		Destroy(this);
	}

	// a tween that starts ends the running one of its kind on this object, without its oncomplete
	void EndOthers()
	{
		foreach (iTween t in GetComponents<iTween>())
			if (t != this && t.started && t.enabled && Group(t.kind) == Group(kind)) { t.enabled = false; Destroy(t); }
	}

	static Kind Group(Kind k) { return k == Kind.Path ? Kind.Move : k; }

	void Begin()
	{
		switch (kind)
		{
			case Kind.Move: from = transform.position; break;
			case Kind.Scale: from = transform.localScale; break;
			case Kind.Rotate: from = transform.eulerAngles; break;
			case Kind.Fade: fromAlpha = GetAlpha(); break;
			case Kind.Path:
				// start from where the object is now, then follow the nodes
				if (path != null && path.Length > 0)
				{
					List<Vector3> pts = new List<Vector3>();
					pts.Add(transform.position);
					pts.AddRange(path);
					path = pts.ToArray();
				}
				break;
		}
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.easeOutQuart: return 1f - Mathf.Pow(1f - t, 4f);
			case EaseType.easeOutBack:
				const float s = 1.70158f;
				float u = t - 1f;
				return u * u * ((s + 1f) * u + s) + 1f;
			default: return t;
		}
	}

	void Apply(float e)
	{
		switch (kind)
		{
			case Kind.Move: transform.position = from + (to - from) * e; break;
			case Kind.Scale: transform.localScale = from + (to - from) * e; break;
			case Kind.Rotate:
				transform.eulerAngles = new Vector3(Angle(from.x, to.x, e), Angle(from.y, to.y, e), Angle(from.z, to.z, e));
				break;
			case Kind.Fade: SetAlpha(fromAlpha + (toAlpha - fromAlpha) * e); break;
			case Kind.Path: FollowPath(Mathf.Clamp01(e)); break;
		}
	}

	// shortest way round from a to b
	static float Angle(float a, float b, float e)
	{
		float d = ((b - a) % 360f + 540f) % 360f - 180f;
		return a + d * e;
	}

	/// <summary>
	/// Here a path tween moves along straight segments between the nodes at an even speed, whereas
	/// iTween moves along a curve through them.
	/// </summary>
	void FollowPath(float e)
	{
		if (path == null || path.Length == 0) return;
		float total = 0f;
		for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
		float left = total * e;
		for (int i = 1; i < path.Length; i++)
		{
			float len = Vector3.Distance(path[i - 1], path[i]);
			if (len <= 0f) continue;
			if (left <= len || i == path.Length - 1)
			{
				Vector3 dir = path[i] - path[i - 1];
				transform.position = path[i - 1] + dir * Mathf.Clamp01(left / len);
				if (orientToPath) transform.rotation = Quaternion.LookRotation(dir);
				return;
			}
			left -= len;
		}
		transform.position = path[path.Length - 1];
	}

	float GetAlpha()
	{
		GUITexture g = GetComponent<GUITexture>();
		if (g) return g.color.a;
		Renderer r = GetComponent<Renderer>();
		return r ? r.material.color.a : 1f;
	}

	void SetAlpha(float a)
	{
		GUITexture g = GetComponent<GUITexture>();
		if (g) { Color c = g.color; c.a = a; g.color = c; return; }
		Renderer r = GetComponent<Renderer>();
		if (r) { Color c = r.material.color; c.a = a; r.material.color = c; }
	}
}

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	/// <summary>
	/// Names are stored and looked up exactly as given here, so case matters, whereas iTweenPath
	/// lowercases them.
	/// </summary>
	static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	void OnEnable()
	{
		if (!string.IsNullOrEmpty(pathName)) paths[pathName] = this;
	}

	void OnDisable() { Unregister(); }
	void OnDestroy() { Unregister(); }

	void Unregister()
	{
		iTweenPath p;
		if (pathName != null && paths.TryGetValue(pathName, out p) && p == this) paths.Remove(pathName);
	}

	static iTweenPath Find(string name)
	{
		iTweenPath p;
		// an entry left over from a world that is gone counts as none
		return paths.TryGetValue(name, out p) && p ? p : null;
	}

	public static Vector3[] GetPath(string name)
	{
		iTweenPath p = Find(name);
		return p == null ? null : p.nodes.ToArray();
	}

	public static Vector3[] GetPathReversed(string name)
	{
		Vector3[] v = GetPath(name);
		if (v != null) Array.Reverse(v);
		return v;
	}
}
