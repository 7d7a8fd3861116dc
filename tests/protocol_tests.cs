using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Threading;
using Lidgren.Network;
using qualalio;
using Xunit;

public class protocol_tests
{
	// The bytes of a written message wrapped for reading, as mgr_network wraps saved data.
	static NetIncomingMessage arrive(NetOutgoingMessage _om, int _length_bytes = -1)
	{
		NetIncomingMessage _im = new NetIncomingMessage();
		_im.Data = _om.Data;
		_im.LengthBytes = _length_bytes < 0 ? _om.LengthBytes : _length_bytes;
		return _im;
	}

	[Fact]
	public void plain_fields_come_back_in_fifteen_bytes()
	{
		var _req = new MPT_UE_STRENGTH_INFO_CONTROL_REQ();
		_req._e_control = custom_service.e_cs_db_control.UPDATE;
		_req._index = 7;
		_req._str_lv = 12;
		_req._success_ratio = 0.35f;
		_req._e_money_type = e_money_type._e_gold;
		_req._money = 123456;
		var _om = new NetOutgoingMessage();
		_req.write(_om);
		Assert.Equal(15, _om.LengthBytes);

		var _back = new MPT_UE_STRENGTH_INFO_CONTROL_REQ();
		_back.read(arrive(_om));
		Assert.Equal(custom_service.e_cs_db_control.UPDATE, _back._e_control);
		Assert.Equal(7, _back._index);
		Assert.Equal((byte)12, _back._str_lv);
		Assert.Equal(0.35f, _back._success_ratio);
		Assert.Equal(e_money_type._e_gold, _back._e_money_type);
		Assert.Equal(123456, _back._money);
	}

	[Fact]
	public void a_date_goes_as_flag_and_value_and_an_unset_one_as_flag_only()
	{
		var _notify = new MPT_GU_STAMINA_NOTIFY();
		_notify._e_value_type = MPT_GU_STAMINA_NOTIFY.e_value_type.e_update;
		_notify._stamina = 30;
		_notify._next_stamina_gift_time = new DateTime(2016, 5, 4, 3, 2, 1, DateTimeKind.Utc);
		var _om = new NetOutgoingMessage();
		_notify.write(_om);
		// kind, stamina, flag + Int64, flag: the unset date adds no Int64
		Assert.Equal((8 + 32 + 1 + 64 + 1 + 7) / 8, _om.LengthBytes);

		var _back = new MPT_GU_STAMINA_NOTIFY();
		_back.read(arrive(_om));
		Assert.Equal(MPT_GU_STAMINA_NOTIFY.e_value_type.e_update, _back._e_value_type);
		Assert.Equal(30, _back._stamina);
		Assert.Equal(_notify._next_stamina_gift_time, _back._next_stamina_gift_time);
		Assert.Equal(DateTimeKind.Utc, _back._next_stamina_gift_time.Kind);
		Assert.Equal(DateTime.MinValue, _back._cur_server_time);
	}

	[Fact]
	public void a_list_comes_back_entry_by_entry_and_an_empty_one_as_null()
	{
		var _rep = new MPT_GU_BUDDY_LIST_REP();
		_rep._page = 2;
		_rep._total_page = 5;
		_rep._list = new List<st_buddy_user>();
		var _a = new st_buddy_user();
		_a._userid = 11;
		_a._nickname = "앨리스";
		_a._lv = 30;
		_a._latest_access_time = new DateTime(2016, 1, 2);
		_a._b_stamina_gift_able = true;
		_rep._list.Add(_a);
		var _b = new st_buddy_user();
		_b._userid = 12;
		_b._nickname = "bob";
		_rep._list.Add(_b);
		var _om = new NetOutgoingMessage();
		_rep.write(_om);

		var _back = new MPT_GU_BUDDY_LIST_REP();
		_back.read(arrive(_om));
		Assert.Equal(2, _back._page);
		Assert.Equal(5, _back._total_page);
		Assert.Equal(2, _back._list.Count);
		Assert.Equal(11, _back._list[0]._userid);
		Assert.Equal("앨리스", _back._list[0]._nickname);
		Assert.Equal((byte)30, _back._list[0]._lv);
		Assert.Equal(_a._latest_access_time, _back._list[0]._latest_access_time);
		Assert.True(_back._list[0]._b_stamina_gift_able);
		Assert.Equal("bob", _back._list[1]._nickname);
		Assert.Equal(DateTime.MinValue, _back._list[1]._latest_access_time);
		Assert.False(_back._list[1]._b_stamina_gift_able);

		_rep._list.Clear();
		_om = new NetOutgoingMessage();
		_rep.write(_om);
		_back = new MPT_GU_BUDDY_LIST_REP();
		_back.read(arrive(_om));
		Assert.Null(_back._list);
	}

