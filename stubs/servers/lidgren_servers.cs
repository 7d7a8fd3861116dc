// Stand-ins for the game's Lidgren servers (not the game's servers), as src/Network.cs reaches them:
// lidgren_es for the entry server (ES), lidgren_gs for the game server (GS). Written with the
// project's own MPT_* messages (src/qualalio) on the stubs/Lidgren.Network replacement, with the
// client's application identifier, on 127.0.0.1. They hold no game rules: the GS keeps accounts,
// nicknames and rooms in memory, answers what the client asks and relays between clients.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Lidgren.Network;
using qualalio;

// What both servers share: a NetServer on 127.0.0.1 that approves a client's hail with its own
// [IPEndPoint, name] (Network accepts only the "es"/"gs" connection it asked for), and a thread
// that reads and answers until stop.
public abstract class lidgren_server
{
	public const string app_identifier = "APP_IDENTIFIER_PLACEHOLDER";	// Network.m_app_identifier

	protected readonly NetServer m_server;
	protected readonly object m_lock = new object();
	readonly NetOutgoingMessage m_hail;
	readonly Thread m_thread;
	volatile bool m_running = true;

	public readonly IPEndPoint end_point;

	// port 0: any free port
	protected lidgren_server(int _port, string _name)
	{
		NetPeerConfiguration config = new NetPeerConfiguration(app_identifier);
		config.LocalAddress = IPAddress.Loopback;
		config.Port = _port;
		config.SetMessageTypeEnabled(NetIncomingMessageType.ConnectionApproval, true);
		m_server = new NetServer(config);
		m_server.Start();
		end_point = new IPEndPoint(IPAddress.Loopback, m_server.Port);

		m_hail = m_server.CreateMessage();
		m_hail.Write(end_point);
		m_hail.Write(_name);

		m_thread = new Thread(run);
		m_thread.IsBackground = true;
		m_thread.Name = _name + " " + end_point.Port;
		m_thread.Start();
	}

	public void stop()
	{
		m_running = false;
		m_thread.Join();
		m_server.Shutdown("server stop");
	}

	void run()
	{
		while (m_running)
		{
			NetIncomingMessage im = m_server.ReadMessage();
			if (null == im)
			{
				Thread.Sleep(1);
				continue;
			}
			lock (m_lock)
			{
				try
				{
					handle(im);
				}
				catch (NetException e)
				{
					// a message it cannot read: told on the console, the server goes on
					Console.WriteLine(m_thread.Name + ": " + e.Message);
				}
			}
		}
	}

	void handle(NetIncomingMessage im)
	{
		switch (im.MessageType)
		{
		case NetIncomingMessageType.ConnectionApproval:
			// the client's hail: its [IPEndPoint, "client"], then what it asks for
			IPEndPoint client_ep = im.ReadIPEndpoint();
			im.ReadString();
			on_approval(im.SenderConnection, client_ep, im);
			im.SenderConnection.Approve(m_hail);
			break;
		case NetIncomingMessageType.StatusChanged:
			NetConnectionStatus status = (NetConnectionStatus)im.ReadByte();
			if (NetConnectionStatus.Connected == status)
			{
				on_connected(im.SenderConnection);
			}
			else if (NetConnectionStatus.Disconnected == status)
			{
				on_disconnected(im.SenderConnection);
			}
			break;
		case NetIncomingMessageType.Data:
			on_data(im.SenderConnection, im.ReadInt16(), im);
			break;
		}
	}

	protected abstract void on_approval(NetConnection _conn, IPEndPoint _client_ep, NetIncomingMessage _hail);
	protected abstract void on_connected(NetConnection _conn);
	protected virtual void on_disconnected(NetConnection _conn)
	{
	}
	protected virtual void on_data(NetConnection _conn, short _pid, NetIncomingMessage _im)
	{
	}

	protected NetOutgoingMessage create_msg(eMobilePid _e_pid)
	{
		NetOutgoingMessage om = m_server.CreateMessage();
		om.Write((short)_e_pid);
		return om;
	}

	protected static void send(NetConnection _conn, NetOutgoingMessage _om)
	{
		_conn.SendMessage(_om, NetDeliveryMethod.ReliableOrdered, 0);
	}
}

// Stand-in for the entry server: approves the client's hail [IPEndPoint, "es"] and sends
// MPT_EU_GS_ACCESS_DATA_NOTIFY with one server group, the GS stand-in, and the account the client
// logs in with there (its hail's account key, or "guest"; password "es").
public class lidgren_es : lidgren_server
{
	readonly IPEndPoint m_gs_ep;
	readonly Dictionary<NetConnection, string> m_ids = new Dictionary<NetConnection, string>();

