using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Starts the Player on a fresh prefs file and runs its commands, as a user would.
public static class Game
{
	/// The web stand-in, new for each online start, on one port for the run: .NET reads the
	/// http_proxy that its WebClient goes through once.
	public static WebStandIn Web;
	static readonly int port = FreePort();
	static Game() { }
	static int FreePort()
	{
		var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		l.Start();
		int p = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + p);
		return p;
	}

	public static string Start(bool online = false, string prefs = null)
	{
		Web?.Dispose();
		Web = null;
		if (online)
		{
			Web = new WebStandIn(port);
			Web.Start();
		}
		prefs ??= Path.GetTempFileName();
		if (new FileInfo(prefs).Length == 0) File.Delete(prefs);
		Player.Boot(prefs, Web?.Address);
		return prefs;
	}

	/// Runs the commands, one a line; returns what `show` printed.
	public static string Run(params string[] commands) => string.Concat(commands.Select(Player.Run));

	/// Does `act` (starts, commands, calls); returns what the program printed meanwhile.
	public static string Printed(Action act)
	{
		var was = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try { act(); }
		finally { Console.SetOut(was); }
		return printed.ToString();
	}

	public static GameObject Find(string name) => GameObject.Find(name);
	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	public static string Text(string name) => Get<TextMesh>(name).text;
}
