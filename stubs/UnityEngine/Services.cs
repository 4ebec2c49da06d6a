// Stand-in for Unity's static services: Time, Input (touches and virtual axes/buttons set by the host),
// PlayerPrefs (kept in memory for the process), Application, Resources, Screen, Debug, Physics and the
// coroutine yield types.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static Touch[] current = new Touch[0], next = new Touch[0];
		static HashSet<string> down = new HashSet<string>();
		internal static HashSet<string> nextButtons = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Vector3 mouse;

		internal static void Clear()
		{
			current = new Touch[0]; next = new Touch[0];
			down.Clear(); nextButtons.Clear(); axes.Clear(); mouse = Vector3.zero;
		}
		internal static void Next(TouchPhase phase, Vector2 position) { next = new[] { new Touch { phase = phase, position = position } }; }
		internal static void NextFrame()
		{
			current = next; next = new Touch[0];
			down = nextButtons; nextButtons = new HashSet<string>();
			if (current.Length > 0) mouse = current[0].position;
		}

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && current.Any(t => t.phase == TouchPhase.Began); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> store = new Dictionary<string, object>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return store.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return store.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { store[key] = value; }
		public static void SetString(string key, string value) { store[key] = value; }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
	}

	public static class Application
	{
		/// <summary>Loads at the end of the frame, through the scene builder the host registered.</summary>
		public static void LoadLevel(string name) { StandIn.LoadLevel(name); }
		/// <summary>
		/// Only writes a line to the output, whereas Unity opens the URL in the system browser.
		/// </summary>
		public static void OpenURL(string url) { StandIn.Out(string.Format("[{0:F2}] OpenURL {1}", Time.time, url)); }
	}

	public static class Resources
	{
		public static Object Load(string path) { Object o; return StandIn.resources.TryGetValue(path, out o) ? o : null; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 800, unlike Unity, which reports the current screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 800; } }
	}

	public static class Debug
	{
		public static void Log(object message) { StandIn.Out(string.Format("[{0:F2}] {1}", Time.time, message)); }
		public static void LogWarning(object message) { Log("WARNING: " + message); }
		public static void LogError(object message) { StandIn.Error(message == null ? "null" : message.ToString()); }
		/// <summary>
		/// Empty body: nothing is drawn or recorded, whereas Unity draws the line in the Scene
		/// view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
	}

	public static class Physics
	{
		internal static void Step() { StandIn.StepContacts(); }

		/// <summary>Nearest enabled collider on an active object; a collider the ray starts inside is not hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in StandIn.Colliders())
			{
				float d;
				if (c.Raycast(ray, distance, out d) && d < best)
				{
					best = d;
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			RaycastHit h;
			return Raycast(new Ray(origin, direction), out h, distance);
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