	public lidgren_es(int _port, IPEndPoint _gs_ep) : base(_port, "es")
	{
		m_gs_ep = _gs_ep;
	}

	// Network.Connect_es: the device id, then the account key (kakao id or the id's first 20)
	protected override void on_approval(NetConnection _conn, IPEndPoint _client_ep, NetIncomingMessage _hail)
	{
		_hail.ReadString();
		string key = _hail.ReadString();
		m_ids[_conn] = string.IsNullOrEmpty(key) ? "guest" : key;
	}

	protected override void on_connected(NetConnection _conn)
	{
		gs_group_info info = new gs_group_info();
		info._gs_name = "gs";
		info._gs_access_ep = m_gs_ep;
		info._max_accssable_count = 100;
		info._b_created = true;
		info._st_ui_setting = new st_ui_setting();

		MPT_EU_GS_ACCESS_DATA_NOTIFY notify = new MPT_EU_GS_ACCESS_DATA_NOTIFY();
		notify._gs_group_info_list = new List<gs_group_info> { info };
		notify._id = m_ids[_conn];
		notify._pwd = "es";
		notify._vesion = 1;
		NetOutgoingMessage om = create_msg(eMobilePid.MPID_EU_GS_ACCESS_DATA_NOTIFY);
		notify.write(om);
		send(_conn, om);
	}

	protected override void on_disconnected(NetConnection _conn)
	{
		m_ids.Remove(_conn);
	}
}

// An account the GS stand-in holds: the one character in slot 0 and what the client stored.
public class gs_account
{
	public int _userid;
	public string _account_name;
	public string _nickname = string.Empty;
	public ulong _gold = 1000;		// a new account's, so the client has amounts to keep
	public ulong _coin = 100;
	public byte[] _data0;			// the user data (UPDATE_USER, index 0)
	public st_char_data _char = new st_char_data();
	public int _user_updates;		// UPDATE_USER requests received
	public int _char_updates;		// UPDATE_CHAR requests received
	public int _char_update_id;		// the last one's character id
	public st_pc _pc = new st_pc();	// as it created or joined its room

	public NetConnection _conn;
	public IPEndPoint _ep;			// the client's own address, from its hail
	public gs_room _room;
}

// A room (zone) the GS stand-in holds: its listing, password, host and members.
public class gs_room
{
	public st_zone _zone = new st_zone();
	public string _password = string.Empty;
	public int _host_charid;
	public List<gs_account> _members = new List<gs_account>();
}

// Stand-in for the game server: approves the hail [IPEndPoint, "gs"], answers the login with
// MPT_GU_AUTH_NOTIFY (failcode 0) and MPT_GU_CHAR_LOBBY_DATA_NOTIFY (the account's character id in
// slot 0); answers UPDATE_USER, UPDATE_CHAR, CREATE_NEW_CHAR, LOAD_CHAR, nickname register (a name
// another account holds is refused), zone list/create/join/exit (a locked room needs its password;
// when the host leaves the first member left is host); relays a client's packets to the others in
// its room. Other requests go unanswered.
public class lidgren_gs : lidgren_server
{
	readonly Dictionary<string, gs_account> m_accounts = new Dictionary<string, gs_account>();
	readonly Dictionary<NetConnection, gs_account> m_by_conn = new Dictionary<NetConnection, gs_account>();
	readonly Dictionary<int, gs_room> m_rooms = new Dictionary<int, gs_room>();
	int m_last_userid = 0;
	int m_last_charid = 100;
	int m_last_zone_id = 0;

	public lidgren_gs(int _port) : base(_port, "gs")
	{
	}

	// An account that another device made, holding a nickname.
	public void add_account(string _account_name, string _nickname)
	{
		lock (m_lock)
		{
			account(_account_name)._nickname = _nickname;
		}
	}

	public gs_account get_account(string _account_name)
	{
		lock (m_lock)
		{
			gs_account a;
			return m_accounts.TryGetValue(_account_name, out a) ? a : null;
		}
	}

	gs_account account(string _account_name)
	{
		gs_account a;
		if (!m_accounts.TryGetValue(_account_name, out a))
		{
			a = new gs_account();
			a._userid = ++m_last_userid;
			a._account_name = _account_name;
			a._char._charid = ++m_last_charid;
			m_accounts.Add(_account_name, a);
		}
		return a;
	}

