using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;
using UnityEngine;
using FenteRio;

// The web API test screen (src/FenteRio/web_test_scene.cs) as the player builds it, driven by typed
// lines, against the web stand-ins of stubs/servers started in the test on a free port.
public class web_test_tests : IDisposable
{
	servers.web_host m_host;

	public void Dispose()
	{
		// the scene's mark lives as long as the process, as in Unity: the next test starts without it
		typeof(web_test_scene).GetField("_b_web_test", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		test_scene.end(m_host);
	}

	[Fact]
	public void typed_login_nickname_and_a_grid_entry_send_the_entry_with_the_token_of_the_login()
	{
		test_scene.fresh("web_test_tests");
		m_host = servers.web_host.start(0);
		web_test_scene_objects.build();
		web_test_scene_objects.point_at(m_host.url);
		GUI.type("Login");
		GUI.type("#0=tester");
		GUI.type("Click");
		GUI.type("invasion_info_select");

		// tables, Login, nickname required, the nickname, the grid, the entry's request
		DateTime give_up = DateTime.Now.AddSeconds(10);
		while (!m_host.web_api.seen().Any(r => "/on_invasion_info_select" == r.pid))
		{
			Assert.True(DateTime.Now < give_up, "timed out");
			EngineLoop.Frame();
			Thread.Sleep(2);
		}

		Assert.Equal(0, GUI.pending);
		Assert.Equal(e_login_result.e_succeed, web.singleton.get_login_result());
		Assert.Equal("tester", web.singleton._user_info._name);
		Assert.Equal(web.singleton.get_token(), m_host.web_api.seen().Last(r => "/on_invasion_info_select" == r.pid).token);
		Assert.Empty(EngineLoop.errors);
	}
}
