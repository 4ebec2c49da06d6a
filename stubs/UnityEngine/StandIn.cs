// Stand-in for Unity's player loop (not a Unity type): the one static world of scene objects, assets,
// messages, Invoke, coroutines, plain physics contacts and scene loading, and the small API the host uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class StandIn
	{
		public const float FrameLength = 1f / 30f;
		public static Action<string> Out = Console.WriteLine;
		public static int Errors { get; private set; }
		public static string Scene { get; private set; } = "";
		public static IDictionary<string, object> Prefs { get { return PlayerPrefs.store; } }

		static List<GameObject> objects = new List<GameObject>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static List<Component> pending;
		static List<Invocation> invokes = new List<Invocation>();
		static List<Routine> routines = new List<Routine>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static Dictionary<Tuple<Collider, Collider>, bool> contacts = new Dictionary<Tuple<Collider, Collider>, bool>();
		static string levelToLoad;
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		class Invocation { public MonoBehaviour target; public string method; public float due; }
		class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public float until; public int frame; public bool done; public string name;
		}

		// ---------------- host API ----------------

		public static void Reset(int seed = 1)
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); scenes.Clear(); resources.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); contacts.Clear();
			pending = null; levelToLoad = null; Scene = ""; Errors = 0;
			PlayerPrefs.store.Clear();
			Input.Clear();
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
			AudioListener.volume = 1;
			Random.generator = new System.Random(seed);
			IntegerPopupAd.RegisterPrefab();
		}

		public static void Register(string scene, Action build) { scenes[scene] = build; }

		public static void Build(Action build)
		{
			List<Component> outer = pending;
			pending = new List<Component>();
			List<Component> added;
			try { build(); }
			finally { added = pending; pending = outer; }
			if (pending != null) { pending.AddRange(added); return; }
			foreach (Component c in added)
				if (!c.destroyed && c.gameObject.activeInHierarchy && !c.gameObject.IsAsset) Wake(c);
		}

		public static void Load(string scene)
		{
			Action build;
			if (!scenes.TryGetValue(scene, out build))
			{
				Debug.LogError("Level '" + scene + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in Live().Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
			contacts.Clear();
			Scene = scene;
			Build(build);
		}

		public static void Frame()
		{
			Time.frameCount++;
			// deltaTime is always one fixed 1/30 s step times timeScale, so time advances by the
			// same amount every frame, whereas Unity measures the real time between frames.
			Time.deltaTime = FrameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			List<MonoBehaviour> list = LiveBehaviours();
			foreach (MonoBehaviour b in list)
				if (b.live && !b.started) { b.started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in list)
				if (b.live && b.started) Call(b, "Update", null);
			RunInvokes();
			RunRoutines();
			// Contacts are resolved after Update, Invoke and coroutines and before LateUpdate, so
			// OnTrigger and OnCollision messages arrive later in the frame than in Unity, where
			// physics and its callbacks run in the fixed-step loop before Update.
			Physics.Step();
			foreach (MonoBehaviour b in LiveBehaviours())
				if (b.started) Call(b, "LateUpdate", null);
			foreach (var d in doomed.Where(d => d.Value <= Time.time).ToList()) { doomed.Remove(d); DestroyNow(d.Key); }
			if (levelToLoad != null) { string l = levelToLoad; levelToLoad = null; Load(l); }
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / FrameLength);
			for (int i = 0; i < n; i++) Frame();
		}

		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			g.asset = true;
			return g;
		}

		public static void Resource(string path, Object o) { resources[path] = o; }
		public static void Touch(TouchPhase phase, Vector2 position) { Input.Next(phase, position); }
		public static void Axis(string name, float value) { Input.axes[name] = value; }
		public static void Press(string button) { Input.nextButtons.Add(button); }
		public static IEnumerable<GameObject> Objects { get { return Live(); } }

		// ---------------- world ----------------

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && !g.IsAsset).ToList(); }
		static IEnumerable<T> ActiveComponents<T>() where T : Component
		{
			return objects.Where(g => !g.destroyed && g.activeInHierarchy && !g.IsAsset).SelectMany(g => g.components.OfType<T>());
		}
		static List<MonoBehaviour> LiveBehaviours() { return ActiveComponents<MonoBehaviour>().Where(b => b.live).ToList(); }

		internal static void Created(GameObject g) { objects.Add(g); }

		internal static void Added(Component c)
		{
			if (pending != null) { pending.Add(c); return; }
			if (c.gameObject.activeInHierarchy && !c.gameObject.IsAsset) Wake(c);
		}

		static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || c.destroyed) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy) { b.live = true; Call(b, "OnEnable", null); }
		}

		static void Sleep(MonoBehaviour b)
		{
			if (!b.live) return;
			b.live = false;
			Call(b, "OnDisable", null);
		}

		internal static void Activated(GameObject g)
		{
			if (pending != null || g.IsAsset) return;
			foreach (GameObject h in g.Hierarchy().ToList())
				foreach (Component c in h.components.ToList())
					if (h.activeInHierarchy) Wake(c);
		}

		/// <summary>OnDisable, and its Invokes and coroutines die.</summary>
		static void Halt(MonoBehaviour b)
		{
			Sleep(b);
			invokes.RemoveAll(i => i.target == (object)b);
			routines.RemoveAll(r => r.owner == (object)b);
		}

		internal static void Deactivated(GameObject g)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Halt(b);
		}

		internal static void Reparented(GameObject g, bool wasActive)
		{
			bool now = g.activeInHierarchy;
			if (now && !wasActive) Activated(g);
			else if (!now && wasActive) foreach (GameObject h in g.Hierarchy().ToList()) Deactivated(h);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour m = b as MonoBehaviour;
			if (m == null || !m.awoken || pending != null || !m.gameObject.activeInHierarchy) return;
			if (m.enabled) Wake(m); else Sleep(m);
		}

		internal static void Destroy(Object o, float t)
		{
			if (o) doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = (Component)o;
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c is MonoBehaviour) Retire((MonoBehaviour)c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			List<GameObject> all = g.Hierarchy().ToList();
			foreach (GameObject h in all)
				foreach (MonoBehaviour b in h.components.OfType<MonoBehaviour>().ToList()) Retire(b);
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			foreach (GameObject h in all)
			{
				h.destroyed = true;
				foreach (Component c in h.components) c.destroyed = true;
			}
			objects.RemoveAll(x => x.destroyed);
		}

		static void Retire(MonoBehaviour b)
		{
			Halt(b);
			if (b.awoken) Call(b, "OnDestroy", null);
		}

		// ---------------- Instantiate ----------------

		internal static Object Instantiate(Object original)
		{
			Component comp = original as Component;
			GameObject src = comp ? comp.gameObject : original as GameObject;
			if (!src) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = null;
			Build(() =>
			{
				copy = CloneTree(src, null, map, pairs);
				foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			});
			return comp ? (Object)map[comp] : copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name == null ? "" : (parent == null ? src.name + "(Clone)" : src.name));
			dst.tag = src.tag; dst.layer = src.layer; dst.activeSelfFlag = src.activeSelfFlag;
			map[src] = dst; map[src.transform] = dst.transform;
			if (parent != null) { dst.transform.parentTransform = parent; parent.children.Add(dst.transform); }
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			if (parent == null) { dst.transform.localPosition = src.transform.position; dst.transform.localRotation = src.transform.rotation; }
			foreach (Component c in src.components.Skip(1).Where(c => !c.destroyed).ToList())
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = dst;
				dst.components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
				Added(n);
			}
			foreach (Transform child in src.transform.children.ToList()) CloneTree(child.gameObject, dst.transform, map, pairs);
			return dst;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Copies every instance field not marked NonSerialized, private ones included.
					// Unity's Instantiate copies only serialized fields, so fields that are
					// neither public nor marked SerializeField keep their initial values in a
					// Unity clone but are copied here.
					if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Material[] mats = v as Material[];
			// Each material in an array is replaced by a new Material copy, whereas Unity's
			// Instantiate keeps references to the same material assets.
			if (mats != null) return mats.Select(x => x == null ? null : new Material(x)).ToArray();
			Array a = v as Array;
			if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			return v;
		}

		// ---------------- messages ----------------

		static MethodInfo Method(Type type, string name)
		{
			var key = Tuple.Create(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			methods[key] = m;
			return m;
		}

		/// <summary>Calls the named method if the behaviour has it; returns whether it had one. Exceptions are caught and counted.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			object result = Guard(b, name, () => m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null));
			IEnumerator routine = result as IEnumerator;
			if (routine != null) StartCoroutine(b, routine);
			return true;
		}

		static object Guard(MonoBehaviour b, string name, Func<object> act)
		{
			try { return act(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Errors++;
				Out(string.Format("[{0:F2}] EXCEPTION in {1}.{2} on '{3}': {4}\n{5}", Time.time, b.GetType().Name, name, b.gameObject.name, inner.Message, inner.StackTrace));
				return null;
			}
		}

		internal static void Send(GameObject g, string name, object arg, bool requireReceiver)
		{
			bool any = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed) any |= Call(b, name, arg);
			if (!any && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver! (on '" + g.name + "')");
		}

		internal static void Contact(GameObject g, string name, object arg) { if (!g.destroyed) Send(g, name, arg, false); }

		internal static void Error(string text)
		{
			Errors++;
			Out(string.Format("[{0:F2}] ERROR: {1}", Time.time, text));
		}

		internal static void LoadLevel(string name) { levelToLoad = name; }

		// ---------------- Invoke and coroutines ----------------

		internal static void AddInvoke(MonoBehaviour b, string name, float t) { invokes.Add(new Invocation { target = b, method = name, due = Time.time + t }); }
		internal static bool IsInvoking(MonoBehaviour b, string name) { return invokes.Any(i => i.target == (object)b && i.method == name); }

		static void RunInvokes()
		{
			// At most 1000 due calls run per frame, and any beyond that wait for the next frame, a
			// cap Unity does not have.
			for (int guard = 0; guard < 1000; guard++)
			{
				Invocation next = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).FirstOrDefault();
				if (next == null) return;
				invokes.Remove(next);
				if (!next.target || !next.target.gameObject.activeInHierarchy) continue;
				if (!Call(next.target, next.method, null))
					Debug.LogError("Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called.");
			}
		}

		/// <summary>Runs to the first yield now. Only a coroutine started by name can be stopped by name, as in Unity.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string name = null)
		{
			Routine r = new Routine { owner = b, name = name };
			r.stack.Push(routine);
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, string name, object value)
		{
			return StartCoroutine(b, (IEnumerator)Method(b.GetType(), name).Invoke(b, new[] { value }), name);
		}

		internal static void StopCoroutines(MonoBehaviour b, string name = null)
		{
			foreach (Routine r in routines.Where(r => r.owner == (object)b && (name == null || r.name == name))) r.done = true;
			routines.RemoveAll(r => r.done);
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToList())
				if (!r.done && r.owner && r.owner.gameObject.activeInHierarchy && Time.frameCount >= r.frame && Time.time >= r.until)
					Step(r);
			routines.RemoveAll(r => r.done || !r.owner);
		}

		static void Step(Routine r)
		{
			while (r.stack.Count > 0 && !r.done)
			{
				IEnumerator e = r.stack.Peek();
				bool more = false;
				Guard(r.owner, "coroutine", () => { more = e.MoveNext(); return null; });
				if (!more) { r.stack.Pop(); continue; }
				object y = e.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { r.stack.Push(nested); continue; }
				WaitForSeconds w = y as WaitForSeconds;
				r.until = w != null ? Time.time + w.seconds : 0;
				r.frame = Time.frameCount + 1;
				return;
			}
			r.done = true;
		}

		// ---------------- physics contacts ----------------

		internal static List<Collider> Colliders()
		{
			return ActiveComponents<Collider>().Where(c => c.enabled && !c.destroyed).ToList();
		}

		internal static bool Related(Transform a, Transform b)
		{
			for (Transform t = a; t != null; t = t.parentTransform) if (t == b) return true;
			for (Transform t = b; t != null; t = t.parentTransform) if (t == a) return true;
			return false;
		}

		static bool HasBody(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parentTransform) if (t.gameObject.GetComponent<Rigidbody>()) return true;
			return false;
		}

		/// <summary>Enter when a pair starts touching (or its kind changes), Exit when a still-valid pair stops touching.</summary>
		internal static void StepContacts()
		{
			List<Collider> all = Colliders();
			var now = new Dictionary<Tuple<Collider, Collider>, bool>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Contact is decided by overlap of the two bounds boxes, so spheres, capsules
					// and rotated boxes can report contacts here that Unity, which tests the
					// actual collider shapes, would not.
					if (Related(a.transform, b.transform) || !a.bounds.Intersects(b.bounds)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Trigger pairs pass without any Rigidbody, unlike Unity, which sends trigger
					// messages only when one of the pair has a Rigidbody or CharacterController.
					if (!trigger && !HasBody(a) && !HasBody(b)) continue;
					now[Tuple.Create(a, b)] = trigger;
				}
			foreach (var p in now)
			{
				bool old;
				// No Stay phase exists: an unchanged pair sends nothing, whereas Unity sends
				// OnTriggerStay and OnCollisionStay for as long as a pair keeps touching.
				if (contacts.TryGetValue(p.Key, out old) && old == p.Value) continue;
				Touch(p.Key.Item1, p.Key.Item2, p.Value, "Enter");
			}
			foreach (var p in contacts)
				if (!now.ContainsKey(p.Key) && all.Contains(p.Key.Item1) && all.Contains(p.Key.Item2))
					Touch(p.Key.Item1, p.Key.Item2, p.Value, "Exit");
			contacts = now;
		}

		static void Touch(Collider a, Collider b, bool trigger, string phase)
		{
			if (trigger)
			{
				Contact(a.gameObject, "OnTrigger" + phase, b);
				Contact(b.gameObject, "OnTrigger" + phase, a);
			}
			else
			{
				Contact(a.gameObject, "OnCollision" + phase, new Collision(b));
				Contact(b.gameObject, "OnCollision" + phase, new Collision(a));
			}
		}
	}
}
