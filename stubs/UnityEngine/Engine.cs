// Stand-in for the Unity engine: the engine itself (live objects, lifecycle calls, coroutines, scenes, frames) and its host API
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Builds the named scene's objects; set by the host.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Simulated seconds per frame.</summary>
		public static float Step = 1f / 30f;

		static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly MethodInfo shallow = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		internal static string scene = string.Empty;
		static string pending;
		static bool busy, building;

		/// <summary>The live objects of the scene (and those kept by DontDestroyOnLoad), prefabs excluded.</summary>
		public static List<GameObject> Objects => Live.ToList();
		internal static IEnumerable<GameObject> Live => all.Where(g => !g.destroyed && !IsPrefab(g));

		/// <summary>A blank object kept out of the scene: not found, no lifecycle calls; it only serves Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		/// <summary>Same as SceneManager.LoadScene: now when called between frames, at the end of the frame otherwise.</summary>
		public static void LoadScene(string name)
		{
			pending = name;
			// Unity's SceneManager.LoadScene never completes before it returns; the immediate load
			// between frames has no Unity counterpart.
			if (!busy) Flush();
		}

		/// <summary>One frame: Start, Update, coroutines, LateUpdate, end-of-frame coroutines, destroys, scene load.</summary>
		public static void Frame()
		{
			WWW.Wait(Step);
			busy = true;
			try
			{
				Time.Advance(Step);
				var list = behaviours.ToArray();
				foreach (var b in list) if (!b.began && Ready(b)) Begin(b);
				foreach (var b in list) if (b.began && Has(b, "Update") && Ready(b)) Call(b, "Update");
				Resume(false);
				foreach (var b in list) if (b.began && Has(b, "LateUpdate") && Ready(b)) Call(b, "LateUpdate");
				Resume(true);
				Sweep();
			}
			finally { busy = false; }
			Flush();
		}

		/// <summary>Runs frames until that much simulated (unscaled) time has passed.</summary>
		public static void Run(float seconds)
		{
			double end = Time.real + seconds - 1e-6;
			while (Time.real < end) Frame();
		}

		/// <summary>Runs frames until cond holds or maxSeconds passed; returns cond.</summary>
		public static bool RunUntil(Func<bool> cond, float maxSeconds)
		{
			double end = Time.real + maxSeconds - 1e-6;
			while (!cond()) { if (Time.real >= end) return false; Frame(); }
			return true;
		}

		/// <summary>OnApplicationQuit to every live script, then PlayerPrefs are saved.</summary>
		public static void Quit()
		{
			foreach (var b in behaviours.ToArray()) if (b.woke && !b.destroyed && Active(b.go)) Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>A fresh start: everything destroyed (DontDestroyOnLoad and prefabs too), queues cleared, time at 0.</summary>
		public static void Reset()
		{
			busy = true;
			foreach (var g in all.ToArray()) if (ReferenceEquals(g.transform._parent, null)) DestroyNow(g);
			all.Clear(); behaviours.Clear(); routines.Clear(); doomed.Clear();
			pending = null; scene = string.Empty; busy = building = false;
			Time.Reset();
			WWW.AbortAll();
			PlayerPrefs.Forget();
			Resources.Forget();
		}

		/// <summary>Calls method by name (private too) on a component, or on every script of a GameObject; a string
		/// argument is converted to the parameter type; an IEnumerator result is started as a coroutine.
		/// Returns false when no receiver has the method.</summary>
		public static bool Send(Object target, string method, object arg = null)
		{
			var list = target is GameObject g ? g.comps.OfType<MonoBehaviour>().Cast<Component>().ToArray() : new[] { (Component)target };
			bool hit = false;
			foreach (var c in list)
			{
				var t = c.GetType();
				var m = arg != null ? Method(t, method, 1) ?? Method(t, method, 0) : Method(t, method, 0) ?? Method(t, method, 1);
				if (m == null) continue;
				hit = true;
				var ps = m.GetParameters();
				object r;
				try { r = m.Invoke(c, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) }); }
				catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); continue; }
				if (r is IEnumerator e2 && c is MonoBehaviour mb) StartCoroutine(mb, e2);
			}
			return hit;
		}

		static object Convert(object v, Type t)
		{
			if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(v)) return v;
			if (v is string s)
			{
				if (t.IsEnum) return Enum.Parse(t, s, true);
				if (typeof(Object).IsAssignableFrom(t)) { var g = GameObject.Find(s); return t == typeof(GameObject) ? g : g?.GetComponent(t); }
			}
			return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
		}

		// ---- objects and lifecycle

		internal static void Register(GameObject go) { all.Add(go); }
		static bool IsPrefab(GameObject g)
		{
			for (var t = g.transform; !ReferenceEquals(t, null); t = t._parent) if (t.go.prefab) return true;
			return false;
		}
		/// <summary>Live, not a prefab, and active in the hierarchy.</summary>
		internal static bool Active(GameObject g) => !g.destroyed && g.activeInHierarchy && !IsPrefab(g);
		static bool Ready(Behaviour b) => b.woke && b.enabled && !b.destroyed && Active(b.go);

		static MethodInfo Method(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			if (methods.TryGetValue(key, out var m)) return m;
			for (var t = type; m == null && t != null && t != typeof(object); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
			return methods[key] = m;
		}
		static bool Has(Behaviour b, string name) => Method(b.GetType(), name, 0) != null;
		static object Call(Object target, string name, params object[] args)
		{
			var m = Method(target.GetType(), name, args.Length);
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}

		internal static Component Add(GameObject go, Type type)
		{
			// Any [RequireComponent] types on the new component are not added here, unlike Unity's
			// AddComponent, which adds the required components too.
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.comps.Add(c);
			if (c is Behaviour b)
			{
				behaviours.Add(b);
				if (!building && Active(go)) Awake(b);
			}
			return c;
		}
		static void Awake(Behaviour b)
		{
			b.woke = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed && Active(b.go)) Call(b, "OnEnable");
		}
		static void Begin(Behaviour b)
		{
			b.began = true;
			if (Call(b, "Start") is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
		}
		internal static void Toggled(Behaviour b)
		{
			if (b.woke && !b.destroyed && Active(b.go)) Call(b, b.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.active == value) return;
			bool was = Active(go);
			go.active = value;
			Refresh(go, was);
		}
		/// <summary>After a change that may have (de)activated go's subtree: the lifecycle calls of that change.</summary>
		internal static void Refresh(GameObject go, bool was)
		{
			bool now = Active(go);
			if (now == was) return;
			if (now) Wake(go, true);
			else { Sleep(go); StopInactive(); }
		}
		// Awake (then OnEnable) for scripts never awoken; with enable, OnEnable for the awoken enabled ones.
		static void Wake(GameObject go, bool enable)
		{
			if (!Active(go)) return;
			foreach (var b in go.comps.OfType<Behaviour>().ToArray())
				if (b.destroyed) continue;
				else if (!b.woke) { if (!building) Awake(b); }
				else if (enable && b.enabled) Call(b, "OnEnable");
			foreach (var c in go.transform.children.ToArray()) Wake(c.go, enable);
		}
		static void Sleep(GameObject go)
		{
			foreach (var b in go.comps.OfType<Behaviour>().ToArray()) if (b.woke && b.enabled && !b.destroyed) Call(b, "OnDisable");
			foreach (var c in go.transform.children.ToArray()) if (c.go.active) Sleep(c.go);
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null) doomed.Add(obj);
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject g)
			{
				if (Active(g)) Sleep(g);
				var tree = g.GetComponentsInChildren<Transform>(true).Select(t => t.go).ToArray();
				foreach (var x in tree) foreach (var b in x.comps.OfType<Behaviour>().ToArray()) if (b.woke) Call(b, "OnDestroy");
				g.transform._parent?.children.Remove(g.transform);
				g.transform._parent = null;
				foreach (var x in tree) { x.destroyed = true; foreach (var c in x.comps) c.destroyed = true; }
			}
			else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.woke)
				{
					if (b.enabled && Active(c.go)) Call(b, "OnDisable");
					Call(b, "OnDestroy");
				}
				c.destroyed = true;
				c.go.comps.Remove(c);
			}
			else obj.destroyed = true;
			StopInactive();
		}
		static void Sweep()
		{
			while (doomed.Count > 0) { var o = doomed[0]; doomed.RemoveAt(0); DestroyNow(o); }
			all.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		// ---- scenes

		static void Flush()
		{
			while (pending != null)
			{
				var name = pending;
				pending = null;
				busy = true;
				try { Load(name); }
				finally { busy = false; }
			}
		}
		static void Load(string name)
		{
			foreach (var g in all.ToArray())
				if (!g.destroyed && ReferenceEquals(g.transform._parent, null) && !g.keep && !g.prefab) DestroyNow(g);
			Sweep();
			scene = name;
			building = true;
			try { SceneBuilder?.Invoke(name); }
			catch (Exception e) { Debug.LogException(e); }
			finally { building = false; }
			foreach (var g in all.ToArray()) if (ReferenceEquals(g.transform._parent, null)) Wake(g, false);
			Sweep();
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner.destroyed || !Active(owner.go))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			Advance(c);
			if (!c.done) routines.Add(c);
			return c;
		}
		static void StopInactive()
		{
			foreach (var c in routines) if (c.owner.destroyed || !Active(c.owner.go)) c.done = true;
		}
		static void Resume(bool endOfFrame)
		{
			foreach (var c in routines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !Active(c.owner.go)) { c.done = true; continue; }
				if (Due(c, endOfFrame)) Advance(c);
			}
			routines.RemoveAll(c => c.done);
		}
		static bool Due(Coroutine c, bool endOfFrame)
		{
			var w = c.wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || c.frame >= Time.frameCount) return false;
			if (w is WaitForSeconds) return Time.now >= c.until - 1e-6;
			if (w is WWW www) return www.isDone;
			if (w is Coroutine inner) return inner.done;
			return true;
		}
		// Runs the coroutine to its next yield; a yielded IEnumerator runs nested, as in Unity.
		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				var e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { Debug.LogException(x); break; }
				if (!more) { c.stack.Pop(); continue; }
				var y = e.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = y;
				c.frame = Time.frameCount;
				if (y is WaitForSeconds s) c.until = Time.now + s.seconds;
				return;
			}
			c.done = true;
		}

		// ---- Instantiate

		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.go;
			if (src == null)
			{
				// A shallow copy here, so array, list and class fields stay shared with the
				// original, whereas Unity's Instantiate copies serialized fields by value.
				var copy = (Object)shallow.Invoke(original, null);
				copy.NewId();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var root = Copy(src, map);
			foreach (var c in map.Values.OfType<Component>().ToArray()) Remap(c, map);
			root.name = src.name + "(Clone)";
			root.prefab = root.keep = false;
			Wake(root, false);
			return original is GameObject ? root : (Object)map[original];
		}
		static GameObject Copy(GameObject src, Dictionary<object, object> map)
		{
			var g = (GameObject)shallow.Invoke(src, null);
			g.NewId();
			g.comps = new List<Component>();
			map[src] = g;
			all.Add(g);
			foreach (var c in src.comps)
			{
				// Every field is copied here, private and non-serialized ones included, while
				// Unity's Instantiate copies only serialized fields and leaves the rest at their
				// initial values.
				var k = (Component)shallow.Invoke(c, null);
				k.NewId();
				k.go = g;
				g.comps.Add(k);
				map[c] = k;
				if (k is Behaviour b) { b.woke = b.began = false; behaviours.Add(b); }
				if (k is Transform t) { g.transform = t; t._parent = null; t.children = new List<Transform>(); }
			}
			foreach (var ch in src.transform.children)
			{
				var cg = Copy(ch.go, map);
				cg.transform._parent = g.transform;
				g.transform.children.Add(cg.transform);
			}
			return g;
		}
		static readonly HashSet<Type> core = new HashSet<Type> { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
		// Points the fields of a copy at the clone: references inside the hierarchy, copied arrays and lists,
		// deep copies of [Serializable] classes and UnityEvents.
		static void Remap(object o, Dictionary<object, object> map)
		{
			for (var t = o.GetType(); !core.Contains(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsPrimitive || f.FieldType.IsEnum) continue;
					var v = f.GetValue(o);
					var n = Copied(v, map);
					if (!ReferenceEquals(v, n)) f.SetValue(o, n);
				}
		}
		static object Copied(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out var done)) return done;
			if (v is Object) return v;
			var t = v.GetType();
			if (v is Array a && a.Rank == 1)
			{
				var n = (Array)a.Clone();
				map[v] = n;
				if (!t.GetElementType().IsPrimitive) for (int i = 0; i < n.Length; i++) n.SetValue(Copied(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (var x in (IList)v) n.Add(Copied(x, map));
				return n;
			}
			// UnityEvents are copied here together with listeners added by AddListener, whereas in
			// Unity a clone keeps only persistent listeners and loses runtime ones.
			if (t.IsClass && !(v is Delegate) && !(v is string)
				&& (t.Namespace == "UnityEngine.Events" || t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System")))
			{
				var n = shallow.Invoke(v, null);
				map[v] = n;
				Remap(n, map);
				return n;
			}
			return v;
		}
	}
}