	// Network.send_auth_req_ (1), reconnect_gs (2), recovery_connect_gs (4): the access type, the
	// account and password; gs_change_connect_gs (3) puts the user id and auth key first.
	protected override void on_approval(NetConnection _conn, IPEndPoint _client_ep, NetIncomingMessage _hail)
	{
		byte access_type = _hail.ReadByte();
		if (3 == access_type)
		{
			_hail.ReadInt32();
			_hail.ReadInt32();
		}
		gs_account a = account(_hail.ReadString());
		a._conn = _conn;
		a._ep = _client_ep;
		m_by_conn[_conn] = a;
	}

	protected override void on_connected(NetConnection _conn)
	{
		gs_account a = m_by_conn[_conn];

		MPT_GU_AUTH_NOTIFY auth = new MPT_GU_AUTH_NOTIFY();
		auth._failcode = 0;
		auth._gs_code = 1;
		auth._database_code = 1;
		NetOutgoingMessage om = create_msg(eMobilePid.MPID_GU_AUTH_NOTIFY);
		auth.write(om);
		send(_conn, om);

		MPT_GU_CHAR_LOBBY_DATA_NOTIFY lobby = new MPT_GU_CHAR_LOBBY_DATA_NOTIFY();
		lobby._st_buddy = new st_buddy();
		lobby._st_buddy._account_name = a._account_name;
		lobby._st_buddy._userid = a._userid;
		lobby._st_buddy._gold = a._gold;
		lobby._st_buddy._coin = a._coin;
		lobby._st_buddy._latest_update_char_id = a._char._charid;
		lobby._st_buddy._slot_charid_list = new List<int> { a._char._charid };
		lobby._st_buddy._data0 = a._data0;
		lobby._st_buddy._nickname = a._nickname;
		lobby._st_buddy._b_nickname_registered = 0 < a._nickname.Length;
		lobby._st_char_data_list = new List<st_char_data> { a._char };
		lobby._next_pvp_rank_calc_timed = DateTime.Now;
		lobby._next_wave_rank_calc_timed = DateTime.Now;
		om = create_msg(eMobilePid.MPID_GU_CHAR_LOBBY_DATA_NOTIFY);
		lobby.write(om);
		send(_conn, om);
	}

	protected override void on_disconnected(NetConnection _conn)
	{
		gs_account a;
		if (m_by_conn.TryGetValue(_conn, out a))
		{
			m_by_conn.Remove(_conn);
			leave_room(a);
		}
	}

