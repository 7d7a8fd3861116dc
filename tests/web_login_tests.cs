using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using Xunit;
using UnityEngine;
using FenteRio;

// The web client's login chain, service info and notices, against the web stand-ins of
// stubs/servers started in the test on a free port.
public class web_login_tests : IDisposable
{
	static readonly HttpClient s_http = new HttpClient();
	servers.web_host m_host;

	public void Dispose()
	{
		test_scene.end(m_host);
	}

	// The first scene, its service-info and notice URLs on the stand-ins (the inspector's values).
	void scene()
	{
		test_scene.fresh("web_login_tests");
		m_host = servers.web_host.start(0);
		first_scene.build();
		mgr_network.singleton._b_single = false;	// the web scene's login is not single play
		service_info.singleton.m_serviceinfo_dev_url = m_host.url + "/service_info";
		mgr_wrap_native.singleton._url_notice_info = m_host.url + "/notice_info.xml";
		mgr_wrap_native.singleton._url_format = m_host.url + "/notice?Seq={0}";
	}

	// Frames until the condition holds (the stand-ins answer on other threads).
	static void frames_until(Func<bool> done)
	{
		DateTime give_up = DateTime.Now.AddSeconds(10);
		while (!done())
		{
			Assert.True(DateTime.Now < give_up, "timed out");
			EngineLoop.Frame();
			Thread.Sleep(2);
		}
	}

	// A request of another client straight to the web API stand-in; its reply text.
	string post(string pid, string json)
	{
		HttpResponseMessage reply = s_http.PostAsync(m_host.url + pid, new StringContent(json, Encoding.UTF8)).Result;
		return reply.Content.ReadAsStringAsync().Result;
	}

	[Fact]
	public void the_patch_check_loads_the_service_info_the_status_picks_the_start_server_and_the_notices_open()
	{
		scene();
		EngineLoop.Frame();
		Assert.Empty(table_resource.singleton._dic_info);

		// web.Start opened the patch check, which loads the service info and hands off to the
		// table loading once the status has arrived
		frames_until(() => 0 < table_resource.singleton._dic_info.Count);
		service_info info = service_info.singleton;
		Assert.Equal(1, (int)info._status);
		Assert.Equal(m_host.url, (string)info._server_addr);
		Assert.Equal(new uint[] { 1, 2, 3 }, info._st_gsg_info_list.Select(g => (uint)g._code));
		Assert.Equal("The game servers are stand-ins.", (string)info.get_notice_list("NORM")[0]._msg);
		Assert.Equal(m_host.url + "/terms/service", (string)info._terms_url_list[0]);

		// a returning player: the title's server status names its latest server, and the start
		// button takes it over the recommended one
		post("/on_login", "{\"_account_id\":\"" + util.get_device_id() + "\",\"_nickname\":\"returning\"}");
		GameObject title = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_enter_game", e_ui_anchor._e_bottom);
		title.GetComponent<ui_panel_enter_game>().start_panel();
		title.GetComponent<ui_panel_enter_game>().on_connect_sns();
		frames_until(() => null != mgr_gui.singleton._sel_gsg_info);
		Assert.Equal(1u, (uint)info.get_latest_st_gsg_info()._code);
		Assert.Equal(2u, (uint)info.get_recommend_st_gsg_info()._code);
		Assert.Equal(1u, info.get_current_server_code());
		Assert.NotNull(mgr_gui.singleton.get_ui_pl(ui_panel_notice.type_name()));
		Assert.Equal(2, mgr_gui.singleton._lst_hud_bg.Count(bg => null != bg));	// the title's backdrops stay

		// the title's server button lists the servers; the one picked is the current server, on the title
		title.GetComponent<ui_panel_enter_game>().on_select_server();
		mgr_gui.singleton._pl_sel_server._ui_server_lst._lst_item[1].on_select_server();
		Assert.Equal(2u, info.get_current_server_code());
		Assert.Equal("2. server 2", title.GetComponent<ui_panel_enter_game>()._lbl_preserver.text);
	}

