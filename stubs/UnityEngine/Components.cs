// Stand-in for Unity's engine components and assets (UnityEngine): renderers, texts, animation,
// audio, particles, colliders, camera. They keep their state and make no sound or picture;
// animations run for a fixed time and tell the host when a clip ends.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object { }
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		public int renderQueue;
		public Material() { }
		public Material(Material m) { color = m.color; mainTexture = m.mainTexture; mainTextureScale = m.mainTextureScale; name = m.name; }
	}
	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int w, int h) { }
	}
	public class Sprite : Object
	{
		public Texture2D texture = new Texture2D();
		public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) => new Sprite { texture = t, name = t?.name };
		/// <summary>
		/// In this stub the rect, pivot and pixels-per-unit are ignored and the sprite simply wraps
		/// the texture. Unity cuts the sprite from that rect.
		/// </summary>
		public static Sprite Create(Texture2D t, Rect r, Vector2 pivot, float ppu) => Create(t, r, pivot);
	}
	public class Font : Object { public Material material = new Material(); }
	public class AudioClip : Object { }
	public class TextAsset : Object
	{
		public string text { get; internal set; } = "";
		public override string ToString() => text;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		public Material material { get => _material ??= new Material { name = name }; set => _material = value; }
		public Material sharedMaterial { get => material; set => material = value; }
		public Material[] materials { get => new[] { material }; set => material = value.FirstOrDefault(); }
		public int sortingOrder;
		public virtual Bounds bounds
		{
			get
			{
				var tm = gameObject.components.OfType<TextMesh>().FirstOrDefault();
				var s = transform.lossyScale;
				// In this stub the bounds are a guess from the character count and line count of a
				// TextMesh, or one unit square otherwise. Unity measures the actual mesh.
				float w = tm == null ? 1 : (tm.text ?? "").Split('\n').Max(l => l.Length) * tm.characterSize * 0.1f * (tm.fontSize == 0 ? 13 : tm.fontSize) / 13f;
				float h = tm == null ? 1 : (tm.text ?? "").Split('\n').Length * tm.characterSize * 0.15f * (tm.fontSize == 0 ? 13 : tm.fontSize) / 13f;
				return new Bounds(transform.position, new Vector3(Math.Abs(w * s.x), Math.Abs(h * s.y), 0));
			}
		}
		internal override void CopyState() { if (_material != null) _material = new Material(_material); }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public float characterSize = 1;
		public int fontSize;
		public Color color = Color.white;
		internal override void Created() { if (gameObject.components.OfType<Renderer>().All(r => r.destroyed)) gameObject.AddComponent<MeshRenderer>(); }
	}
	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material();
		public int fontSize;
		public Color color = Color.white;
	}

	public enum WrapMode { Default, Once, Loop, PingPong = 4, ClampForever = 8 }
	public class AnimationClip : Object { public float length = AnimationState.ClipLength; public WrapMode wrapMode; }
	public class AnimationState
	{
		public const float ClipLength = 1f;
		public string name;
		public float speed = 1, time;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		/// <summary>
		/// In this stub every clip lasts ClipLength, unlike Unity, where a state's length is that
		/// of its clip.
		/// </summary>
		public float length => ClipLength;
		public float normalizedTime { get => time / ClipLength; set => time = value * ClipLength; }
	}
	public class Animation : Behaviour, IAnimated, System.Collections.IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool isPlaying => states.Values.Any(s => s.enabled);
		public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.enabled;
		string Default => (object)clip != null ? clip.name : states.Keys.FirstOrDefault() ?? name;
		public bool Play() => Play(Default);
		public bool Play(string name)
		{
			var s = this[name];
			foreach (var o in states.Values) if (o != s && o.layer == s.layer) Stop(o);
			if (!s.enabled && s.speed < 0 && s.time <= 0) s.time = AnimationState.ClipLength;
			s.enabled = true;
			return true;
		}
		public AnimationState PlayQueued(string name, QueueMode q = QueueMode.CompleteOthers)
		{
			if (q == QueueMode.PlayNow || !isPlaying) Play(name); else queue.Add(name);
			return this[name];
		}
		readonly List<string> queue = new List<string>();
		public void Stop() { foreach (var s in states.Values) Stop(s); queue.Clear(); }
		public void Stop(string name) => Stop(this[name]);
		static void Stop(AnimationState s) { s.enabled = false; s.time = 0; }
		public void Tick(float dt)
		{
			if (!enabled) return;
			foreach (var s in states.Values.Where(s => s.enabled).ToList())
			{
				s.time += dt * s.speed;
				if (s.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop) { s.time = (s.time % s.length + s.length) % s.length; continue; }
				if (s.time < s.length && s.time > 0) continue;
				if (s.wrapMode == WrapMode.ClampForever) { s.time = Mathf.Clamp(s.time, 0, s.length); continue; }
				Stop(s);
				Host.ClipEnded(this, s.name);
				if (queue.Count > 0 && !isPlaying) { var n = queue[0]; queue.RemoveAt(0); Play(n); }
			}
		}
		internal override void CopyState()
		{
			states = states.ToDictionary(k => k.Key, k => new AnimationState { name = k.Key, speed = k.Value.speed, layer = k.Value.layer, wrapMode = k.Value.wrapMode });
		}
		public System.Collections.IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();
	}
	public enum QueueMode { CompleteOthers, PlayNow = 2 }

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) => state == name || (state != null && state.EndsWith("." + name));
	}
	// The controller keeps only its clips: the first is the default state, which the Animator plays
	// when enabled and goes back to when any other clip that does not loop has ended.
	public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = { }; }
	public class Animator : Behaviour, IAnimated
	{
		string state;
		float time;
		bool ended = true;
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1;
		public RuntimeAnimatorController runtimeAnimatorController;
		public void Play(string name, int layer = -1, float normalizedTime = 0)
		{
			state = name;
			time = (float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime) * AnimationState.ClipLength;
			ended = false;
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
			new AnimatorStateInfo { state = state };
		public void SetBool(string n, bool v) => parameters[n] = v;
		public void SetFloat(string n, float v) => parameters[n] = v;
		public void StopPlayback() { }
		AnimationClip[] Clips => runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : new AnimationClip[0];
		void OnEnable() { if (Clips.Length > 0) Play(Clips[0].name); }
		public void Tick(float dt)
		{
			if (!enabled || state == null) return;
			time += dt * speed;
			if (ended || time < AnimationState.ClipLength) return;
			var s = state;
			if (Clips.Any(c => c.name == s && c.wrapMode == WrapMode.Loop)) time -= AnimationState.ClipLength;
			else if (Clips.Length > 0 && Clips[0].name != s) Play(Clips[0].name);
			else ended = true;
			Host.ClipEnded(this, s);
		}
		internal override void CopyState() { parameters = new Dictionary<string, object>(parameters); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip c, float volume = 1) { }
	}

	public class ParticleSystem : Component
	{
		public float startSpeed = 5;
		public int particleCount { get; private set; }
		public bool isPlaying { get; private set; }
		public void Emit(int count) => particleCount += count;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual Vector3 Size => Vector3.one;
		internal virtual Vector3 Center => Vector3.zero;
		public Bounds bounds => new Bounds(transform.TransformPoint(Center), new Vector3(Math.Abs(Size.x * transform.lossyScale.x), Math.Abs(Size.y * transform.lossyScale.y), Math.Abs(Size.z * transform.lossyScale.z)));
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
		internal override Vector3 Size => size;
		internal override Vector3 Center => center;
	}
	public enum ForceMode { Impulse = 1, Acceleration = 5 }
	public class Rigidbody : Component
	{
		/// <summary>
		/// In this stub a force has no effect, unlike Unity, which applies it to the body.
		/// </summary>
		public void AddForce(Vector3 f, ForceMode m) { }
		public void AddForce(float x, float y, float z, ForceMode m) { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
		Vector3 HalfSize => new Vector3(orthographicSize * aspect, orthographicSize, 0);
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
			transform.position.x + (p.x / Screen.width * 2 - 1) * HalfSize.x,
			transform.position.y + (p.y / Screen.height * 2 - 1) * HalfSize.y, transform.position.z + p.z);
		public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
			((p.x - transform.position.x) / HalfSize.x + 1) / 2 * Screen.width,
			((p.y - transform.position.y) / HalfSize.y + 1) / 2 * Screen.height, p.z - transform.position.z);
		public Ray ScreenPointToRay(Vector3 p) { var w = ScreenToWorldPoint(p); w.z = transform.position.z; return new Ray(w, Vector3.forward); }
	}
}
