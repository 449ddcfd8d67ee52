// Stand-in for Unity's player loop: one world a process that holds the scene's objects and runs
// the scripts frame by frame (fixed Time.deltaTime of 0.02 s). Each frame: pending Starts, Updates,
// due Invokes and coroutines, physics (where what is destroyed this frame no longer touches), then
// end-of-frame coroutines, destroys and a scene load.
// The host (example/ or a test) registers the scenes, resets the world and runs frames. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class World
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly List<Action> later = new List<Action>();
		static int pendingLoad = -1;
		static bool loading;
		internal static long frame;
		internal static float levelStart;

		/// <summary>Every line that Debug wrote.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Raised by Reset: the other stand-ins clear their state here.</summary>
		public static event Action OnReset;

		public static void Reset()
		{
			foreach (var g in objects) g.destroyed = true;
			objects.Clear(); later.Clear(); toAwake.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); kept.Clear(); scenes.Clear();
			pendingLoad = -1; loading = false; frame = 0; levelStart = 0;
			Application.loadedLevel = -1;
			Application.OpenedURLs.Clear();
			PlayerPrefs.DeleteAll();
			Input.Release();
			Random.InitState(0);
			Log.Clear();
			OnReset?.Invoke();
		}

		/// <summary>Runs the action at the start of the next frame (for the stand-ins' answers).</summary>
		public static void Later(Action a) => later.Add(a);

		public static void RegisterScene(string name, Action build) => scenes.Add((name, build));
		public static IEnumerable<string> SceneNames => scenes.Select(s => s.name);

		/// <summary>Builds a prefab: an asset out of the scene whose scripts never wake.</summary>
		public static GameObject Prefab(Func<GameObject> make)
		{
			bool was = loading;
			loading = true;
			GameObject go;
			try { go = make(); }
			finally { loading = was; }
			foreach (var t in go.transform.Walk()) { t.gameObject.isAsset = true; objects.Remove(t.gameObject); }
			toAwake.RemoveAll(m => m.gameObject.isAsset);
			return go;
		}
		public static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed).ToList();

		public static void RunSeconds(float seconds) => RunFrames((int)Math.Round(seconds / Time.deltaTime));

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Step();
		}

		static void Step()
		{
			frame++;
			Time.time = (float)(frame * (double)Time.deltaTime);
			var now = later.ToList();
			later.Clear();
			now.ForEach(a => a());
			StartPending();
			// Only Start, Update and event messages are called: there is no FixedUpdate or
			// LateUpdate, and physics runs once a frame after the Updates, Invokes and coroutines,
			// not in Unity's fixed steps before Update.
			foreach (var mb in Scripts().Where(m => m.started && m.enabled).ToList())
				if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "Update");
			foreach (var inv in invokes.Where(v => v.at <= Time.time + 1e-4f).ToList())
			{
				invokes.Remove(inv);
				if (!inv.mb.destroyed) Call(inv.mb, inv.method);
			}
			foreach (var c in routines.ToList())
				if (!(c.waiting is WaitForEndOfFrame) && Ready(c)) Resume(c);
			Physics.Step();
			foreach (var c in routines.ToList())
				if (c.waiting is WaitForEndOfFrame) Resume(c);
			foreach (var d in doomed.Where(d => d.at <= Time.time + 1e-4f).ToList())
			{
				doomed.Remove(d);
				Kill(d.obj);
			}
			if (pendingLoad >= 0) { int l = pendingLoad; pendingLoad = -1; LoadNow(l); }
		}

		/// <summary>Runs the Starts still due; the host calls it before a tap, as Unity starts scripts before input reaches them.</summary>
		public static void StartPending()
		{
			foreach (var mb in Scripts().Where(m => m.awoken && !m.started && m.enabled).ToList())
				if (!mb.destroyed && !mb.started && mb.gameObject.activeInHierarchy) { mb.started = true; Call(mb, "Start"); }
		}

		static IEnumerable<MonoBehaviour> Scripts() => Live().SelectMany(g => g.components).OfType<MonoBehaviour>();

		// ---- messages ----

		/// <summary>Calls the message on every script of every active object in the scene.</summary>
		public static void Broadcast(string message, params object[] args)
		{
			foreach (var g in Live())
				if (g.activeInHierarchy) Send(g, message, args);
		}

		/// <summary>Calls the message on every script of go, found by name whatever its access.</summary>
		public static void Send(GameObject go, string message, params object[] args)
		{
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed) Call(mb, message, args);
		}

		internal static MethodInfo Find(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			if (methods.TryGetValue(key, out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= argc)
					.OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			return methods[key] = m;
		}

		/// <summary>Calls a method by name; a thrown exception is logged, as Unity does.</summary>
		public static object Call(Component target, string name, params object[] args)
		{
			var m = Find(target.GetType(), name, args.Length);
			if (m == null) return null;
			try
			{
				object r = m.Invoke(target, args.Take(m.GetParameters().Length).ToArray());
				if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
				return r;
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException); }
			catch (ArgumentException ex) { LogException(ex); }
			return null;
		}

		static void LogException(Exception ex) => Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);

		// ---- invokes and coroutines ----

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay) => invokes.Add((mb, method, Time.time + delay));

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = mb };
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				c.done = true;
				return c;
			}
			routines.Add(c);
			Resume(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			switch (c.waiting)
			{
				case WaitForSeconds w: return Time.time + 1e-4f >= c.resumeAt;
				case Coroutine inner: return inner.done;
				// A coroutine waiting on a WWW blocks the whole frame until the request ends; in
				// Unity frames go on and the coroutine resumes once the request is done.
				case WWW www: www.Wait(); return true;
				default: return frame > c.resumeAt;
			}
		}

		static void Resume(Coroutine c)
		{
			if (c.done) return;
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { End(c); return; }
			try
			{
				if (!c.routine.MoveNext()) { End(c); return; }
			}
			catch (Exception ex) { LogException(ex); End(c); return; }
			c.waiting = c.routine.Current;
			c.resumeAt = c.waiting is WaitForSeconds w ? Time.time + w.seconds : frame;
		}

		static void End(Coroutine c) { c.done = true; routines.Remove(c); }

		// ---- life of objects ----

		internal static void Register(GameObject g) => objects.Add(g);

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb && !c.gameObject.isAsset)
			{
				if (loading) toAwake.Add(mb);
				else if (c.gameObject.activeInHierarchy) Wake(mb);
			}
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			if (g.isAsset || loading) return;
			foreach (var mb in g.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (nowActive && !mb.gameObject.activeInHierarchy) continue;
				if (nowActive && !mb.awoken) Wake(mb);
				else if (mb.enabled && mb.awoken) Call(mb, nowActive ? "OnEnable" : "OnDisable");
			}
			if (!nowActive) routines.Where(c => !c.owner.gameObject.activeInHierarchy).ToList().ForEach(End);
		}

		internal static void EnabledChanged(Behaviour b, bool on)
		{
			if (b is MonoBehaviour mb && mb.awoken && !loading) Call(mb, on ? "OnEnable" : "OnDisable");
		}

		internal static void Keep(Object obj)
		{
			var g = obj as GameObject ?? (obj as Component)?.gameObject;
			if (g == null) return;
			if (g.transform.parent != null) Debug.Log("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
			else kept.Add(g);
		}

		/// <summary>Whether a Destroy of g, or of an object above it, is due by the end of this frame.</summary>
		internal static bool Dying(GameObject g) => doomed.Any(d => d.at <= Time.time + 1e-4f && d.obj is GameObject o && IsUnder(g, o));
		static bool IsUnder(GameObject g, GameObject o) { for (var t = g.transform; t != null; t = t.parent) if (t.gameObject == o) return true; return false; }

		internal static void Destroy(Object obj, float delay)
		{
			if (obj is null || obj.destroyed) return;
			doomed.Add((obj, Time.time + delay));
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				bool active = g.activeInHierarchy;
				var all = g.transform.Walk().ToList();
				foreach (var t in all)
					foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
					{
						if (active && mb.awoken && mb.enabled) Call(mb, "OnDisable");
						if (mb.awoken) Call(mb, "OnDestroy");
					}
				g.transform.SetParent(null, true);
				foreach (var t in all)
				{
					t.gameObject.destroyed = true;
					foreach (var c in t.gameObject.components) c.destroyed = true;
					objects.Remove(t.gameObject);
					kept.Remove(t.gameObject);
				}
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb && mb.awoken)
				{
					if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
					Call(mb, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
			routines.Where(r => r.owner.destroyed).ToList().ForEach(End);
		}

		// ---- scenes ----

		internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Level couldn't be loaded because it has not been added to the build settings: " + index); return; }
			pendingLoad = index;
		}

		/// <summary>Loads a scene at once (for the host): Application.LoadLevel waits for the frame's end.</summary>
		public static void LoadNow(int index)
		{
			foreach (var g in Live().Where(g => g.transform.parent == null && !kept.Contains(g)).ToList()) Kill(g);
			invokes.RemoveAll(v => v.mb.destroyed);
			routines.Where(r => r.owner.destroyed).ToList().ForEach(End);
			doomed.RemoveAll(d => d.obj.destroyed);
			levelStart = Time.time;
			Application.loadedLevel = index;
			loading = true;
			try { scenes[index].build(); }
			finally { loading = false; }
			var wake = toAwake.ToList();
			toAwake.Clear();
			foreach (var mb in wake)
				if (mb.gameObject.activeInHierarchy) Wake(mb);
			Broadcast("OnLevelWasLoaded", index);
		}

		// ---- Instantiate ----

		internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			var src = original as GameObject ?? (original as Component)?.gameObject;
			// An Object that is neither a GameObject nor a Component comes back as the same
			// instance, while Unity's Instantiate makes a copy of it (a Material, for one).
			if (src == null) return original;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			bool wasLoading = loading;
			loading = true;
			GameObject root = null;
			try
			{
				foreach (var t in src.transform.Walk())
				{
					var g = new GameObject(t == src.transform ? src.name + "(Clone)" : t.gameObject.name)
					{ tag = t.gameObject.tag, layer = t.gameObject.layer, selfActive = t.gameObject.selfActive };
					root ??= g;
					map[t.gameObject] = g;
					map[t] = g.transform;
					if (t != src.transform) g.transform.SetParent((Transform)map[t.parent], false);
					g.transform.localPosition = t.localPosition;
					g.transform.localRotation = t.localRotation;
					g.transform.localScale = t.localScale;
					foreach (var c in t.gameObject.components.Where(c => !(c is Transform) && !c.destroyed))
					{
						var n = (Component)Activator.CreateInstance(c.GetType(), true);
						g.Attach(n);
						map[c] = n;
						pairs.Add((c, n));
					}
				}
				foreach (var (from, to) in pairs) CopyFields(from, to, map);
			}
			finally { loading = wasLoading; }
			root.transform.position = position ?? src.transform.position;
			root.transform.rotation = rotation ?? src.transform.rotation;
			foreach (var (_, to) in pairs) Added(to);
			return original is GameObject ? (T)(Object)root : (T)map[original];
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engine = from.GetType().Assembly == typeof(World).Assembly;
			for (var t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					bool serialized = engine || t == typeof(Behaviour) || f.IsPublic || f.IsDefined(typeof(SerializeField));
					if (!serialized || !Serializable(f.FieldType)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		/// <summary>
		/// Only fields of these types are copied into a clone; a field of any other type, such as a
		/// [Serializable] class or struct, keeps the value the new instance's initializers gave it,
		/// whereas Unity copies serializable classes and structs.
		/// </summary>
		static bool Serializable(Type t) =>
			t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color)
			|| typeof(Object).IsAssignableFrom(t)
			|| (t.IsArray && Serializable(t.GetElementType()))
			|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]));

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o: return map.TryGetValue(o, out var n) ? n : o;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
					return arr;
				case IList l when v.GetType().IsGenericType:
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) list.Add(Remap(x, map));
					return list;
				default: return v;
			}
		}
	}
}