	protected override void on_data(NetConnection _conn, short _pid, NetIncomingMessage _im)
	{
		gs_account a;
		if (!m_by_conn.TryGetValue(_conn, out a))
		{
			return;
		}
		NetOutgoingMessage om;
		switch (_pid)
		{
		case (short)ePrivateProtocol.client_send_all_client_request:
		case (short)ePrivateProtocol.client_send_multi_client_request:
		{
			// the sender, [the receivers,] then the packet for them
			int sender = _im.ReadInt32();
			List<int> to = null;
			if ((short)ePrivateProtocol.client_send_multi_client_request == _pid)
			{
				to = new List<int>();
				for (int n = _im.ReadByte(); 0 < n; --n)
				{
					to.Add(_im.ReadInt32());
				}
			}
			byte[] packet = _im.ReadBytes(_im.LengthBytes - _im.PositionInBytes);
			if (null == a._room)
			{
				return;
			}
			foreach (gs_account m in a._room._members)
			{
				if (m != a && (null == to || to.Contains(m._char._charid)))
				{
					om = create_msg(eMobilePid.MPID_GU_RELAY_PACKET);
					om.Write(sender);
					om.Write(packet);
					send(m._conn, om);
				}
			}
			return;
		}
		}

		switch ((eMobilePid)_pid)
		{
		case eMobilePid.MPID_UG_UPDATE_USER_REQ:
		{
			MPT_UG_UPDATE_USER_REQ req = new MPT_UG_UPDATE_USER_REQ();
			req.read(_im);
			if (null != req._st_update_user_status)
			{
				if (!req._st_update_user_status.is_gold_empty())
				{
					a._gold = req._st_update_user_status._gold;
				}
				if (!req._st_update_user_status.is_coin_empty())
				{
					a._coin = req._st_update_user_status._coin;
				}
			}
			if (0 == req._dataindex && null != req._data)
			{
				a._data0 = req._data;
			}
			a._user_updates++;
			MPT_GU_UPDATE_USER_REP rep = new MPT_GU_UPDATE_USER_REP();
			rep._dataindex = req._dataindex;
			om = create_msg(eMobilePid.MPID_GU_UPDATE_USER_REP);
			rep.write(om);
			send(_conn, om);
			break;
		}
		case eMobilePid.MPID_UG_UPDATE_CHAR_REQ:
		{
			MPT_UG_UPDATE_CHAR_REQ req = new MPT_UG_UPDATE_CHAR_REQ();
			req.read(_im);
			if (0 == req._dataindex)
			{
				a._char._data0 = req._data;
			}
			else if (1 == req._dataindex)
			{
				a._char._data1 = req._data;
			}
			else if (2 == req._dataindex)
			{
				a._char._data2 = req._data;
			}
			a._char_update_id = req._charid;
			a._char_updates++;
			MPT_GU_UPDATE_CHAR_REP rep = new MPT_GU_UPDATE_CHAR_REP();
			rep._charid = req._charid;
			rep._dataindex = req._dataindex;
			om = create_msg(eMobilePid.MPID_GU_UPDATE_CHAR_REP);
			rep.write(om);
			send(_conn, om);
			break;
		}
		case eMobilePid.MPID_UG_CREATE_NEW_CHAR_REQ:
		{
			MPT_UG_CREATE_NEW_CHAR_REQ req = new MPT_UG_CREATE_NEW_CHAR_REQ();
			req.read(_im);
			a._char = req._st_char_data;
			a._char._charid = ++m_last_charid;
			MPT_GU_CREATE_NEW_CHAR_REP rep = new MPT_GU_CREATE_NEW_CHAR_REP();
			rep._charid = a._char._charid;
			om = create_msg(eMobilePid.MPID_GU_CREATE_NEW_CHAR_REP);
			rep.write(om);
			send(_conn, om);
			break;
		}
		case eMobilePid.MPID_UG_LOAD_CHAR_REQ:
		{
			MPT_GU_LOAD_CHAR_REP rep = new MPT_GU_LOAD_CHAR_REP();
			rep._st_char_data = a._char;
			om = create_msg(eMobilePid.MPID_GU_LOAD_CHAR_REP);
			rep.write(om);
			send(_conn, om);
			break;
		}
		case eMobilePid.MPID_UG_NICKNAME_REGISTER_REQ:
		{
			MPT_UG_NICKNAME_REGISTER_REQ req = new MPT_UG_NICKNAME_REGISTER_REQ();
			req.read(_im);
			MPT_GU_NICKNAME_REGISTER_REP rep = new MPT_GU_NICKNAME_REGISTER_REP();
			rep._nickname = req._nickname;
			rep._e_result_code = MPT_GU_NICKNAME_REGISTER_REP.e_result_code.e_succeed;
			foreach (gs_account other in m_accounts.Values)
			{
				if (other != a && other._nickname == req._nickname)
				{
					rep._e_result_code = MPT_GU_NICKNAME_REGISTER_REP.e_result_code.e_duplicated_name;
				}
			}
			if (MPT_GU_NICKNAME_REGISTER_REP.e_result_code.e_succeed == rep._e_result_code)
			{
				a._nickname = req._nickname;
			}
			om = create_msg(eMobilePid.MPID_GU_NICKNAME_REGISTER_REP);
			rep.write(om);
			send(_conn, om);
			break;
		}
		case eMobilePid.MPID_UG_ZONE_LIST_REQ:
		{
			MPT_UG_ZONE_LIST_REQ req = new MPT_UG_ZONE_LIST_REQ();
			req.read(_im);
			MPT_GU_ZONE_LIST_REP rep = new MPT_GU_ZONE_LIST_REP();
			rep._world_code = req._world_code;
			rep._page = 0;
			rep._total_page = 1;
			rep._st_zone_vec = new List<st_zone>();
			foreach (gs_room room in m_rooms.Values)
			{
				if (req._world_code < 0 || req._world_code == room._zone._world_code)
				{
					rep._st_zone_vec.Add(room._zone);
				}
			}
			om = create_msg(eMobilePid.MPID_GU_ZONE_LIST_REP);
			rep.write(om);
			send(_conn, om);
			break;
		}
		case eMobilePid.MPID_UG_CREATE_ZONE_REQ:
		{
			MPT_UG_CREATE_ZONE_REQ req = new MPT_UG_CREATE_ZONE_REQ();
			req.read(_im);
			leave_room(a);
			gs_room room = new gs_room();
			room._zone._zone_id = ++m_last_zone_id;
			room._zone._world_code = req._world_code;
			room._zone._zone_code = req._zone_code;
			room._zone._title = req._title;
			room._zone._max_pc_count = (byte)req._max_char_count;
			room._zone._b_password = !string.IsNullOrEmpty(req._password);
			room._zone._e_zone_mode = req._e_zone_mode;
			room._password = req._password ?? string.Empty;
			a._pc = req._st_pc;
			m_rooms.Add(room._zone._zone_id, room);
			enter_room(a, room);

			MPT_GU_CREATE_ZONE_REP rep = new MPT_GU_CREATE_ZONE_REP();
			rep._zone_id = room._zone._zone_id;
			rep._charid = a._char._charid;
			om = create_msg(eMobilePid.MPID_GU_CREATE_ZONE_REP);
			rep.write(om);
			send(_conn, om);
			break;
		}
		case eMobilePid.MPID_UG_ZONE_JOIN_REQ:
		{
			MPT_UG_ZONE_JOIN_REQ req = new MPT_UG_ZONE_JOIN_REQ();
			req.read(_im);
			gs_room room;
			MPT_GU_ZONE_JOIN_REP rep = new MPT_GU_ZONE_JOIN_REP();
			rep._charid = a._char._charid;
			rep._zone_id = req._zone_id;
			if (!m_rooms.TryGetValue(req._zone_id, out room))
			{
				rep._failcode = 1;
			}
			else if (room._password != (req._password ?? string.Empty))
			{
				rep._failcode = 2;
			}
			else if (room._zone._max_pc_count <= room._members.Count)
			{
				rep._failcode = 3;
			}
			if (0 != rep._failcode)
			{
				om = create_msg(eMobilePid.MPID_GU_ZONE_JOIN_REP);
				rep.write(om);
				send(_conn, om);
				break;
			}
			leave_room(a);
			a._pc = req._st_pc;
			List<gs_account> others = new List<gs_account>(room._members);
			enter_room(a, room);
			rep._host_charid = room._host_charid;
			rep._e_zone_mode = room._zone._e_zone_mode;
			rep._max_pc_count = room._zone._max_pc_count;
			rep._selected_team_index = 0;
			om = create_msg(eMobilePid.MPID_GU_ZONE_JOIN_REP);
			rep.write(om);
			send(_conn, om);
			foreach (gs_account m in others)
			{
				send(m._conn, create_pc_notify(a));
				send(_conn, create_pc_notify(m));
			}
			break;
		}
		case eMobilePid.MPID_UG_ZONE_EXIT:
		{
			_im.ReadInt32();
			leave_room(a);
			break;
		}
		}
	}

