// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour with their messages, coroutines and Invoke. Plain but real: a tree of
// named objects with active state, layers and transforms; blank placeholders for what an unwritten
// scene would have held, seen as absent by the code's own null tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

	public class Object
	{
		string _name;
		internal bool destroyed, placeholder;
		public virtual string name { get => _name; set => _name = value; }
		public override string ToString() => name + " (" + GetType().Name + ")";

		internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed && !o.placeholder;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object o, float t = 0) { if (!ReferenceEquals(o, null)) Host.DestroyLater(o, t); }
		public static void DestroyObject(Object o, float t = 0) => Destroy(o, t);
		public static void DontDestroyOnLoad(Object o)
		{
			var go = o as GameObject ?? (o as Component)?.gameObject;
			if (!ReferenceEquals(go, null)) go.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object original) => Host.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Host.Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Host.Clone(original, position, rotation);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, asset, active = true;
		public Transform transform { get; }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (register) Host.Register(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && !asset && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Host.ActiveChanged(this, !was);
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type t)
		{
			foreach (var c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
			// In this stub a missing built-in component gives a placeholder that compares equal to
			// null, unlike Unity, which returns null. A ReferenceEquals test or a member access
			// sees the difference.
			if (t.Assembly == typeof(Component).Assembly && !t.IsAbstract && typeof(Component).IsAssignableFrom(t))
			{
				var c = AddComponent(t);
				c.placeholder = true;
				return c;
			}
			return null;
		}
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Host.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			components.Add(c);
			c.Created();
			Host.Added(c);
			return c;
		}
		public void SendMessage(string method, object value = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => Host.Send(this, method, value, o, false);
		public void SendMessage(string method, SendMessageOptions o) => Host.Send(this, method, null, o, false);

		public static GameObject Find(string name) => Host.Find(name);
		public static GameObject FindWithTag(string tag) => Host.Live().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get => go; internal set => go = value; }
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		internal virtual void Created() { }
		internal virtual void CopyState() { }
		internal Component CloneRaw() => (Component)MemberwiseClone();
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type t) => go.GetComponent(t);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string method, object value = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => go.SendMessage(method, value, o);
		public void SendMessage(string method, SendMessageOptions o) => go.SendMessage(method, o);
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awoken, started, onEnabled;
		public bool enabled
		{
			get => _enabled;
			set { if (_enabled == value) return; _enabled = value; if (awoken) Host.EnabledChanged(this); }
		}
		public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string methodName;
		internal object waitFor;
		internal double resumeAt;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object o) => Debug.Log(o);
		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string method, object value = null)
		{
			var m = Host.Method(GetType(), method, value == null ? -1 : 1);
			if (m == null) { Debug.Log("Coroutine '" + method + "' couldn't be started!"); return null; }
			var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return Host.StartCoroutine(this, e, method);
		}
		public void StopCoroutine(string method) => Host.StopCoroutines(this, c => c.methodName == method);
		public void Invoke(string method, float time) => Host.AddInvoke(this, method, time);
		public void CancelInvoke(string method) => Host.invokes.RemoveAll(i => i.owner == (object)this && i.method == method);
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		internal readonly Dictionary<string, GameObject> placeholderChildren = new Dictionary<string, GameObject>();
		Transform _parent;
		public Vector3 localPosition = Vector3.zero, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get => _parent; set => SetParent(value, true); }
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool was = gameObject.activeInHierarchy;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; localScale = (object)p == null ? scale : Div(scale, p.lossyScale); }
			if (was != gameObject.activeInHierarchy) Host.ActiveChanged(gameObject, !was);
		}
		internal void SetParentRaw(Transform p) { _parent = p; }
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

		public Vector3 lossyScale => (object)_parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
		public Quaternion rotation
		{
			get => (object)_parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = (object)_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 position
		{
			get => (object)_parent == null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = (object)_parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p) => Div(Quaternion.Inverse(rotation) * (p - position), lossyScale);
		public Transform root => (object)_parent == null ? this : _parent.root;
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

		public int childCount => children.Count;
		public Transform GetChild(int i)
		{
			// In this stub an index past the last child gives a placeholder, unlike Unity, which
			// throws.
			if (i < children.Count) return children[i];
			return Host.PlaceholderChild(this, "child " + i).transform;
		}
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				// In this stub a path that matches no child gives a placeholder, unlike Unity,
				// which returns null.
				var next = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				t = next ?? Host.PlaceholderChild(t, part).transform;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
