// Stand-in for the Unity engine's player loop: messages, activation, prefab copies, coroutines,
// invokes, destroys at the end of the frame and scene loading. Engine.RunFrame runs one frame for
// the host; no device, renderer or sound is involved.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class Coroutine : YieldInstruction { internal bool done; }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	/// <summary>
	/// Here progress is only 0 or 1. Unity reports values in between while a scene loads.
	/// </summary>
	public class AsyncOperation : YieldInstruction { public bool isDone; public float progress { get { return isDone ? 1f : 0f; } } }

	public static class Engine
	{
		/// <summary>
		/// Every frame lasts this fixed 1/30 second, so Time.deltaTime is always FrameSeconds times
		/// timeScale. In Unity it is the measured length of the last frame.
		/// </summary>
		public const float FrameSeconds = 1f / 30f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<float, Object>> timedDestroys = new List<KeyValuePair<float, Object>>();
		static readonly List<KeyValuePair<float, Action>> posted = new List<KeyValuePair<float, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int pendingLevel = -1, loadCountdown;
		static AsyncOperation pendingLoad;
		/// <summary>While a scene is being built, Awake and OnEnable wait until the scene is complete.</summary>
		static bool holding;

		internal class Routine { public MonoBehaviour owner; public string method; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public float until; public Coroutine handle = new Coroutine(); }
		internal class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		/// <summary>The scene that LoadLevelAsync asks for is built by this hook (filled by the host).</summary>
		public static Action<int> sceneBuilder;

		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed); } }

		/// <summary>Builds a scene as Unity loads one: every field is set before the first Awake.</summary>
		public static void Build(Action build)
		{
			holding = true;
			try { build(); }
			finally { holding = false; }
			foreach (Behaviour b in behaviours.ToArray()) if (!b.awoken && b.gameObject.activeInHierarchy) Wake(b);
		}

		/// <summary>Runs fn after the given real seconds, on the main loop (as UnitySendMessage arrives).</summary>
		public static void Post(float seconds, Action fn) { posted.Add(new KeyValuePair<float, Action>(Time.realtimeSinceStartup + seconds, fn)); }

		/// <summary>Empties the world (tests start each case from nothing).</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); routines.Clear(); invokes.Clear(); posted.Clear(); timedDestroys.Clear();
			pendingLevel = -1; pendingLoad = null;
			Time.timeScale = 1f; Time.time = Time.realtimeSinceStartup = 0f;
			Application.quitting = false;
			Input.SetKeys(null, null);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[key] = found;
		}

		internal static object Call(object target, MethodInfo m, object value)
		{
			// An exception thrown inside a message is rethrown with its own stack trace and ends
			// RunFrame. Unity logs such an exception and goes on with the frame.
			try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		internal static void Message(Behaviour b, string name)
		{
			MethodInfo m = b is MonoBehaviour ? FindMethod(b.GetType(), name) : null;
			if (m != null)
			{
				object r = Call(b, m, null);
				if (r is IEnumerator e) StartCoroutine((MonoBehaviour)b, e);
			}
		}

		static void Wake(Behaviour b)
		{
			if (b.destroyed) return;
			if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
			if (b.enabledValue && b.gameObject.activeInHierarchy) Message(b, "OnEnable");
		}

		internal static void Added(Component c)
		{
			if (!(c is Behaviour b)) return;
			behaviours.Add(b);
			if (!holding && c.gameObject.activeInHierarchy) Wake(b);
		}

		static void Tree(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (Transform t in g.transform.children) Tree(t.gameObject, into);
		}

		internal static void ActivationChanged(GameObject g, bool was)
		{
			bool now = g.activeInHierarchy;
			if (was == now || holding) return;
			var tree = new List<GameObject>();
			Tree(g, tree);
			foreach (GameObject o in tree)
			{
				if (now ? !o.activeInHierarchy : !WasActive(o, g)) continue;
				foreach (Behaviour b in o.components.OfType<Behaviour>().ToArray())
				{
					if (now) Wake(b);
					else if (b.awoken && b.enabledValue) { Message(b, "OnDisable"); routines.RemoveAll(r => r.owner == b); }
				}
			}
		}

		static bool WasActive(GameObject o, GameObject top)
		{
			for (; o != top; o = o.transform.parent.gameObject) if (!o.activeSelfValue) return false;
			return true;
		}

		/// <summary>Object.Instantiate: a deep copy in which references inside the original point at their copies.</summary>
		internal static Object Clone(Object original, Transform parent)
		{
			GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			bool hold = holding;
			holding = true;
			GameObject copy = CopyTree(source, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			copy.transform.parent = parent;
			holding = hold;
			if (!holding && copy.activeInHierarchy)
			{
				var tree = new List<GameObject>();
				Tree(copy, tree);
				foreach (GameObject o in tree)
					if (o.activeInHierarchy) foreach (Behaviour b in o.components.OfType<Behaviour>().ToArray()) Wake(b);
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, activeSelfValue = source.activeSelfValue };
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
			foreach (Component c in source.components.Skip(1))
			{
				if (c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = copy;
				if (c is Behaviour b) ((Behaviour)n).enabledValue = b.enabledValue;
				copy.components.Add(n);
				map[c] = n;
				if (n is Behaviour nb) behaviours.Add(nb);
			}
			foreach (Transform child in st.children) CopyTree(child.gameObject, map).transform.parent = ct;
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value is Array a)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			return value;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner };
			r.stack.Push(routine);
			Step(r);
			if (!r.handle.done) routines.Add(r);
			return r.handle;
		}

		static bool Ready(Routine r)
		{
			switch (r.wait)
			{
				case WaitForSeconds _: return Time.time >= r.until;
				case AsyncOperation op: return op.isDone;
				case Coroutine c: return c.done;
				default: return true;
			}
		}

		static void Step(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator e = r.stack.Peek();
				if (!e.MoveNext()) { r.stack.Pop(); continue; }
				r.wait = e.Current;
				if (r.wait is IEnumerator inner) { r.stack.Push(inner); continue; }
				if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
				return;
			}
			r.handle.done = true;
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.enabledValue && b.gameObject.activeInHierarchy; }

		/// <summary>Runs one frame: Start, Update, coroutines, invokes, OnGUI, then destroys and loads.</summary>
		public static void RunFrame()
		{
			Time.deltaTime = FrameSeconds * Time.timeScale;
			Time.unscaledDeltaTime = FrameSeconds;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameSeconds;
			Time.frameCount++;
			// No FixedUpdate or LateUpdate message is ever sent in this stub, unlike Unity, which
			// sends both.
			Behaviour[] snapshot = behaviours.ToArray();
			foreach (Behaviour b in snapshot)
				if (Live(b) && !b.started) { b.started = true; Message(b, "Start"); }
			foreach (Behaviour b in snapshot)
				if (Live(b) && b.started) Message(b, "Update");
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (!routines.Contains(r) || !Ready(r)) continue;
				Step(r);
				if (r.handle.done) routines.Remove(r);
			}
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.at || !i.owner.gameObject.activeInHierarchy || !invokes.Contains(i)) continue;
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				Call(i.owner, FindMethod(i.owner.GetType(), i.method), null);
			}
			foreach (var p in posted.ToArray())
				if (Time.realtimeSinceStartup >= p.Key) { posted.Remove(p); p.Value(); }
			// OnGUI runs once per frame here. Unity may call it several times a frame, once for
			// each GUI event.
			foreach (Behaviour b in snapshot)
				if (Live(b) && b.started) Message(b, "OnGUI");
			GUI.clicked = null;
			foreach (var d in timedDestroys.ToArray())
				if (Time.time >= d.Key) { timedDestroys.Remove(d); Object.Destroy(d.Value); }
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			if (pendingLoad != null && --loadCountdown <= 0) LoadNow();
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is Component c)
			{
				if (c is Behaviour b && b.awoken && c.gameObject.activeInHierarchy)
				{
					if (b.enabledValue) Message(b, "OnDisable");
					Message(b, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				behaviours.Remove(c as Behaviour);
				return;
			}
			var g = (GameObject)o;
			var tree = new List<GameObject>();
			Tree(g, tree);
			foreach (GameObject t in tree)
				foreach (Behaviour b in t.components.OfType<Behaviour>())
				{
					if (b.awoken && b.enabledValue && t.activeInHierarchy) Message(b, "OnDisable");
					if (b.awoken) Message(b, "OnDestroy");
				}
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			foreach (GameObject t in tree)
			{
				t.destroyed = true;
				foreach (Component c2 in t.components) c2.destroyed = true;
				objects.Remove(t);
				behaviours.RemoveAll(b => b.gameObject == t);
				routines.RemoveAll(r => r.owner.gameObject == t);
				invokes.RemoveAll(i => i.owner.gameObject == t);
			}
		}

		internal static AsyncOperation LoadLevel(int index)
		{
			pendingLevel = index;
			// The load ends at the second RunFrame after this call, whatever the scene. The first
			// frame leaves the countdown at 1 and the second brings it to 0 and calls LoadNow. In
			// Unity the wait depends on the loading itself.
			loadCountdown = 2;
			return pendingLoad = new AsyncOperation();
		}

		static void LoadNow()
		{
			AsyncOperation op = pendingLoad;
			pendingLoad = null;
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
			Application.loadedLevel = pendingLevel;
			if (sceneBuilder != null) Build(() => sceneBuilder(pendingLevel));
			op.isDone = true;
		}

		/// <summary>Sends a message to every live script, as Unity does for application events.</summary>
		public static void Broadcast(string name, object value = null)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (Live(b))
				{
					MethodInfo m = FindMethod(b.GetType(), name);
					if (m != null && b is MonoBehaviour) Call(b, m, value);
				}
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		/// <summary>
		/// These sets change only when the host calls SetKeys, so a key reads as down in every
		/// frame until then. In Unity GetKeyDown is true only in the frame the key went down.
		/// </summary>
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		/// <summary>The host's feed: the keys that go down and up in the coming frame.</summary>
		public static void SetKeys(IEnumerable<KeyCode> keysDown, IEnumerable<KeyCode> keysUp)
		{
			down = new HashSet<KeyCode>(keysDown ?? new KeyCode[0]);
			up = new HashSet<KeyCode>(keysUp ?? new KeyCode[0]);
		}
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// Always empty in this stub. Unity gives the characters typed during the frame.
		/// </summary>
		public static string inputString { get { return ""; } }
	}

	public static class Application
	{
		internal static bool quitting;
		public static bool isQuitting { get { return quitting; } }
		public static int loadedLevel { get; internal set; }
		public static string persistentDataPath { get; set; } = ".";
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadLevel(index); }
		public static void Quit()
		{
			if (quitting) return;
			quitting = true;
			Engine.Broadcast("OnApplicationQuit");
		}
	}

	public static class Resources
	{
		/// <summary>Loads a text file shipped in the Resources folder beside the program.</summary>
		public static Object Load(string path)
		{
			string dir = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", System.IO.Path.GetDirectoryName(path) ?? "");
			string file = System.IO.Directory.Exists(dir)
				? System.IO.Directory.GetFiles(dir, System.IO.Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			// The first file matching the name with any extension becomes a TextAsset read as
			// text. Unity's Resources.Load returns assets of any type.
			return file == null ? null : new TextAsset { name = path, text = System.IO.File.ReadAllText(file) };
		}
	}

	public class TextAsset : Object { public string text; }
}
