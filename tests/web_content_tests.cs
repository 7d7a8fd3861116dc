using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using Xunit;
using UnityEngine;
using FenteRio;

// Replies of the game-content requests, each through web.route as web.process hands it on: the
// packet is written (as the POST does), its reply goes through is_readable and read, then route.
public class web_content_tests : IDisposable
{
	servers.web_host m_host;

	public void Dispose()
	{
		test_scene.end(m_host);
	}

	// The first scene with the avatar, item, resource and common tables, a user as a login leaves
	// it (100 cash, 200 coin, 20 of 100 stamina), its control as the table loading makes it and
	// the inventory init_game makes. The requests a test sends go to the web stand-in started on a
	// free port, never to the addresses written in the code; the replies routed are the test's own.
	web logged_in()
	{
		test_scene.fresh("web_content_tests");
		m_host = servers.web_host.start(0);
		first_scene.build();
		table_common.singleton.load_data("game_data/info_common");
		table_avatar.singleton.load_data("game_data/info_avatar");
		table_item.singleton.load_item("game_data/info_item");
		table_resource.singleton.load_data("game_data/info_resource");
		service_info.singleton._server_addr = m_host.url;

		web _web = web.singleton;
		packet_login.response _login = new packet_login.response();
		_login._st_player = new st_player();
		_login._st_player.read(json("{\"_id\":\"u1\",\"cash\":100,\"coin\":200,\"game_coins\":[{\"type\":\"STAMINA\",\"count\":\"20\"}]}"));
		st_game_coin_basis _basis = new st_game_coin_basis();
		_basis.read(json("{\"type\":\"STAMINA\",\"charge_count\":1,\"max_charge_count\":100,\"charge_min\":5}"));
		_login._st_game_coin_basis_list = new List<st_game_coin_basis> { _basis };
		_web._db_basis_info.load(_login);
		_web._user_info.load(_login, _web.m_event_scheduler);
		mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_load_table", e_ui_anchor._e_center).GetComponent<ui_panel_load_table>().set_base_data();
		mgr_obj.singleton.get_self_control().create_inven();
		return _web;
	}