	void enter_room(gs_account _a, gs_room _room)
	{
		if (0 == _room._members.Count)
		{
			_room._host_charid = _a._char._charid;
			_room._zone._host_account_name = _a._account_name;
		}
		_room._members.Add(_a);
		_room._zone._cur_pc_count = (byte)_room._members.Count;
		_a._room = _room;
	}

	// The leaver and those left hear of it; those left hear of a new host when the host left. An
	// empty room is gone.
	void leave_room(gs_account _a)
	{
		gs_room room = _a._room;
		if (null == room)
		{
			return;
		}
		_a._room = null;
		List<gs_account> told = new List<gs_account>(room._members);
		room._members.Remove(_a);
		room._zone._cur_pc_count = (byte)room._members.Count;
		foreach (gs_account m in told)
		{
			NetOutgoingMessage om = create_msg(eMobilePid.MPID_GU_ZONE_EXIT_NOTIFY);
			om.Write(_a._char._charid);
			send(m._conn, om);
		}
		if (0 == room._members.Count)
		{
			m_rooms.Remove(room._zone._zone_id);
			return;
		}
		if (room._host_charid == _a._char._charid)
		{
			room._host_charid = room._members[0]._char._charid;
			room._zone._host_account_name = room._members[0]._account_name;
			foreach (gs_account m in room._members)
			{
				NetOutgoingMessage om = create_msg(eMobilePid.MPID_GU_HOST_CHANGE_NOTIFY);
				om.Write(room._host_charid);
				send(m._conn, om);
			}
		}
	}

	// Tells of a member: its character as it entered the room, and its address for a direct link.
	NetOutgoingMessage create_pc_notify(gs_account _m)
	{
		MPT_GU_CREATE_PC_NOTIFY notify = new MPT_GU_CREATE_PC_NOTIFY();
		notify._charid = _m._char._charid;
		notify._b_connect = true;
		notify._st_pc = _m._pc;
		notify._st_peer = new st_peer();
		notify._st_peer._net_id = _m._char._charid;
		notify._st_peer._external_addr = _m._ep;
		notify._st_peer._internal_addr = _m._ep;
		notify._team_index = 0;
		NetOutgoingMessage om = create_msg(eMobilePid.MPID_GU_CREATE_PC_NOTIFY);
		notify.write(om);
		return om;
	}
}
