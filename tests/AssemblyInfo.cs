using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

// The engine stand-in keeps one scene for the whole process: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// No test reaches what listens on this machine: the first scene's web stand-ins are on a port held
// bound and never listening (a request there is refused); a test that needs them starts its own
// (servers.web_host.start(0)) and points the scene at it.
static class closed_web_port
{
	static readonly Socket s_bound = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void point_the_first_scene_at_it()
	{
		s_bound.Bind(new IPEndPoint(IPAddress.Loopback, 0));
		first_scene.web_port = ((IPEndPoint)s_bound.LocalEndPoint).Port;
	}
}

// Each test keeps PlayerPrefs in a folder of its own and starts the engine's scene afresh; its end
// stops its web stand-in, if any, and deletes the folder.
static class test_scene
{
	internal static void fresh(string p_name)
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), p_name + "_" + Guid.NewGuid().ToString("N")));
		UnityEngine.EngineLoop.Reset();
	}

	internal static void end(servers.web_host p_host)
	{
		if (null != p_host)
			p_host.stop();
		UnityEngine.EngineLoop.Reset();
		Directory.Delete(UnityEngine.Application.persistentDataPath, true);
	}
}