	static Dictionary<string, object> json(string _text)
	{
		return (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
	}

	static T reply<T>(T _packet, string _text) where T : packet
	{
		_packet.write();
		if (_packet.is_readable(ref _text))
			_packet.read(_text);
		web.singleton.route(_packet);
		return _packet;
	}

	static string zipped(string _json)
	{
		MemoryStream _out = new MemoryStream();
		using (ZLibStream _z = new ZLibStream(_out, CompressionLevel.Optimal))
		{
			byte[] _bytes = Encoding.UTF8.GetBytes(_json);
			_z.Write(_bytes, 0, _bytes.Length);
		}
		return Convert.ToBase64String(_out.ToArray());
	}

	[Fact]
	public void an_avatar_an_item_and_coin_of_one_reply_land_and_the_item_is_equipped_into_an_empty_socket()
	{
		web _web = logged_in();
		// a socket item beside the data files' bow
		table_item.singleton._dic_item.Add(300002, new info_item { info_id = 300002, info_equipment = ZENVOVIA.e_item_equip.SOCKET });
		packet_attend _attend = new packet_attend();
		_attend._request = new packet_attend.request { _year = 2024, _month = 5, _day = 1 };
		reply(_attend, "{\"d\":1,\"n\":1,\"upi\":{\"inc\":true,\"coin\":50},\"ccl\":[" +
			"{\"type\":\"AVATAR\",\"id\":\"a1\",\"code\":100001,\"sock_max\":1},{\"type\":\"ITEM\",\"id\":\"i1\",\"code\":300002},{\"type\":\"COIN\",\"code\":50}]}");

		user_info _user = _web._user_info;
		Assert.Equal(e_content_type.e_coin, _attend._response._st_content_create_list[2]._e_content_type);
		Assert.Equal(100001u, (uint)_user.get_st_avatar("a1")._index);
		Assert.NotNull(_user.get_st_avatar_book(100001));
		Assert.Equal(300002u, (uint)_user.get_st_item("i1")._index);
		// the coin comes once, through the player update
		Assert.Equal(250ul, _user._coin);

		// the avatar has its container and the item its inventory entry, so the equip is sent
		object[] _equipped = null;
		_web.send_item_equip_req("a1", "i1", 0, p => _equipped = p);
		Assert.True(SpinWait.SpinUntil(() => m_host.web_api.seen().Exists(r => "/on_item_equip" == r.pid), 10000));
		reply(new packet_item_equip { _request = new packet_item_equip.request { _avatar_id = "a1", _item_id = "i1", _sock_idx = 0 } }, "{}");
		Assert.Equal(new object[] { true }, _equipped);
		Assert.Equal("i1", _user.get_st_avatar("a1")._st_equips._sock_item_id_lst[0]);
		Assert.True(mgr_inven.singleton.find_item(_user._aid, "i1").is_equipped());
	}

	[Fact]
	public void gacha_avatar_drops_land_with_their_book_entries_and_the_cash_balance_applies()
	{
		web _web = logged_in();
		packet_gacha_play _gacha = new packet_gacha_play();
		_gacha._request = new packet_gacha_play.request { _aid = "u1", _gacha_id = 1, _e_cost_type = ZENVOVIA.e_cost_type.CASH, _cost = 30, _balance = 100 };
		// a second hero of the data files' hero's set group, of a higher grade
		table_avatar.singleton._dic_info.Add(100002, new info_avatar { info_id = 100002, info_grade = 2, info_set_group_id = 1 });
		reply(_gacha, "{\"cost_type\":\"CASH\",\"balance\":70,\"drop_type\":\"AVATAR\",\"drop_list\":[{\"id\":\"g1\",\"code\":100001},{\"id\":\"g2\",\"code\":100002}]}");

		Assert.Equal(100001u, (uint)_web._user_info.get_st_avatar("g1")._index);
		Assert.Equal(70ul, _web._user_info._cash);
		// each hero keeps its own book entry; the group's entry is the higher grade's
		Assert.NotNull(_web._user_info.get_st_avatar_book(100001));
		Assert.Equal(100002u, (uint)_web._user_info._st_avatar_group_book_dic[1]._index);
	}

	[Fact]
	public void a_match_list_gives_each_opponent_its_avatars_with_their_default_weapons()
	{
		logged_in();
		st_matched_user_list _list = new st_matched_user_list();
		_list.read(json("{\"oppz\":[{\"id\":\"o1\",\"r\":3}],\"players\":[{\"_id\":\"o1\",\"name\":\"one\"}],"
			+ "\"avatars\":[{\"_id\":\"o1\",\"lst\":[{\"_id\":\"b1\",\"index\":100001}]}]}"));

		user_info _opponent = _list._opponent_list[0]._user_info;
		Assert.Equal("b1", (string)_opponent._st_avatar_list[0]._id);
		Assert.NotNull(_opponent._st_avatar_list[0]._st_equips._weapon_st_item);
	}

	[Fact]
	public void the_shop_list_is_read_and_a_buy_applies_its_stamina_once()
	{
		web _web = logged_in();
		packet_shop_info_select _select = new packet_shop_info_select();
		_select._request = new packet_shop_info_select.request { _version = "0" };
		reply(_select, zipped("{\"version\":\"3\",\"shop_list\":[" +
			"{\"info_id\":11,\"info_category\":\"ITEM\",\"info_cost_type\":\"COIN\",\"info_cost\":30,\"info_iap_id\":\"\"}," +
			"{\"info_id\":12,\"info_category\":\"CASH\",\"info_cost_type\":\"NONE\",\"info_iap_id\":\"ruby_1\"}],\"vip_refresh\":{}}"));

		shop_basis_info _shops = _web._db_basis_info._shop_basis_info;
		Assert.Equal("3", _shops._version);
		Assert.Equal("COIN", _shops.get_shop_info(11).info_cost_type);
		Assert.Same(_shops.get_shop_info(11), _shops._dic_item_shop[11]);
		Assert.Same(_shops.get_shop_info(12), _shops.get_inapp_shop_info("ruby_1"));
		Assert.Same(_shops.get_shop_info(12), _shops._dic_ruby_shop[12]);

		packet_shop_act _buy = new packet_shop_act();
		_buy._request = new packet_shop_act.request { _shop_version = _shops._version, _info_id = 11 };
		reply(_buy, "{\"update_inc_info\":{\"inc\":true,\"coin\":-30,\"stamina\":10},\"gachapon_result\":[{\"type\":\"ITEM\",\"id\":\"i2\",\"code\":300001}]}");

		user_info _user = _web._user_info;
		Assert.Equal(170ul, _user._coin);
		Assert.Equal("30", (string)_user._st_player._st_game_coin_list[0]._count);
		Assert.Equal(30u, _user._game_coin_mng.get_game_coin("STAMINA")._count);
		Assert.NotNull(_user.get_st_item("i2"));
	}

	[Fact]
	public void an_accepted_buddy_replaces_its_waiting_entry_and_a_deleted_one_goes()
	{
		web _web = logged_in();
		st_buddy_infos _buddies = _web._user_info._st_buddy_infos;
		_buddies.insert_st_buddy_info(new List<st_buddy> { new st_buddy { _aid = "b1", _e_type = st_buddy.e_type.e_accept_wait } });

		packet_buddy_accept _accept = new packet_buddy_accept();
		_accept._request = new packet_buddy_accept.request { _aid_list = new List<string> { "b1" } };
		reply(_accept, "{\"msg\":\"\",\"_id\":\"b1\",\"name\":\"bob\"}");
		st_buddy _buddy = Assert.Single(_buddies._st_buddy_list);
		Assert.Equal(st_buddy.e_type.e_ingame, _buddy._e_type);
		Assert.Equal("bob", _buddy._name);

		reply(new packet_buddy_delete { _request = new packet_buddy_delete.request { _aid_list = new List<string> { "b1" } } }, "");
		Assert.Empty(_buddies._st_buddy_list);
	}

	[Fact]
	public void a_buddy_refresh_that_reports_changes_calls_back_once_the_full_select_has_answered()
	{
		web _web = logged_in();
		bool _b_called = false;
		_web.request_buddy_select_refresh(false, false, p => _b_called = true);
		Assert.True(SpinWait.SpinUntil(() => m_host.web_api.seen().Exists(r => "/on_buddy_select_refresh" == r.pid), 10000));

		// the server reports changes: a full select is sent in place of the refresh list, and its
		// reply releases the refresh's caller
		reply(new packet_buddy_select_refresh { _request = new packet_buddy_select_refresh.request() }, "{\"b_upd_info\":true}");
		Assert.True(SpinWait.SpinUntil(() => m_host.web_api.seen().Exists(r => "/on_buddy_select" == r.pid), 10000));
		Assert.False(_b_called);
		reply(new packet_buddy_select { _request = new packet_buddy_select.request() }, "{\"v\":2}");
		Assert.True(_b_called);
		Assert.Equal(2u, _web._user_info._st_buddy_infos._version);
	}

	[Fact]
	public void a_pvp_refresh_reads_its_zipped_top_ranks()
	{
		web _web = logged_in();
		// the PvP state a login with it leaves; the refresh's top ranks come zipped inside its reply
		_web._user_info._st_pvp = new st_pvp();
		packet_pvp_refresh _refresh = new packet_pvp_refresh { _request = new packet_pvp_refresh.request() };
		reply(_refresh, "{\"new_rank\":3,\"top_rank\":\"" + zipped("{\"unxs\":100,\"lst\":[{\"name\":\"ace\",\"pvp_pnt\":1500}]}") + "\"}");

		Assert.Equal(3, _web._user_info._st_pvp._rank);
		st_pvp_top_rank_info _top = _web._user_info._st_pvp_top_rank_info;
		Assert.Equal(100u, _top._unix_sec);
		Assert.Equal("ace", Assert.Single(_top._st_pvp_ranker_list)._name);
	}

	[Fact]
	public void mission_progress_of_a_reply_reaches_the_missions_and_the_reward_is_applied()
	{
		web _web = logged_in();
		// a daily mission of the achieve table: reach 3
		info_achieve _daily = new info_achieve { info_id = 501, info_goal = 3, info_type = e_achieve_type.Daily };
		table_achieve.singleton._dic_info.Add(_daily.info_id, _daily);
		table_achieve.singleton._dic_daily_info.Add(_daily.info_id, _daily);

		packet_buddy_summon_apply _apply = new packet_buddy_summon_apply();
		_apply._request = new packet_buddy_summon_apply.request { _summon_aid = "b1" };
		reply(_apply, "{\"mission\":[{\"id\":501,\"prog\":3}]}");
		user_info _user = _web._user_info;
		st_mission_info _mission = _user.find_mission_type(e_achieve_type.Daily, 501);
		Assert.Equal(3u, _mission._progress_value);

		object[] _called = null;
		_web.send_mission_get_reward_req(501, p => _called = p);
		packet_mission_get_reward _reward = new packet_mission_get_reward();
		_reward._request = new packet_mission_get_reward.request { _mission_index = 501 };
		reply(_reward, "{\"m_id\":501,\"rwd_tm\":\"2024-05-01T10:00:00Z\",\"reward_info\":{\"updated_player_info\":{\"inc\":true,\"cash\":5}}}");

		Assert.NotNull(_mission._reward_time);
		Assert.Equal(105ul, _user._cash);
		Assert.Equal(true, _called[0]);
		Assert.Same(_reward._response, _called[1]);

		// a second claim (held back while the first is in flight) is refused: the error reaches
		// its own request's callback, not the first claim's
		object[] _refused = null;
		_web.send_mission_get_reward_req(501, p => _refused = p);
		reply(new packet_mission_get_reward { _request = _reward._request }, "{\"err\":\"system_fail\",\"msg\":\"cs foward req fail\"}");
		Assert.Equal(new object[] { false, "system_fail", "/on_mission_get_reward" }, _refused);
		Assert.Same(_reward._response, _called[1]);
	}

	[Fact]
	public void a_socket_enchant_through_the_wait_flow_reaches_the_avatar_and_its_caller()
	{
		web _web = logged_in();
		reply(new packet_attend { _request = new packet_attend.request { _year = 2024, _month = 5, _day = 1 } },
			"{\"d\":1,\"n\":1,\"ccl\":[{\"type\":\"AVATAR\",\"id\":\"a1\",\"code\":100001}]}");

		object[] _called = null;
		_web.request_avatar_sock_enchant("a1", 7, 2, p => _called = p);
		Assert.True(SpinWait.SpinUntil(() => m_host.web_api.seen().Exists(r => "/on_avatar_sock_enchant" == r.pid), 10000));
		reply(new packet_avatar_sock_enchant { _request = new packet_avatar_sock_enchant.request { _avatar_id = "a1", _consume_item_index = 7, _sock_idx = 2 } },
			"{\"sock\":{\"2\":7},\"ucii\":{\"idx\":7,\"cnt\":3}}");

		Assert.Equal(new object[] { true }, _called);
		Assert.Equal(7u, _web._user_info.get_st_avatar("a1")._st_avatar_sock._list[2]);
	}

	[Fact]
	public void a_null_crusader_reward_reply_answers_false_and_keeps_the_stage_and_a_reward_moves_it_on()
	{
		web _web = logged_in();
		// the crusader state of a login: stage 0, its one opponent avatar down to 0 hp
		st_crusader _crusader = new st_crusader { _cur_mi_index = 0 };
		user_info _opponent = new user_info();
		_opponent._st_avatar_list.Add(new st_avatar { _id = "e1" });
		_crusader._matching_user_info_list.Add(_opponent);
		_crusader._st_avatar_status_dic.Add("e1", new st_avatar_status { _hp = 0 });
		_web._user_info._st_crusader = _crusader;

		// the web stand-in's reply, an empty object, reads as no reply
		object[] _called = null;
		_web.send_crusader_get_reward_req(p => _called = p);
		reply(new packet_crusader_get_reward(), "{}");
		Assert.Equal(new object[] { false, null }, _called);
		Assert.Equal(0, _crusader._cur_mi_index);

		_web.send_crusader_get_reward_req(p => _called = p);
		packet_crusader_get_reward _reward = reply(new packet_crusader_get_reward(), "{\"apply_reward\":{\"updated_player_info\":{\"inc\":true,\"cash\":5}}}");
		Assert.Equal(new object[] { true, _reward._response._st_reward }, _called);
		Assert.Equal(1, _crusader._cur_mi_index);
		Assert.Equal(105ul, _web._user_info._cash);
	}

	[Fact]
	public void a_null_evolution_reply_ends_the_wait_with_false_and_changes_no_avatar()
	{
		web _web = logged_in();
		reply(new packet_attend { _request = new packet_attend.request { _year = 2024, _month = 5, _day = 1 } },
			"{\"d\":1,\"n\":1,\"ccl\":[{\"type\":\"AVATAR\",\"id\":\"a1\",\"code\":100001}]}");

		object[] _called = null;
		_web.request_avatar_evolution("a1", p => _called = p);
		Assert.True(SpinWait.SpinUntil(() => m_host.web_api.seen().Exists(r => "/on_avatar_evolution2" == r.pid), 10000));
		// a reply packet with no response, as route hands it on
		reply(new packet_avatar_evolution(), "");

		Assert.Equal(new object[] { false, string.Empty }, _called);
		Assert.Equal(100001u, (uint)_web._user_info.get_st_avatar("a1")._index);
	}
}