	static st_char_data char_data()
	{
		var _data = new st_char_data();
		_data._charid = 1001;
		_data._update_time = new DateTime(2016, 3, 3, 10, 0, 0, DateTimeKind.Local);
		_data._data0 = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
		_data._data2 = new byte[] { 0xff };
		_data._char_status._class = (int)e_obj_class._e_magician;
		_data._char_status._exp = 500;
		_data._char_status._hp = 90;
		_data._char_status._lv = 4;
		_data._char_status._mp = 40;
		return _data;
	}

	[Fact]
	public void nested_structs_come_back_inside_their_message()
	{
		var _rep = new MPT_GU_LOAD_CHAR_REP();
		_rep._st_char_data = char_data();
		var _om = new NetOutgoingMessage();
		_rep.write(_om);

		var _back = new MPT_GU_LOAD_CHAR_REP();
		_back.read(arrive(_om));
		st_char_data _data = _back._st_char_data;
		Assert.Equal(1001, _data._charid);
		Assert.Equal(_rep._st_char_data._update_time, _data._update_time);
		Assert.Equal(_rep._st_char_data._data0, _data._data0);
		Assert.Null(_data._data1);
		Assert.Equal(new byte[] { 0xff }, _data._data2);
		Assert.Equal((int)e_obj_class._e_magician, _data._char_status._class);
		Assert.Equal(500, _data._char_status._exp);
		Assert.Equal(90, _data._char_status._hp);
		Assert.Equal(4, _data._char_status._lv);
		Assert.Equal(40, _data._char_status._mp);
	}

	[Fact]
	public void a_derived_reply_writes_its_base_first()
	{
		var _rep = new MPT_EU_STATS_REP();
		_rep._e_game_stats = (custom_service.e_game_stats)3;
		_rep._database_id = 2;
		_rep._s_date = new DateTime(2016, 7, 1);
		_rep._value1 = 9;
		var _row = new custom_service.game_stats();
		_row._e_game_stats = (custom_service.e_game_stats)3;
		_row._date = new DateTime(2016, 7, 2);
		_row._value = 4242;
		_rep._game_stats_list = new List<custom_service.game_stats> { _row };
		_rep._rep_msg = "ok";
		var _om = new NetOutgoingMessage();
		_rep.write(_om);

		// the request alone reads the same leading fields
		var _req = new MPT_UE_STATS_REQ();
		_req.read(arrive(_om));
		Assert.Equal(2, _req._database_id);
		Assert.Equal(_rep._s_date, _req._s_date);
		Assert.Equal(DateTime.MinValue, _req._e_date);
		Assert.Equal(9, _req._value1);

		var _back = new MPT_EU_STATS_REP();
		_back.read(arrive(_om));
		Assert.Equal(9, _back._value1);
		Assert.Single(_back._game_stats_list);
		Assert.Equal((custom_service.e_game_stats)3, _back._game_stats_list[0]._e_game_stats);
		Assert.Equal(_row._date, _back._game_stats_list[0]._date);
		Assert.Equal(4242L, _back._game_stats_list[0]._value);
		Assert.Equal("ok", _back._rep_msg);
	}

	[Fact]
	public void a_short_message_throws_net_exception()
	{
		var _om = new NetOutgoingMessage();
		char_data().write(_om);
		// the 12-byte blob's length is read, but the bytes are cut off
		var _short = new st_char_data();
		Assert.Throws<NetException>(() => _short.read(arrive(_om, 20)));

		var _wave = new MPT_GU_WAVE_RANK_INFO_REP();
		_wave._rank = 3;
		_om = new NetOutgoingMessage();
		_wave.write(_om);
		Assert.Throws<NetException>(() => new MPT_GU_WAVE_RANK_INFO_REP().read(arrive(_om, _om.LengthBytes - 1)));
	}

	//------------------------------------------------------------------ over UDP, as Network does

	static NetServer start_peer(string _app_identifier, bool _b_approval)
	{
		var _config = new NetPeerConfiguration(_app_identifier);
		_config.LocalAddress = IPAddress.Loopback;
		_config.ConnectionTimeout = 15.0f;
		_config.PingInterval = 5.0f;
		_config.SetMessageTypeEnabled(NetIncomingMessageType.ConnectionApproval, _b_approval);
		var _peer = new NetServer(_config);
		_peer.Start();
		return _peer;
	}

	static NetOutgoingMessage hail(NetServer _peer, string _obj_name)
	{
		NetOutgoingMessage _hail = _peer.CreateMessage();
		_hail.Write(new IPEndPoint(IPAddress.Loopback, _peer.Port));
		_hail.Write(_obj_name);
		return _hail;
	}

