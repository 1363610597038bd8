// Stands in for the game's web server, the ad network and the connectivity checks: runs WebStandIn
// on 127.0.0.1 until killed. Options: --port N (default 8080), --state FILE (state kept in that JSON file).
using System;
using System.Threading;

static class Program
{
	static void Main(string[] args)
	{
		int port = 8080;
		string stateFile = null;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") port = int.Parse(args[++i]);
			else if (args[i] == "--state") stateFile = args[++i];
		}
		using (var web = new WebStandIn(port, stateFile))
		{
			web.Start();
			Console.WriteLine("listening on " + web.Address);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
