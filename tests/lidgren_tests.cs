using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Threading;
using Lidgren.Network;
using qualalio;
using UnityEngine;
using Xunit;

// The Lidgren session (src/Network.cs, mgr_network, mgr_wrap_net, mgr_msg_process, mgr_msg_custom)
// against the ES/GS stand-ins of stubs/servers, started here on free ports of 127.0.0.1.
public class lidgren_tests : IDisposable
{
	readonly lidgren_gs m_gs = new lidgren_gs(0);
	lidgren_es m_es;

	public lidgren_tests()
	{
		m_es = new lidgren_es(0, m_gs.end_point);
		test_scene.fresh("lidgren_tests");
	}

	public void Dispose()
	{
		m_es.stop();
		m_gs.stop();
		test_scene.end(null);
	}

	// The first scene's objects as a GS scene holds them: its server type and the ES stand-in's
	// port, as its inspector sets them; the service info is at the closed web port (AssemblyInfo.cs), so the
	// launch's request fails whatever runs here. The launch then runs to the main menu (tables
	// loaded) before the session starts.
	void build_gs_scene()
	{
		first_scene.build();
		mgr_network.singleton._server_type = e_server_type._e_gs;
		mgr_resource._server_info._port = m_es.end_point.Port;
		Assert.True(frames_until(() => null != mgr_gui.singleton._pl_main_menu));
	}

	// Runs the game's frames until the condition holds; false after five seconds.
	static bool frames_until(Func<bool> _done)
	{
		Stopwatch sw = Stopwatch.StartNew();
		while (!_done())
		{
			if (5000 < sw.ElapsedMilliseconds)
			{
				return false;
			}
			EngineLoop.Frame();
			Thread.Sleep(1);
		}
		return true;
	}

	[Fact]
	public void connect_es_reaches_the_gs_whose_lobby_gives_the_self_user_control_money_and_nickname()
	{
		build_gs_scene();
		m_gs.add_account("other", "Taken");

		// the title's game-server connect opens the connect-server panel, which asks the ES; with
		// its server group the panel goes on to the connect-GS panel, which logs in with the ES's
		// account; the lobby makes the self user
		mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_enter_game", e_ui_anchor._e_bottom).GetComponent<ui_panel_enter_game>().on_connect_game_server();
		Assert.True(frames_until(() => 1 == mgr_gui.singleton._server_info._lst_info.Count));
		Assert.Null(mgr_gui.singleton._pl_connect_server);
		Assert.Equal(m_gs.end_point, mgr_gui.singleton._server_info._lst_info[0]._gs_access_ep);
		string account_name = mgr_gui.singleton._server_info._id;
		Assert.False(string.IsNullOrEmpty(account_name));
		Assert.False(string.IsNullOrEmpty(mgr_gui.singleton._server_info._pw));
		Assert.True(frames_until(() => account_name == mgr_msg_process.singleton._self_user._account_name));
		gs_account account = m_gs.get_account(account_name);
		storage_user self_user = mgr_msg_process.singleton._self_user;
		obj_control self = mgr_obj.singleton.get_self_control();
		Assert.Equal(account._userid, self_user._id);
		Assert.Equal(account_name, self_user._account_name);
		Assert.Equal(account._char._charid, self._net_id);
		Assert.True(self._b_self);
		Assert.Equal(account_name, self._sto_user._account_name);
		Assert.True(mgr_network.singleton.network.is_gs_connected());
		Assert.Equal(1, mgr_network.singleton.network._current_acccess_gs_code);

		// the user update carries the lobby's gold and coin
		Assert.True(frames_until(() => 1 <= account._user_updates));
		Assert.Equal(1000UL, account._gold);
		Assert.Equal(100UL, account._coin);

		// no nickname yet: the lobby opened the nickname panel, which is told of a taken name,
		// taking input again, and closes on an accepted one
		ui_panel_nicname pl_nick = mgr_gui.singleton._pl_nickname;
		pl_nick.m_inp_nicname.text = "Taken";
		pl_nick.send_nicname();
		Assert.False(pl_nick.m_btn_msg.enabled);
		Assert.True(frames_until(() => pl_nick.m_btn_msg.enabled));
		Assert.Same(pl_nick, mgr_gui.singleton._pl_nickname);
		Assert.Equal(string.Empty, self_user._nickname);

		pl_nick.m_inp_nicname.text = "Hero";
		pl_nick.send_nicname();
		Assert.True(frames_until(() => null == mgr_gui.singleton._pl_nickname));
		Assert.Equal("Hero", self_user._nickname);
		Assert.Equal("Hero", self._sto_user._nickname);

		// the ES closing its link: connect_es reaches it again, which names the GS again
		m_es.stop();
		Assert.True(frames_until(() => !mgr_network.singleton.is_es_connected()));
		m_es = new lidgren_es(m_es.end_point.Port, m_gs.end_point);
		mgr_network.singleton.connect_es(string.Empty);
		Assert.True(frames_until(() => 2 == mgr_gui.singleton._server_info._lst_info.Count));

		// the GS drops the link; the reconnect box's OK logs in again, and the slot's control,
		// kept, sends the character update with its id
		int char_updates = account._char_updates;
		account._conn.Disconnect("kick");
		Assert.True(frames_until(() => !mgr_network.singleton.network.is_gs_connected()));
		mgr_gui.singleton.ok_reconnect();
		Assert.True(frames_until(() => char_updates < account._char_updates));
		Assert.Equal(account._char._charid, account._char_update_id);
		Assert.Same(self, mgr_obj.singleton.get_self_control());

		// the GS going away ends the session
		m_gs.stop();
		Assert.True(frames_until(() => !mgr_network.singleton.network.is_gs_connected()));

		// nothing failed on the way
		Assert.Empty(EngineLoop.errors);
	}

