using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using FenteRio;

// Dungeon modes: the hidden dungeon replies, and the mode a battle's start reply enters.
public class dungeon_modes_tests : IDisposable
{
	servers.web_host m_host;

	public void Dispose()
	{
		test_scene.end(m_host);
	}

	[Fact]
	public void hidden_dungeon_list_and_start_replies_reach_their_callbacks_with_the_dungeons_hid()
	{
		// the requests go to the web stand-in on a free port; PlayerPrefs in a folder of the test's own
		test_scene.fresh("dungeon_modes_tests");
		m_host = servers.web_host.start(0);
		first_scene.build();
		service_info.singleton._server_addr = m_host.url;

		web _web = web.singleton;
		object[] _listed = null;
		object[] _started = null;
		_web.send_hd_list_req(p => _listed = p);
		_web.send_hd_start_req("hd-1", p => _started = p);

		packet_hd_list _list = new packet_hd_list();
		_list.read("{\"lst\":[{\"hid\":\"hd-1\",\"lv\":3,\"boss\":{\"hp\":900,\"hp_curr\":400}}],\"frnd_lst\":[{\"hid\":\"hd-2\",\"lv\":1}]}");
		_web.route(_list);
		Assert.True((bool)_listed[0]);
		st_hidden_dungeon2 _mine = Assert.Single((List<st_hidden_dungeon2>)_listed[1]);
		Assert.Equal("hd-1", _mine._hidden_dungeon_id);
		Assert.Equal(3u, _mine._level);
		Assert.Equal(900u, _mine._boss_hp);
		Assert.Equal(400u, _mine._boss_hp_curr);
		Assert.Null(_listed[2]);
		st_hidden_dungeon2 _friend = Assert.Single((List<st_hidden_dungeon2>)_listed[3]);
		Assert.Equal("hd-2", _friend._hidden_dungeon_id);
		Assert.Equal(e_HIDDEN_DUNGEON_CREATION_TYPE.FRIEND, _friend._e_hidden_dungeon_creation_type);

		packet_hd_start _start = new packet_hd_start();
		_start._request = new packet_hd_start.request { _hidden_dungeon_id = "hd-1" };
		_start.read("{}");
		_web.route(_start);
		Assert.Equal(new object[] { true, "hd-1" }, _started);

		// an entry with no reply: once the launch's patch check has loaded the strings, the
		// processing box's expiry opens a box that tells so, the one box request_message_box keeps
		// (read before a frame, in which the stand-in's session-expired replies to the requests
		// above may open a box that closes it)
		DateTime _limit = DateTime.Now.AddSeconds(10);
		do
		{
			EngineLoop.Frame();
		}
		while (null != GameObject.Find("panel_check_patch(Clone)") && DateTime.Now < _limit);
		mgr_quest.singleton.panel_msg_time_expire_callback__hidden_qt_dungeon_enter();
		List<ui_panel_msg> _boxes = new List<ui_panel_msg>(mgr_gui.singleton.m_dic_msg.Values);
		Assert.Equal("Notice|MSG_DOESNT_GET_REPLY_REQUEST_HIDDEN_QT_DUNGEON_ENTER", string.Join(";", _boxes.ConvertAll(b => b._lbl_notice.text + "|" + b.m_ui_msg.text)));
	}

	// A start reply as www_request hands it on: written (the response carries the opponent), then read.
	static void route_start(packet p_packet, string p_reply)
	{
		p_packet.write();
		p_packet.read(p_reply);
		web.singleton.route(p_packet);
	}

	static user_info opponent(string p_aid)
	{
		user_info _opponent = new user_info();
		_opponent._st_player = new st_player();
		_opponent._aid = p_aid;
		return _opponent;
	}

	// an avatar row of the pvp replies: the avatar the data files hold, no socket, no weapon
	const string _avatar_row = "[100001,0,0,{},[]]";

