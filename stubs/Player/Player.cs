// Stand-in for the Unity player (the host's part): builds the game's scenes (Scenes.cs) and plays
// them on simulated time, driven by commands: click, press/move/release, key, wait, show, quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
	static Dictionary<FieldInfo, object> statics;

	/// A new run of the program: the game's static fields go back to their first values.
	static void ResetStatics()
	{
		var fields = new[] { typeof(InGameManager), typeof(ZenvirixCMS) }.SelectMany(t => t.Assembly.GetTypes())
			.Where(t => !t.ContainsGenericParameters && !t.Name.Contains("<"))
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral);
		if (statics == null)
		{
			statics = new Dictionary<FieldInfo, object>();
			foreach (var f in fields) statics[f] = Copy(f.GetValue(null));
			return;
		}
		foreach (var (f, v) in statics)
		{
			// A readonly field cannot be set again, so its list or dictionary is emptied and
			// refilled in place with the first boot's entries; a readonly array is fixed in size
			// and keeps its current contents, where a new process would start it afresh.
			if (!f.IsInitOnly) f.SetValue(null, Copy(v));
			else if (f.GetValue(null) is IList l && v is IList o && !l.IsFixedSize) { l.Clear(); foreach (var x in o) l.Add(x); }
			else if (f.GetValue(null) is IDictionary d && v is IDictionary od) { d.Clear(); foreach (DictionaryEntry x in od) d[x.Key] = x.Value; }
		}
	}
	static object Copy(object v) => v is Array a ? a.Clone() : v is ICollection && v.GetType().IsGenericType ? Activator.CreateInstance(v.GetType(), v) : v;

	public static void Boot(string prefs, string web = null, int seed = 0)
	{
		Host.Reset();
		ResetStatics();
		Host.PrefsPath = prefs;
		Host.WebBase = web;
		// Unity seeds UnityEngine.Random differently at each start, but here it gets the --seed
		// value, 0 when none is given, so two runs with the same seed draw the same numbers.
		UnityEngine.Random.seed = seed;
		Scenes.Register();
		Host.Start(0);
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
	static Vector3 Screen(float x, float y) => Camera.main != null ? Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)) : new Vector3(x, y, 0);

	/// Runs one command line; returns what it prints.
	public static string Run(string line)
	{
		var a = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return "";
		string arg = a.Length > 1 ? a[1].Trim() : "";
		string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (a[0])
		{
			case "click": Click(GameObject.Find(arg)); break;
			case "press": Host.Pointer = Screen(F(xy[0]), F(xy[1])); Host.PointerDown = Host.PointerHeld = true; Host.Step(); Host.PointerDown = false; break;
			case "move": Host.Pointer = Screen(F(xy[0]), F(xy[1])); Host.Step(); break;
			case "release": Host.Pointer = Screen(F(xy[0]), F(xy[1])); Host.PointerHeld = false; Host.PointerUp = true; Host.Step(); Host.PointerUp = false; break;
			case "key":
				var k = Enum.Parse<KeyCode>(arg, true);
				Host.KeysDown.Add(k); Host.Step(); Host.KeysDown.Clear();
				Host.KeysUp.Add(k); Host.Step(); Host.KeysUp.Clear();
				break;
			case "wait": Host.Wait(F(arg)); break;
			case "show": return Show(arg);
			case "quit": Host.Quit = true; break;
			default: return "unknown command: " + a[0] + "\n";
		}
		return "";
	}

	public static void Click(GameObject target)
	{
		Host.ClickTarget = target;
		Host.Pointer = Screen(target.transform.position.x, target.transform.position.y);
		Host.PointerDown = Host.PointerHeld = true;
		Host.Step();
		Host.PointerDown = Host.PointerHeld = false;
		Host.PointerUp = true;
		Host.Step();
		Host.PointerUp = false;
		Host.ClickTarget = null;
	}

	static string Path(Transform t) => (object)t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

	/// What a screen would show: the scene, then each active object with a text or a sprite.
	public static string Show(string filter = "")
	{
		var lines = new List<string>();
		foreach (var g in Host.Live().Where(g => g.activeInHierarchy))
		{
			if (g.GetComponents<Renderer>().Any(r => !r.enabled)) continue;
			var p = g.transform.position;
			string where = Path(g.transform) + string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", p.x, p.y);
			foreach (var t in g.GetComponents<TextMesh>().Where(t => !string.IsNullOrEmpty(t.text))) lines.Add(where + " \"" + t.text.Replace("\n", "\\n") + "\"");
			foreach (var t in g.GetComponents<GUIText>().Where(t => !string.IsNullOrEmpty(t.text))) lines.Add(where + " \"" + t.text + "\"");
			foreach (var s in g.GetComponents<SpriteRenderer>().Where(s => !ReferenceEquals(s.sprite, null))) lines.Add(where + " [" + s.sprite.name + "]");
		}
		var scene = "scene " + Application.loadedLevelName;
		return string.Join("\n", new[] { scene }.Concat(lines.Where(l => l.Contains(filter)))) + "\n";
	}
}

static class Program
{
	static int Main(string[] args)
	{
		string prefs = "player.prefs", web = null, script = null;
		int seed = 0;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--web") web = args[++i];
			else if (args[i] == "--seed") seed = int.Parse(args[++i]);
			else script = args[i];
		}
		Player.Boot(prefs, web, seed);
		var input = script == null ? Console.In : new StreamReader(script);
		string line;
		while (!Host.Quit && (line = input.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.Write(Player.Run(line));
		}
		PlayerPrefs.Save();
		return 0;
	}
}
