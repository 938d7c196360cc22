// Stand-in for the Unity engine's player loop: level loading through builders that the host
// registers, the lifecycle (Awake, Start, Update, FixedUpdate), game time, Invokes, delayed
// destroys, SendMessage by name and hierarchy copies. EngineHost is what a host program drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Pending
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public float repeat;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static bool building;
		internal static int? pendingLevel;
		static long order;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static IEnumerable<GameObject> LiveObjects() { return objects.ToList(); }

		internal static void Register(GameObject g) { objects.Add(g); }
		internal static void Attached(Component c) { c.order = ++order; }

		// Awake for every component of an active hierarchy that has not been woken yet.
		internal static void AwakeTree(GameObject root)
		{
			if (building || !root.activeInHierarchy) return;
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			CollectSleeping(root, list);
			foreach (MonoBehaviour mb in list.OrderBy(m => m.order)) Wake(mb);
		}
		static void CollectSleeping(GameObject g, List<MonoBehaviour> list)
		{
			if (!g.activeInHierarchy) return;
			list.AddRange(g.components.OfType<MonoBehaviour>().Where(m => !m.awoken));
			foreach (Transform c in g.transform.children.ToList()) CollectSleeping(c.gameObject, list);
		}
		static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}
		internal static void WakeAll()
		{
			foreach (MonoBehaviour mb in Behaviours()) if (mb.gameObject.activeInHierarchy) Wake(mb);
		}
		internal static List<MonoBehaviour> Behaviours()
		{
			return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().OrderBy(m => m.order).ToList();
		}

		static MethodInfo FindMethod(Type type, string name, bool withArg, bool noArg)
		{
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(All))
				{
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if ((n == 0 && noArg) || (n == 1 && withArg)) return m;
				}
			return null;
		}

		// Calls a method by name; errors are reported and the frame goes on, as in the engine.
		internal static void Call(Component target, string method)
		{
			MethodInfo m = FindMethod(target.GetType(), method, false, true);
			if (m != null) Run(target, m, null);
		}
		static void Run(Component target, MethodInfo m, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { EngineHost.Report(e.InnerException ?? e); }
		}

		internal static void Send(GameObject g, string method, object value, bool hasValue)
		{
			if (g.destroyed) return;
			foreach (Component c in g.components.ToList())
			{
				if (c.destroyed) continue;
				MethodInfo m = FindMethod(c.GetType(), method, true, true);
				// A component without the method is skipped silently, even when no component
				// receives the message at all; Unity's SendMessage, with its default options, logs
				// an error when nothing receives it.
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { Run(c, m, null); continue; }
				object arg = hasValue ? value : null;
				Type pt = ps[0].ParameterType;
				if (arg != null && !pt.IsInstanceOfType(arg) && arg is IConvertible) arg = Convert.ChangeType(arg, pt);
				Run(c, m, new object[] { arg });
			}
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
		{
			invokes.Add(new Pending { target = target, method = method, due = Time.time + delay, repeat = repeat });
		}
		internal static void CancelInvokes(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(p => ReferenceEquals(p.target, target) && (method == null || p.method == method));
		}
		static void RunInvokes()
		{
			while (true)
			{
				Pending next = invokes.Where(p => p.due <= Time.time).OrderBy(p => p.due).FirstOrDefault();
				if (next == null) return;
				if (next.target == null) { invokes.Remove(next); continue; }
				if (next.repeat > 0f) next.due += next.repeat;
				else invokes.Remove(next);
				Call(next.target, next.method);
			}
		}

		internal static Object Instantiate(Object original, Vector3? position)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.localPosition;
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			AwakeTree(copy);
			return original is Component oc ? map[oc] : copy;
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(src.name) { tag = src.tag, layer = src.layer, placeholder = src.placeholder, active = src.active };
			map[src] = copy;
			map[src.transform] = copy.transform;
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				// MemberwiseClone copies every field, private ones included, and the copy shares
				// any collection of plain values with the original; Unity copies only serialized
				// fields, each into a separate instance.
				Component clone = (Component)c.CloneShallow();
				if (clone is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
				copy.Attach(clone);
				map[c] = clone;
			}
			if (parent != null) copy.transform.parent = parent;
			foreach (Transform child in src.transform.children.ToList()) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}
		// References to objects inside the copied hierarchy point at their copies.
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
					{
						Array n = (Array)arr.Clone();
						for (int i = 0; i < n.Length; i++)
							if (n.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) n.SetValue(me, i);
						f.SetValue(c, n);
					}
					else if (v is System.Collections.IList list && f.FieldType.IsGenericType
						&& typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
					{
						System.Collections.IList n = (System.Collections.IList)Activator.CreateInstance(f.FieldType);
						foreach (object e in list) n.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
						f.SetValue(c, n);
					}
				}
		}

		/// <summary>
		/// Destruction takes effect at once and never calls OnDestroy; Unity's Destroy waits until
		/// the current frame's update loop is over, then calls OnDestroy on the scripts of an
		/// object that was active.
		/// </summary>
		internal static void Destroy(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
				foreach (Component c in g.components) c.destroyed = true;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				g.destroyed = true;
				objects.Remove(g);
			}
			else if (obj is Transform t) Destroy(t.gameObject);
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		internal static void DestroyLater(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void Unload()
		{
			foreach (GameObject g in objects.ToList()) Destroy(g);
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
		}

		internal static void Frame(float dt)
		{
			Input.BeginFrame();
			Time.Advance(dt);
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour mb in behaviours)
				if (!mb.started && mb.awoken && Alive(mb)) { mb.started = true; Call(mb, "Start"); }
			// FixedUpdate runs exactly once for any frame with a positive time step and never
			// otherwise; Unity runs it on a fixed interval, so a frame may get no call or several.
			if (Time.deltaTime > 0f)
				foreach (MonoBehaviour mb in behaviours) if (mb.started && Alive(mb)) Call(mb, "FixedUpdate");
			foreach (MonoBehaviour mb in behaviours) if (mb.started && Alive(mb)) Call(mb, "Update");
			RunInvokes();
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(d);
				Destroy(d.Key);
			}
			Input.EndFrame();
			if (pendingLevel.HasValue)
			{
				int level = pendingLevel.Value;
				pendingLevel = null;
				EngineHost.LoadLevel(level);
			}
		}
		static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }
	}

	// What a host program drives: levels, frames, input, the saved preferences, placeholders.
	public static class EngineHost
	{
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		public static readonly List<string> Errors = new List<string>();

		public static void RegisterLevel(int level, Action build) { builders[level] = build; }

		// Destroys the current level's objects, builds the level and wakes what is active.
		public static void LoadLevel(int level)
		{
			Engine.Unload();
			Application.loadedLevel = level;
			Time.LevelLoaded();
			Engine.building = true;
			try { builders[level](); }
			finally { Engine.building = false; }
			Engine.WakeAll();
		}

		public static void Frame(float dt = 1f / 30f) { Engine.Frame(dt); }
		public static void Wait(float seconds)
		{
			for (int i = 0; i < (int)Math.Round(seconds * 30f); i++) Engine.Frame(1f / 30f);
		}

		public static void MarkPlaceholder(GameObject g) { g.placeholder = true; }
		public static bool IsPlaceholder(GameObject g) { return g.placeholder; }

		public static void Touch(TouchPhase phase, Vector2 delta) { Input.Queue(phase, delta); }
		public static void Key(KeyCode key) { Input.QueueKey(key); }

		public static void Quit()
		{
			foreach (MonoBehaviour mb in Engine.Behaviours()) Engine.Call(mb, "OnApplicationQuit");
		}

		public static IEnumerable<GameObject> Roots()
		{
			return Engine.LiveObjects().Where(g => g.transform.parent == null);
		}

		public static void Report(Exception e)
		{
			string line = "Error: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			Errors.Add(line);
			Console.WriteLine(line);
		}

		// Back to a fresh engine: no objects, no preferences, time at zero.
		public static void Reset(int seed = 1)
		{
			Engine.Unload();
			Engine.pendingLevel = null;
			Errors.Clear();
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Input.EndFrame();
			Random.Seed(seed);
		}
	}
}