	// Reads what the peer has until one message matches; a gs approves whoever asks, as Network's
	// ReceivedInitiation case does.
	static NetIncomingMessage wait_for(NetServer _peer, NetIncomingMessageType _type, NetConnectionStatus _status, NetOutgoingMessage _approve_with = null)
	{
		Stopwatch _sw = Stopwatch.StartNew();
		while (_sw.ElapsedMilliseconds < 5000)
		{
			NetIncomingMessage _im = _peer.ReadMessage();
			if (null == _im)
			{
				Thread.Sleep(5);
				continue;
			}
			if (NetIncomingMessageType.StatusChanged == _im.MessageType)
			{
				var _st = (NetConnectionStatus)_im.ReadByte();
				string _reason = _im.ReadString();
				if (NetConnectionStatus.ReceivedInitiation == _st && null != _approve_with)
				{
					_im.SenderConnection.Approve(_approve_with);
				}
				if (NetIncomingMessageType.StatusChanged == _type && _status == _st)
				{
					return _im;
				}
			}
			else if (_type == _im.MessageType)
			{
				return _im;
			}
		}
		return null;
	}

	[Fact]
	public void two_peers_connect_with_hails_and_exchange_a_message_over_udp()
	{
		NetServer _gs = start_peer("APP", true);
		NetServer _client = start_peer("APP", false);
		NetServer _stranger = start_peer("OTHER", false);
		try
		{
			NetOutgoingMessage _gs_hail = hail(_gs, "gs");
			var _gs_ep = new IPEndPoint(IPAddress.Loopback, _gs.Port);

			// the hail is the client's own, then the message for the server (Connect_gs)
			NetOutgoingMessage _connect_om = _client.CreateMessage();
			_connect_om.Write(hail(_client, "client"));
			_connect_om.Write(77);
			NetConnection _to_gs = _client.Connect(_gs_ep, _connect_om);

			Assert.NotNull(wait_for(_gs, NetIncomingMessageType.StatusChanged, NetConnectionStatus.RespondedConnect, _gs_hail));
			Assert.NotNull(wait_for(_client, NetIncomingMessageType.StatusChanged, NetConnectionStatus.Connected));
			NetIncomingMessage _at_gs = wait_for(_gs, NetIncomingMessageType.StatusChanged, NetConnectionStatus.Connected);
			Assert.NotNull(_at_gs);

			Assert.Equal(_gs.Port, _to_gs.RemoteHailMessage.ReadIPEndpoint().Port);
			Assert.Equal("gs", _to_gs.RemoteHailMessage.ReadString());
			NetIncomingMessage _client_hail = _at_gs.SenderConnection.RemoteHailMessage;
			Assert.Equal(_client.Port, _client_hail.ReadIPEndpoint().Port);
			Assert.Equal("client", _client_hail.ReadString());
			Assert.Equal(77, _client_hail.ReadInt32());
			Assert.Single(_gs.Connections);

			// a data message: the pid as Int16 (create_msg), then the packet
			var _req = new MPT_UG_MAIL_SEND_REQ();
			_req._send_mail = new send_mail();
			_req._send_mail._to_userid = 5;
			_req._send_mail._content = "see you at the gate";
			NetOutgoingMessage _om = _client.CreateMessage();
			_om.Write((Int16)eMobilePid.MPID_UG_MAIL_SEND_REQ);
			_req.write(_om);
			_to_gs.SendMessage(_om, NetDeliveryMethod.ReliableOrdered, 0);

			NetIncomingMessage _im = wait_for(_gs, NetIncomingMessageType.Data, NetConnectionStatus.None);
			Assert.NotNull(_im);
			Assert.Same(_at_gs.SenderConnection, _im.SenderConnection);
			Assert.Equal(eMobilePid.MPID_UG_MAIL_SEND_REQ, (eMobilePid)_im.ReadUInt16());
			var _back = new MPT_UG_MAIL_SEND_REQ();
			_back.read(_im);
			Assert.Equal(5, _back._send_mail._to_userid);
			Assert.Equal("see you at the gate", _back._send_mail._content);
			Assert.Equal(0, _im.GetLeftLength());

			// another application is turned away
			_stranger.Connect(_gs_ep, hail(_stranger, "client"));
			Assert.NotNull(wait_for(_stranger, NetIncomingMessageType.StatusChanged, NetConnectionStatus.Disconnected));
			Assert.Single(_gs.Connections);

			// a disconnect reaches the other side with its reason
			_to_gs.Disconnect("System Fail : bye");
			NetIncomingMessage _gone = null;
			Stopwatch _sw = Stopwatch.StartNew();
			while (null == _gone && _sw.ElapsedMilliseconds < 5000)
			{
				NetIncomingMessage _m = _gs.ReadMessage();
				if (null == _m) { Thread.Sleep(5); continue; }
				if (NetIncomingMessageType.StatusChanged == _m.MessageType && NetConnectionStatus.Disconnected == (NetConnectionStatus)_m.ReadByte())
				{
					_gone = _m;
				}
			}
			Assert.NotNull(_gone);
			Assert.Equal("System Fail : bye", _gone.ReadString());
			Assert.Empty(_gs.Connections);
		}
		finally
		{
			_gs.Shutdown(string.Empty);
			_client.Shutdown(string.Empty);
			_stranger.Shutdown(string.Empty);
		}
	}
}