	// A second client in this process, which keeps one scene: a Lidgren peer scripted with the
	// project's messages as Network writes them (its hail, then what it asks for), logging in to the
	// GS and linking to the first client directly.
	class second_client
	{
		readonly NetServer m_peer;
		readonly IPEndPoint m_ep;
		readonly List<NetIncomingMessage> m_inbox = new List<NetIncomingMessage>();
		public readonly NetConnection m_to_gs;
		public readonly int m_charid;

		public second_client(IPEndPoint _gs_ep, string _account_name)
		{
			NetPeerConfiguration config = new NetPeerConfiguration(lidgren_server.app_identifier);
			config.LocalAddress = IPAddress.Loopback;
			m_peer = new NetServer(config);
			m_peer.Start();
			m_ep = new IPEndPoint(IPAddress.Loopback, m_peer.Port);

			NetOutgoingMessage om = hail();
			om.Write((byte)1);
			om.Write(_account_name);
			om.Write("pw");
			m_to_gs = m_peer.Connect(_gs_ep, om);
			MPT_GU_CHAR_LOBBY_DATA_NOTIFY lobby = new MPT_GU_CHAR_LOBBY_DATA_NOTIFY();
			lobby.read(wait((short)eMobilePid.MPID_GU_CHAR_LOBBY_DATA_NOTIFY));
			m_charid = lobby._st_buddy._slot_charid_list[0];
		}

		NetOutgoingMessage hail()
		{
			NetOutgoingMessage om = m_peer.CreateMessage();
			om.Write(m_ep);
			om.Write("client");
			return om;
		}

		// a peer's hail carries its character id
		public NetConnection link(IPEndPoint _ep)
		{
			NetOutgoingMessage om = hail();
			om.Write(m_charid);
			return m_peer.Connect(_ep, om);
		}

		public void send(NetConnection _conn, short _pid, Action<NetOutgoingMessage> _write)
		{
			NetOutgoingMessage om = m_peer.CreateMessage();
			om.Write(_pid);
			_write(om);
			_conn.SendMessage(om, NetDeliveryMethod.ReliableOrdered, 0);
		}

		void read()
		{
			NetIncomingMessage im;
			while (null != (im = m_peer.ReadMessage()))
			{
				if (NetIncomingMessageType.Data == im.MessageType)
				{
					m_inbox.Add(im);
				}
			}
		}

