// Stand-in for Unity's static services (UnityEngine): Time, Input, Physics, Application, PlayerPrefs
// (one JSON file), Resources (text files beside the build, the host's prefabs, blank assets), Debug,
// WWW (real HTTP, pointed at the web stand-in by Host.WebBase), Screen, SystemInfo and the Android
// Java bridge (no Java side).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Always 0.02 seconds times timeScale, unlike Unity's measured frame time.
		/// </summary>
		public static float deltaTime => Host.FrameTime * timeScale;
		public static float time => (float)Host.time;
	}

	public enum KeyCode { None, Escape = 27 }
	public static class Input
	{
		public static Vector3 mousePosition => Host.Pointer;
		/// <summary>
		/// Only button 0 is ever reported, so buttons 1 and 2 always read false.
		/// </summary>
		public static bool GetMouseButtonDown(int b) => b == 0 && Host.PointerDown;
		public static bool GetMouseButtonUp(int b) => b == 0 && Host.PointerUp;
		public static bool GetMouseButton(int b) => b == 0 && Host.PointerHeld;
		public static bool GetKeyUp(KeyCode k) => Host.KeysUp.Contains(k);
		/// <summary>
		/// Always zero, whereas Unity reports the device's measured acceleration.
		/// </summary>
		public static Vector3 acceleration => Vector3.zero;
		public static bool multiTouchEnabled { get; set; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider?.transform;
	}
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		/// <summary>
		/// No ray is traced: it uses ClickTarget, or else the collider whose bounds hold the ray
		/// origin in x and y, lowest centre z first. Direction and distance are ignored.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hit = default;
			var t = Host.ClickTarget;
			if (!ReferenceEquals(t, null) && !t.destroyed)
			{
				if (!t.activeInHierarchy || !(t.placeholder || (layerMask & (1 << t.layer)) != 0)) return false;
				var c = t.components.OfType<Collider>().FirstOrDefault();
				if (!t.placeholder && (c == null || !c.enabled)) return false;
				hit = new RaycastHit { collider = c ?? t.GetComponent<Collider>() };
				return true;
			}
			var best = Host.Live().Where(g => g.activeInHierarchy && !g.placeholder && (layerMask & (1 << g.layer)) != 0)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.placeholder && c.bounds.Contains(ray.origin))
				.OrderBy(c => c.bounds.center.z).FirstOrDefault();
			if (best == null) return false;
			hit = new RaycastHit { collider = best };
			return true;
		}
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName => Host.sceneIndex < 0 ? "" : Host.SceneName(Host.sceneIndex);
		public static int loadedLevel => Host.sceneIndex;
		public static void LoadLevel(string name) => Host.LoadScene(name);
		public static void LoadLevel(int index) => Host.LoadScene(index);
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
		public static void Quit()
		{
			Host.SendAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
			Host.Quit = true;
			Console.WriteLine("Application.Quit");
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> data;
		static Dictionary<string, JsonElement> Data
		{
			get
			{
				if (data == null)
					data = File.Exists(Host.PrefsPath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(Host.PrefsPath)) : new Dictionary<string, JsonElement>();
				return data;
			}
		}
		internal static void Unload() => data = null;
		static void Set(string k, object v) => Data[k] = JsonSerializer.SerializeToElement(v);
		public static void SetInt(string k, int v) => Set(k, v);
		public static void SetFloat(string k, float v) => Set(k, v);
		public static void SetString(string k, string v) => Set(k, v);
		public static int GetInt(string k, int d = 0) => Data.TryGetValue(k, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : d;
		public static float GetFloat(string k, float d = 0) => Data.TryGetValue(k, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : d;
		public static string GetString(string k, string d = "") => Data.TryGetValue(k, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : d;
		public static bool HasKey(string k) => Data.ContainsKey(k);
		public static void DeleteKey(string k) => Data.Remove(k);
		public static void DeleteAll() => Data.Clear();
		public static void Save() => File.WriteAllText(Host.PrefsPath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
	}

	public static class Resources
	{
		public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type t)
		{
			if (t == typeof(Object) || t == typeof(TextAsset))
			{
				var file = new[] { ".txt", ".xml", ".json", ".bytes", "" }.Select(e => Path.Combine(Folder, path + e)).FirstOrDefault(File.Exists);
				if (file != null) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
				if (t == typeof(TextAsset)) return null;
			}
			if (t == typeof(Object) || t == typeof(GameObject)) return Host.FindPrefab(path) ?? Host.FindPrefab(Path.GetFileName(path));
			// Unknown types get a blank placeholder asset, whereas Unity's Resources.Load returns
			// null when nothing is found.
			return Host.Blank(t, path);
		}
	}

	public static class Debug
	{
		public static void Log(object o) => Console.WriteLine(o);
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
	}
	public static class SystemInfo
	{
		public static int systemMemorySize = 2048;
		public static string operatingSystem = "Android OS 9 / API-28";
	}
	public static class QualitySettings { public static int masterTextureLimit; }

	/// Real HTTP, done when made (a frame of the simulation waits for it), so runs are repeatable.
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public readonly string url;
		public string text { get; private set; } = "";
		public string error { get; private set; }
		public bool isDone => true;
		public WWW(string url)
		{
			this.url = url;
			if (Host.WebBase == null) { error = "Could not resolve host"; return; }
			try
			{
				var u = new Uri(url);
				var target = Host.WebBase.TrimEnd('/') + u.PathAndQuery;
				var resp = client.GetAsync(target).Result;
				text = resp.Content.ReadAsStringAsync().Result;
				if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
			}
			catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
		}
		public Texture2D texture => new Texture2D { name = url };
		public void Dispose() { }
		public static string EscapeURL(string s) => Uri.EscapeDataString(s);
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string method, params object[] args) => Console.WriteLine("Android " + method);
		public T GetStatic<T>(string field) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(field) : default;
		public T CallStatic<T>(string method, params object[] args) { Console.WriteLine("Android " + method); return default; }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Empty, so none of Unity's SceneManager members, such as LoadScene, exist here.
	/// </summary>
	public static class SceneManager { }
}
namespace UnityEngine.UI
{
	/// <summary>
	/// Has no text property, unlike Unity's UI Text, which is a Graphic.
	/// </summary>
	public class Text : Component { }
}
