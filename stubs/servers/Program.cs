// Starts the game servers' stand-ins (stubs/servers; not the game's servers) on 127.0.0.1 and runs
// until stopped. Ports come from the command line (web=8087 es=10102 gs=10103) or the environment
// (WEB_PORT, ES_PORT, GS_PORT); the defaults are the ones the player's first scene points at.
using System;
using System.Threading;

public static class Program
{
	public static int port(string[] args, string name, int fallback)
	{
		foreach (string arg in args)
			if (arg.StartsWith(name + "="))
				return int.Parse(arg.Substring(name.Length + 1));
		string env = Environment.GetEnvironmentVariable(name.ToUpperInvariant() + "_PORT");
		return string.IsNullOrEmpty(env) ? fallback : int.Parse(env);
	}

	public static int Main(string[] args)
	{
		int web_port = port(args, "web", 8087);
		int es_port = port(args, "es", 10102);
		int gs_port = port(args, "gs", 10103);
		servers.web_host.start(web_port);
		new lidgren_es(es_port, new lidgren_gs(gs_port).end_point);
		Console.WriteLine("servers: web " + web_port + ", es " + es_port + ", gs " + gs_port + " on 127.0.0.1; stop with Ctrl+C");
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}