		public int count(short _pid)
		{
			read();
			return m_inbox.FindAll(im => _pid == im.PeekInt16()).Count;
		}

		// Runs the game's frames until a message of the pid comes; it is taken, read past its pid.
		public NetIncomingMessage wait(short _pid)
		{
			Assert.True(frames_until(() => 0 < count(_pid)));
			NetIncomingMessage found = m_inbox.Find(im => _pid == im.PeekInt16());
			m_inbox.Remove(found);
			found.ReadInt16();
			return found;
		}

		public void stop()
		{
			m_peer.Shutdown(string.Empty);
		}
	}

	[Fact]
	public void two_clients_create_list_join_a_locked_room_load_once_count_acks_and_change_host()
	{
		build_gs_scene();
		gs_group_info gs = new gs_group_info();
		gs._gs_access_ep = m_gs.end_point;
		mgr_network.singleton.process_access_gs_without_select(gs, "a", "pw");
		Assert.True(frames_until(() => "a" == mgr_msg_process.singleton._self_user._account_name));
		int a_id = mgr_obj.singleton.get_self_control()._net_id;
		second_client b = new second_client(m_gs.end_point, "b");
		try
		{
			// the first client creates a locked room from the create-room panel: it is the host; its
			// title left empty, the room takes the room-name tip
			mgr_gui.singleton.request_lobby_create_room();
			ui_panel_create_room pl_create = mgr_gui.singleton.m_ui_2d_anchor[(int)e_ui_anchor._e_center].GetComponentInChildren<ui_panel_create_room>();
			pl_create.m_input_pw.text = "1234";
			pl_create.on_click_ok();
			Assert.True(frames_until(() => 0 < mgr_gui.singleton._room_info._zone_id));
			int zone_id = mgr_gui.singleton._room_info._zone_id;
			Assert.True(mgr_gui.singleton._room_info._b_host);
			Assert.True(mgr_obj.singleton.is_self_host());

			// the room panel opens and stays open
			Assert.True(frames_until(() => null != mgr_gui.singleton._pl_room && mgr_gui.singleton._pl_room.m_b_start));
			ui_panel_room pl_room = mgr_gui.singleton._pl_room;

			// the second joins with the password, taking a slot; the first leaves from the eco
			// bar's exit, so the second is host
			b.send(b.m_to_gs, (short)eMobilePid.MPID_UG_ZONE_JOIN_REQ, om => join_req(zone_id, "a", b.m_charid).write(om));
			Assert.Equal(0, b.wait((short)eMobilePid.MPID_GU_ZONE_JOIN_REP).ReadInt32());
			b.wait((short)eMobilePid.MPID_GU_CREATE_PC_NOTIFY);
			Assert.True(frames_until(() => null != mgr_obj.singleton.get_obj_control(b.m_charid)));
			Assert.Same(pl_room, mgr_gui.singleton._pl_room);
			Assert.Equal(b.m_charid, pl_room.m_btn_solo[1].m_obj_id);
			mgr_gui.singleton._pl_eco_bar.on_exit();
			Assert.True(frames_until(() => null == mgr_obj.singleton.get_obj_control(b.m_charid)));

			// the room closing opens the multi-list panel, which lists the rooms in its grid; the
			// first joins from the locked room's row, whose password box answers with the password:
			// a guest now, in a room panel that stays open
			Assert.True(frames_until(() => null != mgr_gui.singleton._pl_multi_list && 1 == mgr_gui.singleton._pl_multi_list.m_lst_pvp.Count));
			ui_panel_multi_list pl_list = mgr_gui.singleton._pl_multi_list;
			room_info listed = mgr_msg_process.singleton.get_room_info(zone_id);
			Assert.True(listed._b_password_locked);
			Assert.Equal("b", listed._host_account_name);
			ui_list_pvp row = pl_list.m_lst_pvp[0];
			Assert.Same(pl_list.m_ui_grid.transform, row.transform.parent);
			Assert.Equal("Come and play", row.m_lbl_title.text);
			row.send_zone_join();
			ui_panel_msg box = mgr_gui.singleton.m_dic_type_msg[e_ui_msg_type._e_normal];
			box.m_receiver.SendMessage(box.m_callback_ok, "1234");
			Assert.True(frames_until(() => b.m_charid == mgr_gui.singleton._room_info._host_char_id));
			Assert.True(frames_until(() => null != mgr_gui.singleton._pl_room && mgr_gui.singleton._pl_room.m_b_start));
			Assert.Null(mgr_gui.singleton._pl_multi_list);
			Assert.False(mgr_gui.singleton._room_info._b_host);
			Assert.False(mgr_obj.singleton.is_self_host());
			Assert.Equal(listed._zone_code, mgr_gui.singleton._room_info._zone_code);

			// the second links to the first directly, at the address the GS gave
			MPT_GU_CREATE_PC_NOTIFY of_a = new MPT_GU_CREATE_PC_NOTIFY();
			of_a._st_pc = new st_pc();
			of_a._st_peer = new st_peer();
			of_a.read(b.wait((short)eMobilePid.MPID_GU_CREATE_PC_NOTIFY));
			Assert.Equal(a_id, of_a._charid);
			NetConnection b_to_a = b.link(of_a._st_peer._external_addr);
			Dictionary<int, peer> peers = mgr_network.singleton.network.m_peer_dic;
			Assert.True(frames_until(() => peers.ContainsKey(b.m_charid) && null != peers[b.m_charid]._to_peer_connection));

			// the host's start load, relayed by the GS, loads the room's scene on the guest
			b.send(b.m_to_gs, (short)ePrivateProtocol.client_send_all_client_request, om =>
			{
				om.Write(b.m_charid);
				om.Write((short)eCustomPid.CPID_HC_START_LOAD);
				om.Write(listed._zone_code);
			});
			Assert.True(frames_until(() => mgr_loader.singleton.is_current_scene(listed._zone_code) && mgr_loader.singleton.is_loading_scene_complete()));

			// the guest loaded: the host hears it once over the link, and the guest counts the
			// host's ack with its own
			mgr_wrap_net.singleton.send_uu_dh_cb_comp_load();
			b.wait((short)eCustomPid.CPID_CB_COMP_LOAD);
			Thread.Sleep(50);
			Assert.Equal(0, b.count((short)eCustomPid.CPID_CB_COMP_LOAD));
			Assert.False(mgr_obj.singleton.is_complete_ack((int)eCustomPid.CPID_CB_COMP_LOAD));
			b.send(b_to_a, (short)eCustomPid.CPID_CB_COMP_LOAD, om => om.Write(b.m_charid));
			Assert.True(frames_until(() => mgr_obj.singleton.is_complete_ack((int)eCustomPid.CPID_CB_COMP_LOAD)));

			// the host leaves: the first is host
			b.send(b.m_to_gs, (short)eMobilePid.MPID_UG_ZONE_EXIT, om => om.Write(b.m_charid));
			Assert.True(frames_until(() => mgr_obj.singleton.is_self_host()));
			Assert.Empty(EngineLoop.errors);
		}
		finally
		{
			b.stop();
		}
	}

	static MPT_UG_ZONE_JOIN_REQ join_req(int _zone_id, string _host_account_name, int _charid)
	{
		MPT_UG_ZONE_JOIN_REQ req = new MPT_UG_ZONE_JOIN_REQ();
		req._zone_id = _zone_id;
		req._host_account_name = _host_account_name;
		req._password = "1234";
		req._st_pc = new st_pc();
		req._st_pc._charid = _charid;
		return req;
	}

	[Fact]
	public void the_saved_account_prefs_keep_the_password_apart_from_the_account_id()
	{
		first_scene.build();
		st_prefs_account _account = new st_prefs_account { _id = "acc", _pwd = "pw", _b_auto_access = true };
		mgr_network.singleton.save_st_prefs_account(_account);

		Assert.Equal("acc", PlayerPrefs.GetString("qualalio_account_id"));
		Assert.Equal("pw", PlayerPrefs.GetString("qualalio_account_pwd"));
		Assert.Equal(1, PlayerPrefs.GetInt("qualalio_auto_access"));
	}
}
