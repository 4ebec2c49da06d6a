// Stand-in for Unity's built-in components: Camera, GUITexture/GUIText, Renderer/Material/Texture,
// colliders (axis-aligned boxes), CharacterController, Rigidbody, Animation and AudioSource records.
// Nothing is drawn or heard: they keep the values the game sets and print what would play.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main
		{
			get
			{
				return StandIn.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
			}
		}
		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float x = (p.x / Screen.width * 2 - 1) * TanHalf * Aspect, y = (p.y / Screen.height * 2 - 1) * TanHalf;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			// A point at or behind the camera gives (-1, -1, depth) here, whereas Unity still
			// projects it and returns mirrored coordinates.
			if (l.z <= 1e-5f) return new Vector3(-1, -1, l.z);
			return new Vector3((l.x / (l.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (l.y / (l.z * TanHalf) + 1) / 2 * Screen.height, l.z);
		}
	}

	public class GUIElement : Behaviour
	{
		/// <summary>
		/// A GUIText gets a zero-size rect at its position here, whereas Unity measures the drawn
		/// text.
		/// </summary>
		public virtual Rect GetScreenRect() { return new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height, 0, 0); }
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		/// <summary>
		/// The transform's scale is ignored here, whereas a Unity GUITexture's size also adds
		/// localScale times the screen size to the inset.
		/// </summary>
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
	}

	public class Texture : Object
	{
		public int width { get; set; } = 64;
		public int height { get; set; } = 64;
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 mainTextureOffset;
		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset;
		}
		/// <summary>Only the main texture's offset is kept.</summary>
		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			if (propertyName == "_MainTex") mainTextureOffset = offset;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats;
		public Material[] materials
		{
			get { if (mats == null || mats.Length == 0) mats = new[] { new Material(name) }; return mats; }
			set { mats = value; }
		}
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }

	public struct Bounds
	{
		public Vector3 min, max;
		public Vector3 center { get { return (min + max) / 2; } }
		public bool Intersects(Bounds o)
		{
			return min.x < o.max.x && max.x > o.min.x && min.y < o.max.y && max.y > o.min.y && min.z < o.max.z && max.z > o.min.z;
		}
	}

	/// <summary>Every collider is an axis-aligned box at its transform's position (+ center), sized by size x scale.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal virtual Vector3 Extent { get { return Vector3.one; } }
		public Bounds bounds
		{
			get
			{
				// Rotation moves only the centre here, whereas Unity's bounds enclose the rotated
				// box.
				Vector3 s = transform.lossyScale;
				Vector3 c = transform.position + transform.rotation * Vector3.Scale(s, center);
				Vector3 half = Vector3.Scale(new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)), Extent) / 2;
				return new Bounds { min = c - half, max = c + half };
			}
		}
		internal bool Raycast(Ray ray, float maxDistance, out float distance)
		{
			Bounds b = bounds;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			distance = tmin;
			return tmin <= tmax && tmin > 0 && tmin <= maxDistance;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Extent { get { return size; } }
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		internal override Vector3 Extent { get { return new Vector3(radius * 2, height, radius * 2); } }

		/// <summary>Moves by motion; stops on top of a solid collider below and reports CollidedBelow.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			// Only downward landing is resolved here: walls and ceilings never block the move or
			// set Sides or Above, unlike Unity's CharacterController.
			Bounds before = bounds;
			transform.position += motion;
			Bounds after = bounds;
			Collider floor = null;
			float top = float.NegativeInfinity;
			if (motion.y <= 0)
				foreach (Collider c in StandIn.Colliders())
				{
					if (c.isTrigger || StandIn.Related(c.transform, transform)) continue;
					Bounds b = c.bounds;
					bool overXZ = after.min.x < b.max.x && after.max.x > b.min.x && after.min.z < b.max.z && after.max.z > b.min.z;
					if (overXZ && after.min.y <= b.max.y + 1e-4f && before.min.y >= b.max.y - 0.05f && b.max.y > top) { top = b.max.y; floor = c; }
				}
			if (floor == null) return CollisionFlags.None;
			transform.position += new Vector3(0, top - after.min.y, 0);
			StandIn.Contact(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = floor });
			return CollisionFlags.CollidedBelow;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collision
	{
		public Collision(Collider other) { collider = other; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	/// <summary>Records the clip now playing and a state per clip name.</summary>
	public class Animation : Behaviour
	{
		public string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		/// <summary>
		/// Here Play always returns true and CrossFade ignores the fade length, whereas Unity
		/// returns false for a clip it cannot play and blends over time.
		/// </summary>
		public bool Play(string name) { playing = name; return true; }
		public void CrossFade(string name) { playing = name; }
		public void CrossFade(string name, float fadeLength) { playing = name; }
		/// <summary>
		/// Here a name stays playing until another is played, and no clip length ends it.
		/// </summary>
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	/// <summary>Prints what it plays; isPlaying holds for the clip's length.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float until = -1;
		public bool isPlaying { get { return Time.time < until; } }
		void Sound(AudioClip c, float delay, string how)
		{
			string clipName = c ? c.name : "(no clip)";
			StandIn.Out(string.Format("[{0:F2}] sound {1}: {2}{3}{4}", Time.time, how, clipName,
				delay > 0 ? " in " + delay + " s" : "", AudioListener.volume == 0 ? " (muted)" : ""));
			until = Math.Max(until, Time.time + delay + (c ? c.length : 0));
		}
		public void Play() { Sound(clip, 0, "play"); }
		public void PlayDelayed(float delay) { Sound(clip, delay, "play"); }
		public void PlayOneShot(AudioClip c) { Sound(c, 0, "one-shot"); }
		public void Stop() { until = -1; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