	[Fact]
	public void start_replies_keep_the_opponent_the_end_names_and_the_last_standing_invasion_party_is_told_apart()
	{
		test_scene.fresh("dungeon_modes_tests");
		first_scene.build();
		table_avatar.singleton.load_data("game_data/info_avatar");
		// the player a login reply gives
		web.singleton._user_info._st_player = new st_player();
		mgr_quest _quest = mgr_quest.singleton;

		// pvp2: a refused start keeps nothing; an accepted one keeps the reply and its opponent,
		// whose party, with its avatar, is the enemy team, so request_pvp2_qt_end sends
		// /on_pvp2_end naming them.
		packet_pvp2_start _refused = new packet_pvp2_start();
		_refused._request = new packet_pvp2_start.request { _opponent_user_info = opponent("opp-0") };
		route_start(_refused, "{\"err\":\"NoCount\"}");
		Assert.Null(_quest._opponent_user_info);
		Assert.Null(_quest._pvp2_start_resp);

		user_info _opp = opponent("opp-1");
		packet_pvp2_start _pvp2 = new packet_pvp2_start();
		_pvp2._request = new packet_pvp2_start.request { _opponent_user_info = _opp };
		route_start(_pvp2, "{\"win_v\":\"w-1\",\"cnt\":4,\"leader\":0,\"UserInfo\":[[" + _avatar_row + "],{}]}");
		Assert.Same(_opp, _quest._opponent_user_info);
		Assert.Equal("w-1", _quest._pvp2_start_resp._win_value);
		Assert.Same(_opp, _quest.get_qt_team_data(0)._user_info);
		Assert.Same(_opp.get_st_avatar("1"), Assert.Single(_quest.get_qt_team_data(0)._lst_team)._avatar);

		// tpvp: the opponent is kept and each of their parties is an enemy team with its avatar,
		// in place of the pvp2 team.
		user_info _tpvp_opp = opponent("opp-2");
		packet_tpvp_start _tpvp = new packet_tpvp_start();
		_tpvp._request = new packet_tpvp_start.request { _opponent_user_info = _tpvp_opp };
		route_start(_tpvp, "{\"win_v\":\"w-2\",\"UserInfo\":[[[0,[" + _avatar_row + "]],[0,[" + _avatar_row + "]]],{}]}");
		Assert.Same(_tpvp_opp, _quest._opponent_user_info);
		Assert.Same(_tpvp_opp, _quest.get_qt_team_data(1)._user_info);
		Assert.Equal(100001, Assert.Single(_quest.get_qt_team_data(1)._lst_team)._char._id_avatar);
		Assert.Equal("201", _quest.get_qt_team_data(1)._lst_team[0]._dbid);
		Assert.Null(_quest.get_qt_team_data(2));

		// invasion: the battle start reply fights the first party still standing, as the enemy
		// team; it is the last (so the end sends "succeed") only while no other party stands, an
		// avatar without a status yet standing.
		web.singleton._user_info._st_invasion = new st_invasion();
		battle_start("{\"a1\":{\"hp\":0}}");
		Assert.False(_quest._b_personal_siege_last_team);
		Assert.NotNull(_quest._team_enemy_personal_siege);
		battle_start("{\"a1\":{\"hp\":0},\"a2\":{\"hp\":0}}");
		Assert.True(_quest._b_personal_siege_last_team);
	}

	// The raided mine (two parties, 100001 the avatar the data files hold) with its avatars' hp,
	// then the battle start reply.
	static void battle_start(string p_asm)
	{
		st_invasion.st_match_mine _match = new st_invasion.st_match_mine();
		_match.read((Dictionary<string, object>)MiniJSON.Json.Deserialize_custom("{\"partys\":{"
			+ "\"1\":{\"avas\":[{\"_id\":\"a1\",\"index\":100001},{\"_id\":\"a2\",\"index\":100001}]},"
			+ "\"2\":{\"avas\":[{\"_id\":\"b1\",\"index\":100001}]}},\"asm\":" + p_asm + "}"));
		web.singleton._user_info._st_invasion._st_match_mine = _match;
		packet_invasion_battle_start _start = new packet_invasion_battle_start();
		_start.write();
		_start.read("{\"time_out\":0}");
		web.singleton.route(_start);
	}
}
