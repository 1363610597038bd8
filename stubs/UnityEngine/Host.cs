// Stand-in for the Unity engine's player loop: the scene's objects, their messages (Awake, OnEnable,
// Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, Destroy, Instantiate, scene
// loading and simulated time. The host program (stubs/Player) registers scenes and prefabs here and
// drives frames, pointer and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static string PrefsPath = "prefs.json";
		public static string WebBase;
		public const float FrameTime = 0.02f;

		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, string> animEvents = new Dictionary<string, string>();
		static readonly List<GameObject> all = new List<GameObject>();
		static readonly Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<(Object obj, double at)> toDestroy = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool building;
		static int? pendingScene;
		internal static int sceneIndex = -1, frame;
		internal static double time;
		public static bool Quit;

		// Input, set by the host before a frame
		public static Vector3 Pointer;
		public static bool PointerHeld, PointerDown, PointerUp;
		public static GameObject ClickTarget;
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>(), KeysUp = new HashSet<KeyCode>();

		public static void AddScene(string name, Action build) => scenes.Add((name, build));
		public static string SceneName(int i) => scenes[i].name;
		public static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
		public static GameObject Prefab(string name, params Type[] components)
		{
			var go = new GameObject(name, false) { asset = true };
			all.Add(go);
			foreach (var t in components) go.AddComponent(t);
			prefabs[name] = go;
			return go;
		}
		internal static GameObject FindPrefab(string name) => prefabs.TryGetValue(name, out var go) ? go : null;
		public static void AnimationEvent(string clip, string method) => animEvents[clip] = method;
		internal static void ClipEnded(Component c, string clip)
		{
			if (animEvents.TryGetValue(clip, out var m) && c.gameObject.activeInHierarchy) Send(c.gameObject, m, null, SendMessageOptions.DontRequireReceiver, false);
		}

		// ---- objects ----
		internal static void Register(GameObject go) => all.Add(go);
		static bool InScene(GameObject g) => !g.destroyed && !g.transform.root.gameObject.asset;
		public static IEnumerable<GameObject> Live() => all.Where(InScene).ToList();
		internal static IEnumerable<GameObject> Tree(GameObject go) =>
			new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));

		public static GameObject Find(string name)
		{
			name = name.TrimStart('/');
			int slash = name.IndexOf('/');
			if (slash >= 0)
			{
				var root = all.FirstOrDefault(g => InScene(g) && (object)g.transform.parent == null && g.name == name.Substring(0, slash) && g.activeInHierarchy)
					?? Find(name.Substring(0, slash));
				return root.transform.Find(name.Substring(slash + 1)).gameObject;
			}
			var found = all.FirstOrDefault(g => g.name == name && !g.placeholder && InScene(g) && g.activeInHierarchy);
			if (found != null) return found;
			if (placeholders.TryGetValue(name, out var p) && !p.destroyed) return p;
			// Where no live, active object has the name, a placeholder object is made, cached
			// under that name and returned, whereas Unity's GameObject.Find returns null. A later
			// call gets the same placeholder until it is destroyed or a scene load clears the
			// cache.
			return placeholders[name] = new GameObject(name) { placeholder = true };
		}
		internal static GameObject PlaceholderChild(Transform parent, string name)
		{
			if (parent.placeholderChildren.TryGetValue(name, out var p) && !p.destroyed) return p;
			p = new GameObject(name) { placeholder = true, layer = parent.gameObject.layer };
			p.transform.SetParentRaw(parent);
			return parent.placeholderChildren[name] = p;
		}

		internal static void Added(Component c)
		{
			if (c is Behaviour b && !building && c.gameObject.activeInHierarchy) { Awake(b); OnEnable(b); }
		}
		static void Awake(Behaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			if (b is MonoBehaviour) { Defaults(b); Call(b, "Awake"); }
		}
		static void OnEnable(Behaviour b)
		{
			if (!b.enabled || b.onEnabled || b.destroyed) return;
			b.onEnabled = true;
			Call(b, "OnEnable");
		}
		static void OnDisable(Behaviour b)
		{
			if (!b.onEnabled) return;
			b.onEnabled = false;
			Call(b, "OnDisable");
		}
		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (var g in Tree(go).ToList())
				foreach (var b in g.components.OfType<Behaviour>().ToList())
				{
					if (building) continue;
					if (nowActive && g.activeInHierarchy) { Awake(b); OnEnable(b); }
					else if (!nowActive && !g.activeInHierarchy) { OnDisable(b); if (b is MonoBehaviour m) StopCoroutines(m, c => true); }
				}
		}
		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.gameObject.activeInHierarchy) return;
			if (b.enabled) OnEnable(b); else OnDisable(b);
		}

		// Unity's serializer: a serialized field is never null; what nothing set is a blank placeholder.
		// .NET's own classes (Dictionary...) are not serialized and stay null.
		static void Defaults(Behaviour b)
		{
			for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f)) continue;
					var v = f.GetValue(b);
					var ft = f.FieldType;
					if (ft == typeof(string) && v == null) f.SetValue(b, "");
					else if (typeof(Object).IsAssignableFrom(ft) && ReferenceEquals(v, null)) f.SetValue(b, Blank(ft, f.Name));
					else if (ft.IsArray && ft.GetArrayRank() == 1)
					{
						var a = (Array)v ?? Array.CreateInstance(ft.GetElementType(), 0);
						if (typeof(Object).IsAssignableFrom(ft.GetElementType()))
							for (int i = 0; i < a.Length; i++) if (a.GetValue(i) == null) a.SetValue(Blank(ft.GetElementType(), f.Name + " " + i), i);
						f.SetValue(b, a);
					}
					else if (v == null && ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(b, Activator.CreateInstance(ft));
					else if (v == null && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && ft.Assembly != typeof(object).Assembly && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(b, Activator.CreateInstance(ft));
				}
		}
		/// <summary>
		/// Only public, non-readonly instance fields count here. Unity also serializes non-public
		/// fields marked SerializeField, so such fields get no default here and CloneTree does not
		/// copy them.
		/// </summary>
		static bool Serialized(FieldInfo f) => !f.IsInitOnly && !f.IsNotSerialized && f.IsPublic;
		internal static Object Blank(Type t, string name)
		{
			if (t == typeof(GameObject) || t == typeof(Object)) return new GameObject(name) { placeholder = true };
			if (t == typeof(Transform)) return new GameObject(name) { placeholder = true }.transform;
			if (typeof(Component).IsAssignableFrom(t))
			{
				if (t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour)) return null;
				var c = new GameObject(name) { placeholder = true }.AddComponent(t);
				c.placeholder = true;
				return c;
			}
			var o = (Object)Activator.CreateInstance(t);
			o.name = name;
			o.placeholder = true;
			return o;
		}

		// ---- messages ----
		internal static MethodInfo Method(Type t, string name, int args)
		{
			if (methods.TryGetValue((t, name, args), out var m)) return m;
			for (var ty = t; ty != null && m == null && ty != typeof(MonoBehaviour); ty = ty.BaseType)
			{
				var all = ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name).ToList();
				m = args == 1 ? all.FirstOrDefault(x => x.GetParameters().Length == 1) ?? all.FirstOrDefault(x => x.GetParameters().Length == 0)
					: all.FirstOrDefault(x => x.GetParameters().Length == 0) ?? all.FirstOrDefault(x => x.GetParameters().Length == 1);
			}
			return methods[(t, name, args)] = m;
		}
		static bool Call(Component c, string name, object arg = null, bool hasArg = false)
		{
			var m = Method(c.GetType(), name, hasArg ? 1 : 0);
			if (m == null) return false;
			try
			{
				var ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
				var r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, name);
			}
			catch (TargetInvocationException ex) { Report(ex.InnerException); }
			return true;
		}
		internal static void Report(Exception ex)
		{
			string s = ex.GetType().Name + ": " + ex.Message + "\n" + string.Join("\n", (ex.StackTrace ?? "").Split('\n').Take(4));
			Console.WriteLine(s);
		}
		internal static void Send(GameObject go, string method, object value, SendMessageOptions o, bool broadcast)
		{
			bool found = false;
			foreach (var g in broadcast ? Tree(go).ToList() : new List<GameObject> { go })
			{
				if (!g.activeInHierarchy) continue;
				foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
					if (!c.destroyed) found |= Call(c, method, value, value != null);
			}
			if (!found && o == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + method + " has no receiver!");
		}

		// ---- coroutines and Invoke ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		static void Advance(Coroutine c)
		{
			c.resumeAt = frame;
			while (!c.done)
			{
				var e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Report(ex); c.done = true; break; }
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				if (e.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitFor = e.Current;
				if (c.waitFor is WaitForSeconds w) c.resumeAt = time + w.seconds;
				return;
			}
			coroutines.Remove(c);
		}
		static bool Ready(Coroutine c)
		{
			switch (c.waitFor)
			{
				case WaitForSeconds _: return time >= c.resumeAt - 1e-6;
				case WaitForEndOfFrame _: return false;
				case Coroutine other: return other.done;
				case WWW www: return www.isDone;
				default: return c.resumeAt < frame;
			}
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
		}
		internal static void AddInvoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, time + delay));

		// ---- Instantiate and Destroy ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null && ReferenceEquals(srcGo, null))
			{
				// A source that is neither a GameObject nor a Component becomes a fresh instance
				// with only its name copied, whereas Unity's Instantiate copies the object's
				// serialized data.
				var copy = (Object)Activator.CreateInstance(original.GetType());
				copy.name = original.name;
				return copy;
			}
			var map = new Dictionary<object, object>();
			var root = CloneTree(srcGo, map);
			root.name = srcGo.name + "(Clone)";
			root.placeholder = false;
			if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
			foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform) && c.GetType().Namespace?.StartsWith("UnityEngine") != true))
				for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var v = f.GetValue(c);
						if (v != null && map.TryGetValue(v, out var n)) f.SetValue(c, n);
						else if (v is Array a && f.FieldType.IsArray) { a = (Array)a.Clone(); for (int i = 0; i < a.Length; i++) if (a.GetValue(i) is object o && map.TryGetValue(o, out var x)) a.SetValue(x, i); f.SetValue(c, a); }
						else if (v is IList l && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType, l));
					}
			foreach (var g in Tree(root)) all.Add(g);
			if (root.activeInHierarchy) ActiveChanged(root, true);
			return original is Component oc ? (Object)map[oc] : root;
		}
		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, false) { layer = src.layer, tag = src.tag, active = src.active, placeholder = src.placeholder };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component n;
				if (c.GetType().Namespace?.StartsWith("UnityEngine") == true) { n = c.CloneRaw(); n.CopyState(); }
				else
				{
					n = (Component)Activator.CreateInstance(c.GetType());
					for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (Serialized(f)) f.SetValue(n, f.GetValue(c));
					((Behaviour)n).enabled = ((Behaviour)c).enabled;
				}
				n.gameObject = go;
				n.destroyed = false;
				if (n is Behaviour b) { b.awoken = b.started = b.onEnabled = false; }
				go.components.Add(n);
				map[c] = n;
			}
			foreach (var child in src.transform.children)
			{
				var cc = CloneTree(child.gameObject, map);
				cc.transform.SetParentRaw(go.transform);
				go.transform.children.Add(cc.transform);
			}
			return go;
		}
		internal static void DestroyLater(Object o, float delay) => toDestroy.Add((o, time + delay));
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (var g in Tree(go).ToList())
				{
					foreach (var c in g.components.Where(c => !(c is Transform)).ToList()) DestroyNow(c);
					g.destroyed = g.transform.destroyed = true;
					all.Remove(g);
				}
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (o is Transform t) DestroyNow(t.gameObject);
			else if (o is Component c)
			{
				if (c is Behaviour b)
				{
					OnDisable(b);
					if (b.awoken && b is MonoBehaviour mb) { Call(b, "OnDestroy"); StopCoroutines(mb, x => true); invokes.RemoveAll(i => i.owner == (object)mb); }
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		// ---- scenes and frames ----
		public static void LoadScene(int index) => pendingScene = index;
		public static void LoadScene(string name)
		{
			int i = SceneIndex(name);
			if (i < 0) Debug.Log("Scene '" + name + "' couldn't be loaded");
			else pendingScene = i;
		}
		static void LoadNow(int index)
		{
			foreach (var g in all.Where(g => InScene(g) && (object)g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
			foreach (var g in all.Where(g => InScene(g) && !g.transform.root.gameObject.keep).ToList()) DestroyNow(g);
			placeholders.Clear();
			sceneIndex = index;
			building = true;
			try { scenes[index].build(); } finally { building = false; }
			foreach (var g in all.Where(InScene).ToList())
				if (g.activeInHierarchy) foreach (var b in g.components.OfType<Behaviour>().ToList()) { Awake(b); OnEnable(b); }
		}
		static IEnumerable<MonoBehaviour> Running() =>
			all.Where(g => InScene(g) && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken && !b.destroyed).ToList();

		public static void Step()
		{
			if (pendingScene.HasValue) { int s = pendingScene.Value; pendingScene = null; LoadNow(s); }
			// Simulated time grows by exactly 0.02 seconds times Time.timeScale per frame, with
			// none on the first frame, whereas Unity's frame time follows real elapsed time. At
			// timeScale 0.5, ten frames add 0.1 seconds.
			if (frame > 0) time += 0.02 * Time.timeScale;
			frame++;
			var running = Running();
			foreach (var b in running) if (!b.started && !b.destroyed && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
			foreach (var b in running) if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "Update");
			foreach (var c in coroutines.ToList())
				if (!c.done && c.resumeAt != frame && Ready(c)) Advance(c);
			foreach (var inv in invokes.ToList())
			{
				if (inv.at > time + 1e-6 || !invokes.Contains(inv)) continue;
				invokes.Remove(inv);
				if (!inv.owner.destroyed) Call(inv.owner, inv.method);
			}
			foreach (var g in all.Where(g => InScene(g) && g.activeInHierarchy).ToList())
				foreach (var c in g.components.ToList()) (c as IAnimated)?.Tick(FrameTime * Time.timeScale);
			foreach (var b in running) if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, "LateUpdate");
			foreach (var c in coroutines.Where(c => c.waitFor is WaitForEndOfFrame).ToList())
				if (!c.done) Advance(c);
			foreach (var d in toDestroy.Where(d => d.at <= time + 1e-6).ToList()) { toDestroy.Remove(d); DestroyNow(d.obj); }
		}
		public static void Start(int scene = 0)
		{
			pendingScene = scene;
			Step();
		}
		public static void Wait(float seconds)
		{
			for (int i = (int)Math.Round(seconds / 0.02); i > 0 && !Quit; i--) Step();
		}
		internal static void SendAll(string method, object arg)
		{
			foreach (var b in all.Where(g => InScene(g)).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) Call(b, method, arg, true);
		}
		public static void Reset()
		{
			foreach (var g in all.ToList()) g.destroyed = true;
			all.Clear(); placeholders.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear(); prefabs.Clear(); scenes.Clear(); animEvents.Clear();
			time = 0; frame = 0; sceneIndex = -1; pendingScene = null; Quit = false; Time.timeScale = 1;
			PlayerPrefs.Unload();
			PointerHeld = PointerDown = PointerUp = false; ClickTarget = null; KeysDown.Clear(); KeysUp.Clear();
		}
	}

	internal interface IAnimated { void Tick(float dt); }
}