	[Fact]
	public void a_new_account_logs_in_after_its_nickname_and_a_failing_request_fails_the_login()
	{
		scene();
		frames_until(() => m_host.url == service_info.singleton._server_addr);

		// the title shows the terms of use when the login's token is invalid; agreeing opens the
		// web connect panel, which logs in through mgr_network.connect_web: a new account is asked
		// for its nickname
		ui_panel_enter_game title = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_enter_game", e_ui_anchor._e_bottom).GetComponent<ui_panel_enter_game>();
		title.start_panel();
		title.on_kakao_message("evt_token_invalid");
		mgr_gui.singleton.m_ui_2d_anchor[(int)e_ui_anchor._e_center].GetComponentInChildren<ui_panel_termsofuse>().on_agree();
		frames_until(() => null != mgr_gui.singleton._pl_nickname);
		Assert.Equal(e_login_result.e_nickname_require, web.singleton.get_login_result());

		mgr_gui.singleton._pl_nickname.m_inp_nicname.text = "newcomer";
		mgr_gui.singleton._pl_nickname.send_nicname();
		frames_until(() => e_login_result.e_not_process != web.singleton.get_login_result());
		Assert.Equal(e_login_result.e_succeed, web.singleton.get_login_result());

		// the chain ran in order with the token of the login (none before it), and the connect
		// panel took the player
		List<servers.web_api_server.seen_request> seen = m_host.web_api.seen();
		Assert.Null(seen[0].token);
		Assert.Equal(new[] { "/on_login", "/on_login", "/on_buddy_select", "/on_buddy_select_recommended", "/on_shop_info_select" }, seen.Take(5).Select(r => r.pid));
		Assert.Equal(new[] { "/on_event_info_select", "/on_mission_select" }, seen.Skip(5).Take(2).Select(r => r.pid).OrderBy(p => p));
		Assert.Equal(web.singleton.get_token(), seen[4].token);
		Assert.Equal("p1", mgr_msg_process.singleton._self_user._aid);

		// a login whose chain meets a request the server cannot handle fails
		m_host.web_api.refuse("/on_shop_info_select");
		mgr_network.singleton.connect_web(string.Empty, null);
		frames_until(() => e_login_result.e_not_process != web.singleton.get_login_result());
		Assert.Equal(e_login_result.e_fail, web.singleton.get_login_result());
	}

	// A login reply as www_request hands it on, routed.
	static packet_login login_reply(string p_player_info)
	{
		string text = "0{\"token\":\"t\",\"server_unxs\":100,\"table_game_coin_basis\":[{\"type\":\"SP\",\"charge_count\":1,\"max_charge_count\":1,\"charge_min\":1}],\"player_info\":" + p_player_info + "}";
		packet_login login = new packet_login();
		Assert.True(login.is_readable(ref text));
		login.read(text);
		web.singleton.route(login);
		return login;
	}

	[Fact]
	public void a_login_reply_keeps_its_new_account_flag_avatars_their_weapons_and_books_and_a_later_one_without_the_player_its_coins()
	{
		scene();
		service_info.singleton._server_addr = m_host.url;
		// a second hero of the first one's set group, of a higher grade
		table_avatar.singleton._dic_info[100001] = new info_avatar { info_id = 100001, info_grade = 1, info_set_group_id = 1 };
		table_avatar.singleton._dic_info[100002] = new info_avatar { info_id = 100002, info_grade = 2, info_set_group_id = 1 };
		packet_login login = login_reply("{\"b_new_create\":true,\"player\":{\"_id\":\"p9\",\"name\":\"nine\",\"game_coins\":[{\"type\":\"SP\",\"count\":\"1\"}]},"
			+ "\"avatars\":[{\"_id\":\"a1\",\"index\":100001,\"equips\":{\"w\":{\"_id\":\"w1\"}}},{\"_id\":\"a2\",\"index\":100001}],\"ava_book\":[100001,100002]}");
		user_info user = web.singleton._user_info;
		Assert.True(login._response._b_new_create);
		Assert.Equal(new[] { "a1", "a2" }, user._st_avatar_list.Select(a => (string)a._id));
		// each book entry keeps its own hero; the group's entry is the higher grade's
		Assert.Equal(new uint[] { 100001, 100002 }, user._st_avatar_book_list.Select(b => (uint)b._index));
		Assert.Equal(100002u, (uint)user._st_avatar_group_book_dic[1]._index);
		// with no inventory items, the weapon a hero holds is still found
		Assert.Same(user._st_avatar_list[0]._st_equips._weapon_st_item, user.get_st_item("w1"));

		// a later login reply without the player keeps the player held, and its coins
		login_reply("{}");
		Assert.Equal("p9", user._aid);
		Assert.NotNull(user._game_coin_mng.get_game_coin("SP"));
	}
}
