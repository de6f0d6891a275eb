// Plain stand-in for Unity's player loop: the scene registry, the messages in Unity's order,
// coroutines, Invoke, SendMessage, Instantiate and Destroy. The host calls Load and Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float waitUntil;
		internal int lastFrame = -1;
		internal bool done;
	}

	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool loading;
		static float fixedAccum;

		class Timer { public MonoBehaviour owner; public string name; public float due; public Action action; }

		/// <summary>Counts the exceptions thrown by the game's code in messages, coroutines and invokes.</summary>
		public static int Errors { get; private set; }
		public static int FrameCount { get; private set; }
		public static bool QuitRequested { get; internal set; }

		/// <summary>Builds the scene with messages held back, then wakes every active object in creation
		/// order (Awake and OnEnable), as Unity does when it loads a scene.</summary>
		public static void Load(Action build)
		{
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (var go in objects.ToArray())
				if (go.activeInHierarchy) Activate(go);
		}

		/// <summary>Takes an object out of the scene: a prefab that only Resources.Load or a field hands out.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
			foreach (var c in go.components) if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
			foreach (var ch in go.transform.children) MakeAsset(ch.gameObject);
			return go;
		}

		/// <summary>Runs one frame of dt seconds: Start, FixedUpdate and physics, Update, invokes,
		/// coroutines, LateUpdate, then the destroys of the frame.</summary>
		public static void Step(float dt)
		{
			FrameCount++;
			Time.Advance(dt);
			Input.BeginFrame();
			RunStarts();
			fixedAccum += Time.deltaTime;
			// Nothing here caps how many fixed steps one frame may run, unlike Unity, which limits
			// them with Time.maximumDeltaTime; a large dt runs every FixedUpdate it owes.
			while (fixedAccum >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccum -= Time.fixedDeltaTime;
				Time.inFixed = true;
				ForEachLive("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixed = false;
			}
			ForEachLive("Update");
			foreach (var go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (var a in go.GetComponents<Animator>()) if (a.enabled) a.Tick(Time.deltaTime);
			foreach (var t in timers.ToArray())
			{
				if (t.due > Time.time || !timers.Contains(t)) continue;
				timers.Remove(t);
				if (t.action != null) t.action();
				else if (!t.owner.destroyed) Call(t.owner, t.name, null, false);
			}
			foreach (var co in coroutines.ToArray())
				if (!co.done && co.lastFrame != FrameCount && Ready(co)) Advance(co);
			coroutines.RemoveAll(c => c.done);
			ForEachLive("LateUpdate");
			while (destroyQueue.Count > 0)
			{
				var o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			Input.EndFrame();
			PlayerPrefs.Flush();
		}

		// ---- registry ----
		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed).ToArray(); }

		internal static HashSet<GameObject> ActiveSet(GameObject root)
		{
			var set = new HashSet<GameObject>();
			Walk(root, go => { if (go.activeInHierarchy) set.Add(go); });
			return set;
		}
		static void Walk(GameObject go, Action<GameObject> f)
		{
			f(go);
			foreach (var ch in go.transform.children.ToArray()) Walk(ch.gameObject, f);
		}

		internal static void ActiveChanged(GameObject root, HashSet<GameObject> before)
		{
			if (root.transform.parent != null && root.transform.parent.gameObject.isAsset && !root.isAsset) MakeAsset(root);
			if (loading || root.isAsset) return;
			Walk(root, go =>
			{
				bool now = go.activeInHierarchy;
				if (now && !before.Contains(go)) Activate(go);
				else if (!now && before.Contains(go)) Deactivate(go);
			});
		}

		static void Activate(GameObject go)
		{
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!go.activeInHierarchy || mb.destroyed) return;
				Wake(mb);
			}
		}
		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); }
			if (mb.enabled && !mb.enabledSent && mb.gameObject.activeInHierarchy)
			{
				mb.enabledSent = true;
				Call(mb, "OnEnable", null, false);
			}
		}
		static void Deactivate(GameObject go)
		{
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				foreach (var co in coroutines) if (co.owner == mb) co.done = true;
				if (mb.enabledSent) { mb.enabledSent = false; Call(mb, "OnDisable", null, false); }
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var mb = b as MonoBehaviour;
			if (mb == null || loading || b.gameObject.isAsset || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Wake(mb);
			else if (mb.enabledSent) { mb.enabledSent = false; Call(mb, "OnDisable", null, false); }
		}

		/// <summary>As Unity's serializer does for a new script: null serialized arrays and lists become
		/// empty, and serializable class fields and array entries get an instance.</summary>
		internal static void InitSerialized(object o)
		{
			for (var t = o.GetType(); t != null && !EngineType(t) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					var v = f.GetValue(o);
					var ft = f.FieldType;
					if (ft.IsArray)
					{
						var a = (Array)v ?? Array.CreateInstance(ft.GetElementType(), 0);
						if (SerializableClass(ft.GetElementType()))
							for (int i = 0; i < a.Length; i++)
								if (a.GetValue(i) == null) a.SetValue(Activator.CreateInstance(ft.GetElementType()), i);
						f.SetValue(o, a);
					}
					else if (v == null && ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(o, Activator.CreateInstance(ft));
					else if (v == null && SerializableClass(ft))
						f.SetValue(o, Activator.CreateInstance(ft));
				}
		}
		static bool SerializableClass(Type t)
		{
			return t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
				&& !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		internal static void Added(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || c.gameObject.isAsset) return;
			behaviours.Add(mb);
			if (!loading && c.gameObject.activeInHierarchy) Wake(mb);
		}

		static void RunStarts()
		{
			foreach (var mb in behaviours.ToArray())
				if (!mb.started && mb.enabledSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					Call(mb, "Start", null, false);
				}
		}

		static void ForEachLive(string message)
		{
			foreach (var mb in behaviours.ToArray())
				if (mb.started && mb.enabledSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
					Call(mb, message, null, false);
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message on one behaviour; an IEnumerator result runs as a coroutine. An
		/// exception is printed and counted, and the game goes on, as Unity does.</summary>
		internal static void Call(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			var m = FindMethod(mb.GetType(), name);
			if (m == null) return;
			try
			{
				var ps = m.GetParameters();
				object[] args = ps.Length == 0 ? new object[0] : new object[] { hasArg || arg != null ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
				var r = m.Invoke(mb, args);
				if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, null);
			}
			catch (TargetInvocationException e) { Report(mb.GetType().Name + "." + name, e.InnerException); }
			catch (ArgumentException e) { Report(mb.GetType().Name + "." + name, e); }
		}

		static void Report(string where, Exception e)
		{
			Errors++;
			Console.WriteLine("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
			var frame = (e.StackTrace ?? "").Split('\n').FirstOrDefault();
			if (frame != null) Console.WriteLine("   " + frame.Trim());
		}

		internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
		{
			if (go.activeInHierarchy)
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
					Call(mb, name, arg, hasArg);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = owner, methodName = name };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (var co in coroutines)
				if (co.owner == owner && (name == null || co.methodName == name)) co.done = true;
		}

		static bool Ready(Coroutine co)
		{
			if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return false; }
			if (co.wait is WaitForSeconds) return Time.time >= co.waitUntil;
			if (co.wait is Coroutine) return ((Coroutine)co.wait).done;
			if (co.wait is WWW) return ((WWW)co.wait).isDone;
			return true;
		}

		static void Advance(Coroutine co)
		{
			co.lastFrame = FrameCount;
			co.wait = null;
			while (!co.done)
			{
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(co.owner.GetType().Name + " coroutine", e); co.done = true; return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine && ((Coroutine)y).done) continue;
				// Every other yielded value, null included, only waits for the next frame's
				// coroutine pass after Update; yield types that Unity times differently, such as
				// WaitForFixedUpdate, get no special timing here.
				co.wait = y;
				if (y is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		// ---- invoke ----
		internal static void Invoke(MonoBehaviour mb, string name, float time)
		{
			timers.Add(new Timer { owner = mb, name = name, due = Time.time + time });
		}
		internal static void Later(float time, Action action)
		{
			timers.Add(new Timer { due = Time.time + time, action = action });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			timers.RemoveAll(t => t.owner == mb && t.name == name);
		}

		// ---- destroy ----
		internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			if (go != null)
			{
				if (!go.isAsset) Walk(go, g => { if (g.activeInHierarchy) Deactivate(g); });
				Walk(go, g =>
				{
					foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
						if (mb.awoken) Call(mb, "OnDestroy", null, false);
				});
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				Walk(go, g =>
				{
					g.destroyed = true;
					objects.Remove(g);
					foreach (var c in g.components) { c.destroyed = true; if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c); }
				});
				return;
			}
			var comp = o as Component;
			if (comp == null) { o.destroyed = true; return; }
			var b = comp as MonoBehaviour;
			if (b != null)
			{
				if (b.enabledSent) { b.enabledSent = false; Call(b, "OnDisable", null, false); }
				foreach (var co in coroutines) if (co.owner == b) co.done = true;
				if (b.awoken) Call(b, "OnDestroy", null, false);
				behaviours.Remove(b);
			}
			comp.gameObject.components.Remove(comp);
			comp.destroyed = true;
		}

		internal static void Quit()
		{
			foreach (var mb in behaviours.ToArray())
				if (mb.awoken && !mb.destroyed) Call(mb, "OnApplicationQuit", null, false);
			PlayerPrefs.Flush();
			QuitRequested = true;
		}

		// ---- instantiate ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var comp = original as Component;
			var srcRoot = comp != null ? comp.gameObject : original as GameObject;
			// An Object that is neither a GameObject nor a component gets only a shallow copy
			// here, so its reference fields stay shared with the original, unlike Unity, which
			// copies the serialized data of such an asset.
			if (srcRoot == null) return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			var map = new Dictionary<object, object>();
			bool wasLoading = loading;
			loading = true;
			GameObject root;
			try
			{
				root = CloneTree(srcRoot, null, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				root.name = srcRoot.name + "(Clone)";
				root.transform.localPosition = position ?? srcRoot.transform.position;
				root.transform.localRotation = rotation ?? srcRoot.transform.rotation;
			}
			finally { loading = wasLoading; }
			if (!loading && root.activeInHierarchy)
				Walk(root, go => { if (go.activeInHierarchy) Activate(go); });
			return comp != null ? (Object)map[comp] : root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag };
			map[src] = go;
			if (!src.activeSelf) go.SetActive(false);
			if (parent != null) parent.AddChildRaw(go.transform);
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(go);
				go.components.Add(copy);
				if (copy is MonoBehaviour) behaviours.Add((MonoBehaviour)copy);
				map[c] = copy;
			}
			foreach (var ch in src.transform.children.ToArray()) CloneTree(ch.gameObject, go.transform, map);
			return go;
		}

		static bool EngineType(Type t) { var n = t.Assembly.GetName().Name; return n == "UnityEngine" || n == "Plugins"; }

		/// <summary>Copies what Unity serializes: public and [SerializeField] fields of the game's
		/// scripts, all but [NonSerialized] state of engine and plug-in components.</summary>
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!EngineType(t) && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object v = f.GetValue(src);
					object r;
					if (CopyValue(v, f.FieldType, map, out r)) f.SetValue(dst, r);
				}
		}

		static bool CopyValue(object v, Type type, Dictionary<object, object> map, out object result)
		{
			result = v;
			// Structs are copied as they are, so Object references inside a struct field keep
			// pointing into the original tree instead of the clone, unlike Unity, which remaps
			// them.
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (v is Object) { object m; if (map.TryGetValue(v, out m)) result = m; return true; }
			if (v is Array)
			{
				var a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) { object r; CopyValue(a.GetValue(i), null, map, out r); a.SetValue(r, i); }
				result = a;
				return true;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				var l = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in (IList)v) { object r; CopyValue(e, null, map, out r); l.Add(r); }
				result = l;
				return true;
			}
			if (v.GetType().IsSerializable && !(v is Delegate))
			{
				var c = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				CopyFields(v, c, map);
				result = c;
				return true;
			}
			return false;
		}
	}
}
