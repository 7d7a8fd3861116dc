/*
 * Wraps one Lidgren NetServer that this client uses both to dial out to an entry server and a game
 * server and to accept or open direct links with other players' clients. Init must run first: it
 * starts the socket and builds the hail payload that every connect request and every approval
 * carries. Process drains incoming messages, keeps the es, gs and peer connection fields current,
 * and hands data packets to parsing, which decodes them and calls the matching mgr_network
 * callback. Outgoing requests start with a 16-bit packet id and go through send_msg, which
 * consults packet_transaction before sending, while parsing releases the id of every packet that
 * arrives.
 */
using UnityEngine;
using Lidgren.Network;

using PreviewLabs;
using System;
using System.Data;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text;

using qualalio;


/// <summary>
/// Instance state belongs to one session, but _st_pos and _st_dir are static and so shared by every
/// instance. End followed by Init recreates the socket and peer table on the same object, which is
/// how reconnect_gs restarts without a new Network.
/// </summary>
public class Network
{
	//-------------------------------------------------------------------------------------------
	// Member variables
	//-------------------------------------------------------------------------------------------
	private string m_app_identifier		= "APP_IDENTIFIER_PLACEHOLDER";	// LidgrenDLL.Start 의 app unique string 이 일치해야 통신이됨
	private string m_obj_name			= "client";					// peer_to_peer SenderConnection.RemoteHailMessage.ExtractString 확인 및 peer 생성시 peer 의 Connection 체크
	private int m_es_access_port		= 10202;
	/// <summary>
	/// Zero means Init leaves the configured port unset, so the socket binds whatever port the OS
	/// hands out; Init reads the real port back from m_server.Port when it builds the hail.
	/// </summary>
	private int m_local_port			= 0;
	/// <summary>
	/// Stays -1 until a create-zone or zone-join reply arrives from the game server. It is written
	/// into peer approvals, NAT connect payloads and relay headers, so other clients identify this
	/// one by it.
	/// </summary>
	private int m_self_charid			= -1;
	/// <summary>
	/// Set from the buddy data in the character lobby notify in parsing; -1 before that notify
	/// arrives.
	/// </summary>
	private int m_self_userid			= -1;

	/// <summary>
	/// Game server address used by every login-style connect. gs_change_connect_gs overwrites it,
	/// so later reconnect_gs and recovery_connect_gs calls go to the new server rather than the
	/// first one.
	/// </summary>
	public System.Net.IPEndPoint m_gs_access_ep;
	/// <summary>
	/// Shared between sending and receiving: send_msg drops a message while its packet id is
	/// blocked, and parsing releases the id of each packet received before dispatching it.
	/// </summary>
	public packet_transaction m_packet_transaction = new packet_transaction();

	/// <summary>
	/// One socket serves every role: it connects out to the servers and to peers, and it also
	/// accepts incoming peer connections.
	/// </summary>
	NetServer m_server;
	NetConnection m_to_es_connection	= null;	// entry server connection
	/// <summary>
	/// Kept apart from m_to_es_connection so the Connected handler in Process can accept an es hail
	/// only from the very connection Connect_es opened.
	/// </summary>
	NetConnection m_es_connecting		= null;	// entry server connection requested by Connect_es
	NetConnection m_to_gs_connection	= null;	// game server connection

	/// <summary>
	/// Peers keyed by character id. An entry must already exist before a direct connection from
	/// that character is accepted; entries are removed on peer disconnect and zone exit, and the
	/// whole table is cleared on start notify, on leaving the zone and by Init.
	/// </summary>
	public System.Collections.Generic.Dictionary<int, peer> m_peer_dic;
	/// <summary>
	/// Static scratch vectors reused by the position, skill and state handlers in parsing; each
	/// such packet overwrites them just before its callback runs.
	/// </summary>
	public static st_vec _st_pos;
	public static st_vec _st_dir;


	//-------------------------------------------------------------------------------------------
	// Functions
	//-------------------------------------------------------------------------------------------
	string GetMacAddress() {
		// Builds the MAC of only the first adapter the OS lists, because the loop breaks after
		// one, as upper-case hex byte pairs joined by hyphens: bytes 0A, 1B, 2C give 0A-1B-2C.
		// With no adapters, or a first adapter whose address has no bytes, the result is an empty
		// string, which GetUUID treats as missing.
		log("GetMacAddress()");
		IPGlobalProperties   computerProperties   = IPGlobalProperties.GetIPGlobalProperties();
		NetworkInterface[]   nics   = NetworkInterface.GetAllNetworkInterfaces();
		string macAddresses = string.Empty;
		log("Mac addr Count : " + nics.Length );
		foreach (NetworkInterface adapter in nics) {
			PhysicalAddress address = adapter.GetPhysicalAddress();
			byte[] bytes = address.GetAddressBytes();
			for (int i = 0; i < bytes.Length; i++) {
				macAddresses += string.Format( "{0}", bytes[i].ToString("X2") );

				// The hyphen goes between bytes only, never after the last one, so a six-byte
				// address yields 17 characters.
				if (i != bytes.Length - 1) { macAddresses += "-"; }
			}
			break;
		}
		log("Mac Addr : " + macAddresses );

		return macAddresses;
	}

	/// <summary>
	/// Returns Unity's device identifier unchanged; logging it is the only extra work.
	/// </summary>
	private string GetIMIE()
	{	
		log("DUID : " + SystemInfo.deviceUniqueIdentifier);
		return SystemInfo.deviceUniqueIdentifier;
	}

	/// <summary>
	/// Picks the first non-empty id from a fallback chain: the native plugin id, then the first
	/// adapter MAC, then Unity's device identifier, and finally a fixed text, so the result is
	/// never null or empty. Connect_es sends this value to the entry server and may also use its
	/// first 20 characters as the account id.
	/// </summary>
	public string GetUUID()
	{
		string uuid = mgr_wrap_native.singleton.get_unique_id();
		// Null and empty are both treated as missing at each step, so an empty native id falls
		// through to the MAC lookup, and an empty MAC falls through to the device identifier.
		if(uuid == null || uuid.Length <= 0) {
			uuid = GetMacAddress();
		}

		if(uuid == null || uuid.Length <= 0) {
			log("PMID is null..!!!");
			uuid = GetIMIE();
		}

		if(uuid == null || uuid.Length <= 0) {
			uuid = "uuid is not detected!!";
		}

		return uuid;
	}

	/// <summary>
	/// Rebuilt on every Init: the bound local endpoint followed by m_obj_name. Every outgoing
	/// connect and every approval writes it first, and the Connected branch of Process reads the
	/// same two fields back from the remote side in that order.
	/// </summary>
	private NetOutgoingMessage m_hail_msg = null;
	private mgr_network m_mgr_net;
	public string m_account_name;
	public string m_account_pwd;
	public int _reconnect_try_count;
	/// <summary>
	/// Database code taken from the last auth notify in parsing; -1 until one arrives.
	/// </summary>
	int _current_access_databse_code = -1;
	
	public int database_code { get { return _current_access_databse_code; } }
	/// <summary>
	/// Returns -1 when there is no game server connection; otherwise the connection's _netid
	/// narrowed to short.
	/// </summary>
	public short _current_acccess_gs_code { get { if(m_to_gs_connection == null) return (-1); return (short)m_to_gs_connection._netid; } }
	public int _self_charid { get { return m_self_charid; } }
	public int _self_userid { get { return m_self_userid; } }
	static long m_conn_id = 0;
	public string mac_address = string.Empty;

	/// <summary>
	/// network system init with mgr_network callback functions..
	/// </summary>
	/// <param name="p_mgr_net">"mgr_network callback functions..."</param>
	public void Init(mgr_network p_mgr_net)
	{
		// Creates a fresh configuration, a new empty peer dictionary and a new NetServer on each
		// call, so calling it again, as reconnect_gs and recovery_connect_gs do, discards every
		// known peer. The hail has to be built after Start because only then does m_server.Port
		// hold the port actually bound.
		log("Network.Init()");
		NetPeerConfiguration NPC = new NetPeerConfiguration(m_app_identifier);
		m_peer_dic = new System.Collections.Generic.Dictionary<int, peer>();

		if (0 < m_local_port) { NPC.Port = m_local_port; } // server & client

		// Binds to the address Unity reports for this player; IPAddress.Parse throws if that
		// string is not a valid address, and Init stops before the socket exists.
		NPC.LocalAddress		= System.Net.IPAddress.Parse(UnityEngine.Network.player.ipAddress);
		// A connection silent for 15 seconds times out and reaches Process as a Disconnected
		// status; pings every 5 seconds keep idle links alive.
		NPC.ConnectionTimeout	= 15.0f;
		NPC.PingInterval		= 5.0f;

		// With approval enabled an incoming connection waits until Process calls Approve on it;
		// NAT introduction success has to be enabled or the hole-punching branch of Process never
		// receives anything.
		NPC.SetMessageTypeEnabled(NetIncomingMessageType.ConnectionApproval, true);
		NPC.SetMessageTypeEnabled(NetIncomingMessageType.NatIntroductionSuccess, true);

		// Clears blocked packet ids left from an earlier session before any send can consult them.
		m_packet_transaction.clear();

		m_server = new NetServer(NPC);
		m_mgr_net = p_mgr_net;
		m_server.Start();

		m_hail_msg = m_server.CreateMessage();
		// Uses the configured local address with the port the socket actually bound, so a
		// configured port of 0 appears here as whatever ephemeral port Start picked.
		System.Net.IPEndPoint ep = new System.Net.IPEndPoint(NPC.LocalAddress, m_server.Port);
		m_hail_msg.Write(ep);
		m_hail_msg.Write(m_obj_name);

		log(" Local bind addr is " + ep.ToString());
	}

	/// <summary>
	/// Opens the entry server connection with a payload of hail, device id and an account id. When
	/// the id argument is null or empty the account id is the device id cut to at most 20
	/// characters: a 36-character id sends its first 20, a 12-character id goes whole. The pending
	/// connection is kept in m_es_connecting and becomes m_to_es_connection only when Process sees
	/// Connected with an es hail.
	/// </summary>
	public void Connect_es(string _kakao_id)
	{
		Debug.Log("Network.Connect_es()");
		// request entry server
		NetOutgoingMessage _result_om = m_server.CreateMessage();
		if(_result_om == null){
			Debug.Log("Connect_es : _result_om = null");
		}

		string uuid = GetUUID();

		// Writing the hail into this message appends its contents, so the entry server reads the
		// local endpoint and name before the device id and the account id.
		_result_om.Write(m_hail_msg);
		_result_om.Write(uuid);
		
		// A non-empty id argument always wins over the device id.
		if( string.IsNullOrEmpty( _kakao_id)){
			if( uuid.Length >= 20){
				_result_om.Write( uuid.Substring( 0, 20));
			}
			else{
				_result_om.Write( uuid);
			}
		}
		else{
			_result_om.Write( _kakao_id);
		}

		// Built-in server info is used only when none was loaded earlier; every language case
		// takes the same branch, so the language setting does not change the target.
		if( mgr_resource._server_info == null)
		{
			string p_ver_str = "v1";
			mgr_resource._server_info = new server_info();
			switch(mgr_gui.singleton.m_e_lan_type)
			{
				case e_language_type._e_ko:
				case e_language_type._e_en:
				case e_language_type._e_jp:
				default:
				mgr_resource._server_info._ip = "203.0.113.23";
				mgr_resource._server_info._port = 10102;
				break;
			}
		}

		if (mgr_resource._server_info != null)
		{
			// Connect returns at once; success or failure arrives later through Process as a
			// status change on this connection.
			m_es_connecting = m_server.Connect(mgr_resource._server_info._ip, mgr_resource._server_info._port, _result_om);
			Debug.Log("Connect to ES " + mgr_resource._server_info._ip + ":" + mgr_resource._server_info._port + m_hail_msg.ToString());
		}
		else
		{
			Debug.Log("mgr_resource.singleton._server_info is null !!!");
		}
	}

	/// <summary>
	/// Dials the game server with the hail followed by the caller's login payload; a null endpoint
	/// aborts before any message is created. m_to_gs_connection is assigned here, before the server
	/// answers, which lets the Connected handler accept the gs hail from this connection and also
	/// makes is_gs_connected true as soon as the attempt starts.
	/// </summary>
	void Connect_gs(System.Net.IPEndPoint _ep, NetOutgoingMessage _msg)
	{
		Debug.Log("Network.Connect_gs()");

		// request gameserver
		if(_ep == null){
			Debug.Log("Connect_gs : _ep = null");
			return;
		}
		if(_msg == null){
			Debug.Log("Connect_gs : _msg = null");
		}

		// make full hail_msg
		NetOutgoingMessage _result_om = m_server.CreateMessage();
		if(_result_om == null){
			Debug.Log("Connect_gs : _result_om = null");
		}
		
		// Order matters: the server reads the hail endpoint and name first, then the access-type
		// byte and account fields the caller wrote.
		_result_om.Write(m_hail_msg);
		_result_om.Write(_msg);

		m_to_gs_connection = m_server.Connect(_ep, _result_om);
		Debug.Log("Connect to GS " + _ep.Address.ToString() + ":" + _ep.Port.ToString() + _result_om.ToString());
	}


	/// <summary>
	/// Disconnects every live connection, clears the server references and shuts the socket down;
	/// the peer dictionary is not cleared here, but the next Init replaces it. Because the
	/// references are already null, a later Disconnected status for those connections no longer
	/// matches them in Process and raises no es or gs callback.
	/// </summary>
	public void End() 
	{
		log("Network.End()");

		foreach(NetConnection conn in m_server.Connections)
		{
			conn.Disconnect("normal_exit_process");
		}
		m_to_es_connection  = null;
		m_to_gs_connection  = null;
		m_is_connected_es	= false;
		// Shutdown comes after the per-connection disconnects, so each remote side is given a
		// reason before the socket closes.
		m_server.Shutdown(string.Empty);
	}

	public bool m_is_connected_es;
	public bool is_es_connected()
	{
		return m_is_connected_es;
	}

	/// <summary>
	/// True from the moment Connect_gs starts an attempt until a Disconnected status for that
	/// connection or End clears it, so it does not by itself mean the handshake finished.
	/// </summary>
	public bool is_gs_connected()
	{
		return null != m_to_gs_connection;
	}

	/// <summary>
	/// Reads the saved id, auto-login flag and password; the defaults are a guest id, no auto-login
	/// and an empty password, and the access address always comes back empty. The id and flag live
	/// in the PreviewLabs store while the password lives in Unity's own PlayerPrefs, so both stores
	/// must stay in step.
	/// </summary>
	public st_prefs_account load_st_prefs_account() 
	{
		st_prefs_account _st_prefs_account;
		_st_prefs_account._access_address = string.Empty;
		_st_prefs_account._id				= PreviewLabs.PlayerPrefs.GetString("lanveza_diablo_account_id", "guest");
		_st_prefs_account._b_auto_access	= PreviewLabs.PlayerPrefs.GetBool("lanveza_diablo_auto_access", false);
		_st_prefs_account._pwd				= UnityEngine.PlayerPrefs.GetString("lanveza_diablo_account_pwd", string.Empty);
		
		log( "load_st_prefs_account(" + _st_prefs_account._id + ", " + _st_prefs_account._b_auto_access + ")");
		return _st_prefs_account;
	}

	/// <summary>
	/// Writes to both stores and persists each right away, Flush for the PreviewLabs store and Save
	/// for Unity's, so an abrupt exit after this call keeps both halves.
	/// </summary>
	public void save_st_prefs_account( st_prefs_account _st_prefs_account )
	{
		log( "save_st_prefs_account(" + _st_prefs_account._id + ", " + _st_prefs_account._b_auto_access + ")");
		PreviewLabs.PlayerPrefs.SetString("lanveza_diablo_account_id", _st_prefs_account._id);
		PreviewLabs.PlayerPrefs.SetBool("lanveza_diablo_auto_access", _st_prefs_account._b_auto_access);
		PreviewLabs.PlayerPrefs.Flush();
		
		UnityEngine.PlayerPrefs.SetString("lanveza_diablo_account_pwd", _st_prefs_account._pwd );
		UnityEngine.PlayerPrefs.Save();
	}


	/// <summary>
	/// Starts a message with the packet id as a 16-bit integer. send_msg peeks exactly this leading
	/// Int16, and the receiving parsing reads it back as an unsigned 16-bit value, which is the
	/// same bit pattern for ids below 32768.
	/// </summary>
	public NetOutgoingMessage create_msg(eMobilePid _e_pid)
	{
		// create packet
		Int16 _int16_val = (Int16)_e_pid;
		NetOutgoingMessage om = m_server.CreateMessage();
		om.Write(_int16_val);
		
		return om;
	}

	/// <summary>
	/// Both single-game calls only change packet_transaction state; nothing is sent on the network.
	/// </summary>
	public void enter_single_game()
	{
		m_packet_transaction.enter_single_game();
	}

	public void exit_single_game()
	{
		m_packet_transaction.exit_single_game();
	}

	/// <summary>
	/// Drains every queued message in one call, so connection callbacks and packet handlers all run
	/// synchronously on the caller's thread inside this loop. Diagnostic messages are only logged,
	/// status changes update the es, gs and peer state, data goes to parsing, and NAT introductions
	/// start peer connects.
	/// </summary>
	public void Process()
	{
		NetIncomingMessage im;
		while ((im = m_server.ReadMessage()) != null) 
		{
			log( im.MessageType.ToString() );
			switch (im.MessageType) 
			{
			// Library diagnostics of each level carry a single string and are only logged.
			case NetIncomingMessageType.ErrorMessage:
			{
				log( im.ReadString() );
				break;
			}
			case NetIncomingMessageType.WarningMessage:
			{	
				log( im.ReadString() );
				break;
			}
			case NetIncomingMessageType.VerboseDebugMessage:
			{
				log( im.ReadString() );
				break;
			}
			case NetIncomingMessageType.DebugMessage:
			{
				log( im.ReadString() );
				break;
			}
			case NetIncomingMessageType.StatusChanged:
			{
				// A status message carries the new status as one byte followed by a reason string;
				// the reason is passed on to the disconnect callbacks.
				NetConnectionStatus status = (NetConnectionStatus)im.ReadByte();

				string statusMessage = im.ReadString();
				log( "statusMessage : " + statusMessage );
				
				switch(status)
				{
				// Every initiation is approved. Once a game server connection exists, any other
				// connection is answered with the hail plus this client's character id, which the
				// peer's Connected handler reads as remote_charid; the game server itself, and
				// every connection before login, get the bare hail.
				case NetConnectionStatus.ReceivedInitiation:
				{
					if( null != m_to_gs_connection )
					{
						if( m_to_gs_connection != im.SenderConnection)
						{
							NetOutgoingMessage resp = m_server.CreateMessage();
							resp.Write(m_hail_msg);
							resp.Write(m_self_charid);
							im.SenderConnection.Approve(resp);
						}
						else
							im.SenderConnection.Approve(m_hail_msg);
					}
					else
						im.SenderConnection.Approve(m_hail_msg);
					break;
				}
				case NetConnectionStatus.Connected:
				{
					// Validates the remote hail step by step, checking that it exists, that
					// endpoint bytes remain and that name bytes remain, and drops the connection
					// at the first failure; the read order mirrors how m_hail_msg is written in
					// Init.
					log("Connection Recv");

					//　Hail Message가 없으면 접속을 종료한다.
					if(im.SenderConnection.RemoteHailMessage == null)
					{
						im.SenderConnection.Disconnect(string.Empty);
						break;
					}

					//　Hail Message의 크기가 너무 작으면 접속을 종료한다.
					if(im.SenderConnection.RemoteHailMessage.LengthBytes - im.SenderConnection.RemoteHailMessage.PositionInBytes <= 0)
					{
						im.SenderConnection.Disconnect(string.Empty);
						break;
					}

					// The endpoint is read only to move past it; the name that follows decides the
					// role.
					IPEndPoint ep = im.SenderConnection.RemoteHailMessage.ReadIPEndpoint();

					//　Hail Message의 크기가 너무 작으면 접속을 종료한다.
					if(im.SenderConnection.RemoteHailMessage.LengthBytes - im.SenderConnection.RemoteHailMessage.PositionInBytes <= 0)
					{
						im.SenderConnection.Disconnect(string.Empty);
						break;
					}

					// The remote name selects the role in the switch below; a name other than es,
					// gs or client matches no case and goes straight to OnConnect with charid 0.
					string remote_obj_name = im.SenderConnection.RemoteHailMessage.ReadString();

					// es / gs 는 이 클라이언트가 직접 요청한 접속만 인정한다.
					if( ("es" == remote_obj_name && im.SenderConnection != m_es_connecting) ||
					    ("gs" == remote_obj_name && im.SenderConnection != m_to_gs_connection) )
					{
						im.SenderConnection.Disconnect(string.Empty);
						break;
					}
					
					// Stays 0 for servers; only the client case fills it from the hail.
					int remote_charid = 0;
					
					switch(remote_obj_name)
					{
					case "es" :
						m_to_es_connection = im.SenderConnection;
						log( "EntryServer Connected" );
						break;
					case "gs" :
						// A successful game server connect resets the retry counter that
						// reconnect_gs increments.
						_reconnect_try_count = 0;
						m_to_gs_connection = im.SenderConnection;
						log( "GameServer Connected" );
						break;
					case "client" :
					{
						log( "Client Connected" );
						
						//　Hail Message의 크기가 너무 작으면 접속을 종료한다.
						if(im.SenderConnection.RemoteHailMessage.LengthBytes - im.SenderConnection.RemoteHailMessage.PositionInBytes <= 0)
						{
							im.SenderConnection.Disconnect("1");
							break;
						}

						// A peer appends its character id after the hail. The break statements
						// inside this case only leave the name switch, so OnConnect below still
						// runs after each rejection: with charid 0 when the id is missing, and
						// with the read id when that character has no dictionary entry.
						remote_charid = im.SenderConnection.RemoteHailMessage.ReadInt32();
						if( false == m_peer_dic.ContainsKey( remote_charid ) )
						{
							im.SenderConnection.Disconnect("2 charid[" + remote_charid + "]");
						}
						else
						{
							log( "Peer Connected [ charid : " + remote_charid + " ]" );
						
							peer _peer;
							if( true == m_peer_dic.TryGetValue( remote_charid, out _peer ) )
							{
								// A peer that already holds a connection keeps it, and the newer
								// connection is dropped, so each peer has at most one direct link.
								if( null != _peer._to_peer_connection )
								{
									im.SenderConnection.Disconnect("p2p Connection established before");
								}
								else
								{
									log( "p2p connected : ep[" + im.SenderEndpoint + "]" );
									// Stores the endpoint the packets actually came from, which
									// send paths and later checks use for this peer.
									_peer._to_peer_connection = im.SenderConnection;
									_peer._st_peer._external_addr = im.SenderEndpoint;
								}
							}
						}
							
						break;
					}
					}

					// Called for every name after the switch, including the cases where the
					// connection was just refused above.
					m_mgr_net.OnConnect( remote_obj_name, remote_charid );
					break;
				}
				case NetConnectionStatus.RespondedConnect:
				{
					break;
				}
				case NetConnectionStatus.Disconnected:
				{
					// Disconnects are matched by connection reference: entry server first, then
					// game server, then a scan of the peers; a connection matching none of them is
					// ignored.
					if( m_to_es_connection == im.SenderConnection)
					{
						log( "EntryServer Disconnected" );
						m_to_es_connection = null;
						m_is_connected_es = false;
						m_mgr_net.OnDisconnect("es", statusMessage, 0);
					}
					else if( m_to_gs_connection == im.SenderConnection)
					{
						// The reference is cleared before the check, so is_gs_connected turns
						// false even when no callback is raised; the gs disconnect callback is
						// skipped when the connection's _netid is -1.
						m_to_gs_connection = null;
						if( im.SenderConnection._netid != -1)
						{
							log( "GameServer Disconnected" );
							m_mgr_net.OnDisconnect("gs", statusMessage, 0);
						}
					}
					else
					{
						foreach ( KeyValuePair<int, peer> _m_peer_dic_elem in m_peer_dic)
						{
							if( _m_peer_dic_elem.Value._to_peer_connection == im.SenderConnection)
							{
								log( "Peer Disconnected [ charid : " + _m_peer_dic_elem.Key + " ]" );
								// Removing inside the foreach works only because the loop breaks
								// right away; continuing would make the enumerator throw on its
								// next step.
								m_peer_dic.Remove( _m_peer_dic_elem.Key );
								m_mgr_net.OnDisconnect("client", statusMessage, _m_peer_dic_elem.Key);
								break;
							}
						}
					}
						
					break;
				}
				}
				break;
			}

			case NetIncomingMessageType.UnconnectedData:
			{
				log( "Recv Unconnected Data remote_ep is " + im.SenderEndpoint );
				break;
			}

			case NetIncomingMessageType.Data:
			{
				parsing( im );
				break;
			}

			case NetIncomingMessageType.NatIntroductionSuccess:
			{
				int charid = 0;
				// The introduction token is the host character id as text; int.Parse throws on
				// anything that is not an integer, and the exception leaves Process.
				charid = int.Parse(im.ReadString());
				log( "NetIncomingMessageType.NatIntroductionSuccess Msg Recv HostCharid[" + charid + "]" );
				
				// An introduction naming this client's own id needs no action.
				if( m_self_charid == charid )
				{

				}
				else
				{
					peer _peer;
					if( m_peer_dic.TryGetValue( charid, out _peer) )
					{
						// Connects only when no attempt to this endpoint was recorded yet,
						// comparing endpoints by their string form. A first introduction from
						// endpoint A connects and records A, a repeat from A is ignored, and a
						// later one from B connects again and replaces A.
						if( null == _peer._peer_connecting_ep || _peer._peer_connecting_ep.ToString() != im.SenderEndpoint.ToString())
						{
							NetOutgoingMessage resp = m_server.CreateMessage();
							resp.Write(m_hail_msg);
							resp.Write(m_self_charid);
							// The connect payload is the hail plus this client's character id, the
							// same shape the peer's Connected handler expects.
							m_server.Connect(im.SenderEndpoint, resp);

							_peer._peer_connecting_ep = im.SenderEndpoint;
							log("HolePunching succeed : [ charid : " + im.SenderEndpoint + " ]... Connecting p2p to endpoint");
						}

					}
				}
				break;
			}

			}
		}
	}


	public void log(string msg)
	{
		mgr_wrap_native.log(msg);
	}


	/// <summary>
	/// Reads the 16-bit packet id, releases its transaction entry, then hands the rest of the
	/// message to the matching mgr_network callback. Most cases deserialize a typed transaction
	/// with read and pass it with the sender connection; a few read fields inline or pass the raw
	/// message so the callback reads the rest. Ids without a case are treated as custom packets
	/// from a directly connected peer.
	/// </summary>
	public void parsing(NetIncomingMessage _im)
	{		
		eMobilePid _e_pid = (eMobilePid)_im.ReadUInt16();
		log(_e_pid.ToString());
		// Released for every received id, known or not, before its handler runs.
		m_packet_transaction.release_tran((Int16)_e_pid);
		switch(_e_pid)
		{
		case eMobilePid.MPID_UG_VALUE_CHECK_ECHO_REQ:
		{
			// The echo and command cases pass the unread message on, so their callbacks read the
			// payload themselves.
			m_mgr_net.OnMPID_GU_VALUE_CHECK_ECHO_REP( _im );
			break;
		}
		case eMobilePid.MPID_UG_CMD_MSG_REQ:
		{
			m_mgr_net.OnMPID_GU_CMD_MSG_REP( _im );
			break;
		}
		case eMobilePid.MPID_EU_GS_ACCESS_DATA_NOTIFY:
		{
			MPT_EU_GS_ACCESS_DATA_NOTIFY _transaction = new MPT_EU_GS_ACCESS_DATA_NOTIFY();
			_transaction.read( _im );
			
			m_mgr_net.OnMPID_EU_GS_ACCESS_DATA_NOTIFY( _im.SenderConnection, _transaction );

			// After the manager has the game server access data, the entry server link is closed;
			// the resulting Disconnected status clears m_to_es_connection and raises the es
			// disconnect callback.
			_im.SenderConnection.Disconnect(string.Empty);
			break;
		}

		case eMobilePid.MPID_GU_AUTH_NOTIFY:
		{
			MPT_GU_AUTH_NOTIFY _transaction = new MPT_GU_AUTH_NOTIFY();
			_transaction.read( _im );
			// Stored before the callback, so database_code already holds the new value inside it.
			_current_access_databse_code = _transaction._database_code;
			m_mgr_net.OnMPID_GU_AUTH_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_CHAR_LOBBY_DATA_NOTIFY:
		{
			MPT_GU_CHAR_LOBBY_DATA_NOTIFY _transaction = new MPT_GU_CHAR_LOBBY_DATA_NOTIFY();
			_transaction.read( _im );
			// m_self_userid is updated before the callback for the same reason, so the handler can
			// read _self_userid.
			m_self_userid = _transaction._st_buddy._userid;
			m_mgr_net.OnMPID_GU_CHAR_LOBBY_DATA_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_CREATE_NEW_CHAR_REP:
		{
			MPT_GU_CREATE_NEW_CHAR_REP _transaction = new MPT_GU_CREATE_NEW_CHAR_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_CREATE_NEW_CHAR_REP( _im.SenderConnection, _transaction );
			break;
		}
		
		case eMobilePid.MPID_GU_LOAD_CHAR_REP:
		{
			MPT_GU_LOAD_CHAR_REP _transaction = new MPT_GU_LOAD_CHAR_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_LOAD_CHAR_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_DELETE_CHAR_REP:
		{
			MPT_GU_DELETE_CHAR_REP _transaction = new MPT_GU_DELETE_CHAR_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_DELETE_CHAR_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_UPDATE_CHAR_REP:
		{
			MPT_GU_UPDATE_CHAR_REP _transaction = new MPT_GU_UPDATE_CHAR_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_UPDATE_CHAR_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_UPDATE_USER_REP:
		{
			MPT_GU_UPDATE_USER_REP _transaction = new MPT_GU_UPDATE_USER_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_UPDATE_USER_REP( _im.SenderConnection, _transaction );
			break;
		}
			
		case eMobilePid.MPID_EU_GS_LIST_REP:
		{
			// Length-prefixed list: an Int32 count followed by that many records; a count of 0
			// yields an empty array, and a negative count makes the array allocation throw.
			int st_gs_status_size = _im.ReadInt32();

			st_gs_status[] _st_gs_status_ary = new st_gs_status[st_gs_status_size];
			for( int i = 0; i < st_gs_status_size; ++i)
			{
				_st_gs_status_ary[i] = new st_gs_status();
				_st_gs_status_ary[i].read( _im );
			}
			m_mgr_net.OnMPID_EU_GS_LIST_REP( _st_gs_status_ary );
			break;
		}

		case eMobilePid.MPID_GU_CREATE_ZONE_REP:
		{
			MPT_GU_CREATE_ZONE_REP _transaction = new MPT_GU_CREATE_ZONE_REP();
			_transaction.read( _im );
			// The reply fixes this client's character id for the zone; relay headers and peer
			// hails use it from now on.
			m_self_charid = _transaction._charid;
			m_mgr_net.OnMPID_GU_CREATE_ZONE_REP( _transaction._zone_id, m_self_charid, _transaction._selected_team_index);
			break;
		}

		case eMobilePid.MPID_GU_ZONE_LIST_REP:
		{
			MPT_GU_ZONE_LIST_REP _transaction = new MPT_GU_ZONE_LIST_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_ZONE_LIST_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_ZONE_JOIN_REP:
		{
			MPT_GU_ZONE_JOIN_REP _transaction = new MPT_GU_ZONE_JOIN_REP();
			_transaction.read( _im );
			int _failcode = _transaction._failcode;
			// The character id is taken whatever _failcode says, before the callback looks at the
			// failure.
			m_self_charid = _transaction._charid;
			m_mgr_net.OnMPID_GU_ZONE_JOIN_REP( _failcode, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_READY_NOTIFY:
		{
			int charid = _im.ReadInt32();
			// The character id comes first, then one byte for the ready flag, matching
			// send_ready_req, which writes 1 for active and 0 otherwise.
			byte _b_ready_button_active = _im.ReadByte();
			m_mgr_net.OnMPID_GU_READY_NOTIFY( charid, _b_ready_button_active);
			break;
		}
		
		case eMobilePid.MPID_GU_START_NOTIFY:
		{
			MPT_GU_START_NOTIFY _transaction = new MPT_GU_START_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_START_NOTIFY( _im.SenderConnection, _transaction );
			// Peers are cleared after the callback, so the handler still sees the dictionary as it
			// was before the start.
			m_peer_dic.Clear();
			break;
		}
		
		case eMobilePid.MPID_GU_CREATE_NPC_NOTIFY:
		{
			int host_charid = _im.ReadInt32();
			int create_packet_idx = _im.ReadInt32();

			st_npc _st_npc = new st_npc();
			_st_npc.read(_im);
			
			m_mgr_net.OnMPID_GU_CREATE_NPC_NOTIFY(host_charid, create_packet_idx, _st_npc);
			break;
		}
		
		case eMobilePid.MPID_GU_CREATE_PC_NOTIFY:
		{
			MPT_GU_CREATE_PC_NOTIFY _transaction = new MPT_GU_CREATE_PC_NOTIFY();
			
			_transaction._st_pc = new st_pc();
			_transaction._st_peer = new st_peer();

			_transaction.read( _im );
			
			m_mgr_net.OnMPID_GU_CREATE_PC_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}
		
		case eMobilePid.MPID_GU_ZONE_EXIT_NOTIFY:
		{
			int _charid = _im.ReadInt32();
			
			peer _peer;
			// Any direct link to the leaving character is closed and its entry removed; the
			// callback runs whether or not that character was a known peer.
			if( m_peer_dic.TryGetValue( _charid, out _peer ) )
			{
				UnityEngine.Debug.Log("eMobilePid.MPID_GU_ZONE_EXIT_NOTIFY " + _charid);
				if( null != _peer._to_peer_connection )
				{
					_peer._to_peer_connection.Disconnect(string.Empty);
				}
				m_peer_dic.Remove(_charid);
				if( m_peer_dic.Count <= 0)
				{
					UnityEngine.Debug.Log("m_peer_dic.Count <= 0 ");
				}
			}
			
			m_mgr_net.OnMPID_GU_ZONE_EXIT_NOTIFY(_charid);

			break;
		}
		
		case eMobilePid.MPID_GU_UPDATE_POSITION_NOTIFY:
		{
			int _charid = _im.ReadInt32();
			// Reads into the shared static vectors, so they hold the values of the latest
			// position, skill or state packet when the callback runs.
			_st_pos.read(_im);
			_st_dir.read(_im);
			
			m_mgr_net.OnMPID_GU_UPDATE_POSITION_NOTIFY(_charid, _st_pos, _st_dir);
			
			break;
		}
		
		case eMobilePid.MPID_GU_SKILL_USE_NOTIFY:
		{
			int _charid = _im.ReadInt32();
			int _skillcode = _im.ReadInt32();
			_st_pos.read(_im);
			_st_dir.read(_im);
			
			m_mgr_net.OnMPID_GU_SKILL_USE_NOTIFY(_charid, _skillcode, _st_pos, _st_dir);
			
			break;
		}
		
		case eMobilePid.MPID_GU_ITEM_USE_NOTIFY:
		{
			int _charid = _im.ReadInt32();
			int _itemcode = _im.ReadInt32();
			
			m_mgr_net.OnMPID_GU_ITEM_USE_NOTIFY(_charid, _itemcode);
			
			break;
		}
		
		case eMobilePid.MPID_GU_STATE_CHANGE_NOTIFY:
		{
			int _charid = _im.ReadInt32();
			int _statecode = _im.ReadInt32();
			_st_pos.read(_im);
			_st_dir.read(_im);
			
			m_mgr_net.OnMPID_GU_STATE_CHANGE_NOTIFY(_charid, _statecode, _st_pos, _st_dir);
			
			break;
		}
		
		case eMobilePid.MPID_GU_DAMAGE_CHANGE_NOTIFY:
		{
			int _charid = _im.ReadInt32();
			int _damage = _im.ReadInt32();
			
			m_mgr_net.OnMPID_GU_DAMAGE_CHANGE_NOTIFY(_charid, _damage);
			
			break;
		}
		
		case eMobilePid.MPID_GU_CHAR_ACT_NOTIFY:
		{
			int _charid = _im.ReadInt32();
			// The act code travels as an Int32 and is cast to eCharActType without a range check.
			eCharActType _act_code = (eCharActType)_im.ReadInt32();
			int _hitter_charid = _im.ReadInt32();
			
			m_mgr_net.OnMPID_GU_CHAR_ACT_NOTIFY(_charid, _act_code, _hitter_charid);
			
			break;
		}

		case eMobilePid.MPID_GU_HOST_CHANGE_NOTIFY:
		{
			int _host_charid = _im.ReadInt32();
		
			m_mgr_net.OnMPID_GU_HOST_CHANGE_NOTIFY( _host_charid);
			break;
		}
		
		case eMobilePid.MPID_GU_NPC_MANAGER_CHANGE_NOTIFY:
		{
			int _prev_charid = _im.ReadInt32();
			int _new_charid = _im.ReadInt32();
		
			m_mgr_net.OnMPID_GU_NPC_MANAGER_CHANGE_NOTIFY( _prev_charid, _new_charid);
			break;
		}
		
		case eMobilePid.MPID_GU_ZONE_ACTIVE_NOTIFY:
		{
			bool _b_active = _im.ReadBoolean();
			m_mgr_net.OnMPID_GU_ZONE_ACTIVE_NOTIFY(_b_active);
			break;
		}

		case eMobilePid.MPID_GU_RELAY_PACKET:
		{
			int send_charid = _im.ReadInt32();
			// Relayed custom packets carry the original sender's character id and a 16-bit custom
			// id; the remaining payload stays in the message for OnCustomPacket to read.
			eCustomPid _custom_pid = (eCustomPid)_im.ReadInt16();
			
			m_mgr_net.OnCustomPacket(send_charid, _custom_pid, _im);

			break;
		}
		
		case eMobilePid.MPID_GU_BATTLE_ENTER_REP:
		{
			MPT_GU_BATTLE_ENTER_REP _transaction = new MPT_GU_BATTLE_ENTER_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_BATTLE_ENTER_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_ZONE_CHAR_BAN_REP:
		{
			MPT_GU_ZONE_CHAR_BAN_REP _transaction = new MPT_GU_ZONE_CHAR_BAN_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_ZONE_CHAR_BAN_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_ZONE_CHAR_BAN_NOTIFY:
		{
			m_mgr_net.OnMPID_GU_ZONE_CHAR_BAN_NOTIFY( _im.SenderConnection );
			break;
		}

		case eMobilePid.MPID_GU_LOBBY_COMMUNITY_COUNT_REP:
		{
			MPT_GU_LOBBY_COMMUNITY_COUNT_REP _transaction = new MPT_GU_LOBBY_COMMUNITY_COUNT_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_LOBBY_COMMUNITY_COUNT_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_RECOMMEND_BUDDY_LIST_REP:
		{
			MPT_GU_RECOMMEND_BUDDY_LIST_REP _transaction = new MPT_GU_RECOMMEND_BUDDY_LIST_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_RECOMMEND_BUDDY_LIST_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_BUDDY_LIST_REP:
		{
			MPT_GU_BUDDY_LIST_REP _transaction = new MPT_GU_BUDDY_LIST_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_BUDDY_LIST_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_BUDDY_INVITE_LIST_REP:
		{
			MPT_GU_BUDDY_INVITE_LIST_REP _transaction = new MPT_GU_BUDDY_INVITE_LIST_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_BUDDY_INVITE_LIST_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_BUDDY_INVITE_RECV_LIST_REP:
		{
			MPT_GU_BUDDY_INVITE_RECV_LIST_REP _transaction = new MPT_GU_BUDDY_INVITE_RECV_LIST_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_BUDDY_INVITE_RECV_LIST_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_BUDDY_INVITE_REP:
		{
			MPT_GU_BUDDY_INVITE_REP _transaction = new MPT_GU_BUDDY_INVITE_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_BUDDY_INVITE_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_BUDDY_INVITE_CANCEL_REP:
		{
			MPT_GU_BUDDY_INVITE_CANCEL_REP _transaction = new MPT_GU_BUDDY_INVITE_CANCEL_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_BUDDY_INVITE_CANCEL_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_BUDDY_ACCEPT_REP:
		{
			MPT_GU_BUDDY_ACCEPT_REP _transaction = new MPT_GU_BUDDY_ACCEPT_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_BUDDY_ACCEPT_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_BUDDY_REJECT_REP:
		{
			MPT_GU_BUDDY_REJECT_REP _transaction = new MPT_GU_BUDDY_REJECT_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_BUDDY_REJECT_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_BUDDY_DELETE_REP:
		{
			MPT_GU_BUDDY_DELETE_REP _transaction = new MPT_GU_BUDDY_DELETE_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_BUDDY_DELETE_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_BUDDY_FIND_REP:
		{
			MPT_GU_BUDDY_FIND_REP _transaction = new MPT_GU_BUDDY_FIND_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_BUDDY_FIND_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_BUDDY_DETAIL_REP:
		{
			MPT_GU_BUDDY_DETAIL_REP _transaction = new MPT_GU_BUDDY_DETAIL_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_BUDDY_DETAIL_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_MAIL_LIST_REP:
		{
			MPT_GU_MAIL_LIST_REP _transaction = new MPT_GU_MAIL_LIST_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_MAIL_LIST_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_MAIL_RECV_NOTIFY:
		{
			MPT_GU_MAIL_RECV_NOTIFY _transaction = new MPT_GU_MAIL_RECV_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_MAIL_RECV_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_MAIL_SEND_REP:
		{
			MPT_GU_MAIL_SEND_REP _transaction = new MPT_GU_MAIL_SEND_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_MAIL_SEND_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_MAIL_OPEN_REP:
		{
			MPT_GU_MAIL_OPEN_REP _transaction = new MPT_GU_MAIL_OPEN_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_MAIL_OPEN_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_BATTLE_INVITE_NOTIFY:
		{
			MPT_GU_BATTLE_INVITE_NOTIFY _transaction = new MPT_GU_BATTLE_INVITE_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_BATTLE_INVITE_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_BATTLE_INVITE_REP:
		{
			MPT_GU_BATTLE_INVITE_REP _transaction = new MPT_GU_BATTLE_INVITE_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_BATTLE_INVITE_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_MAIL_DELETE_REP:
		{
			MPT_GU_MAIL_DELETE_REP _transaction = new MPT_GU_MAIL_DELETE_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_MAIL_DELETE_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_MAIL_ATTACH_RECV_REP:
		{
			MPT_GU_MAIL_ATTACH_RECV_REP _transaction = new MPT_GU_MAIL_ATTACH_RECV_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_MAIL_ATTACH_RECV_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_GS_CHANGE_REP:
		{
			MPT_GU_GS_CHANGE_REP _transaction = new MPT_GU_GS_CHANGE_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_GS_CHANGE_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_PVP_TOTAL_RANK_ARROUND_REP:
		{
			MPT_GU_PVP_TOTAL_RANK_ARROUND_REP _transaction = new MPT_GU_PVP_TOTAL_RANK_ARROUND_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_PVP_TOTAL_RANK_ARROUND_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_PVP_TOTAL_RANK_RANGE_REP:
		{
			MPT_GU_PVP_TOTAL_RANK_RANGE_REP _transaction = new MPT_GU_PVP_TOTAL_RANK_RANGE_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_PVP_TOTAL_RANK_RANGE_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_PVP_BUDDY_RANK_ARROUND_REP:
		{
			MPT_GU_PVP_BUDDY_RANK_ARROUND_REP _transaction = new MPT_GU_PVP_BUDDY_RANK_ARROUND_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_PVP_BUDDY_RANK_ARROUND_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_PVP_BUDDY_RANK_RANGE_REP:
		{
			MPT_GU_PVP_BUDDY_RANK_RANGE_REP _transaction = new MPT_GU_PVP_BUDDY_RANK_RANGE_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_PVP_BUDDY_RANK_RANGE_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_PVP_RANK_INFO_REP:
		{
			MPT_GU_PVP_RANK_INFO_REP _transaction = new MPT_GU_PVP_RANK_INFO_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_PVP_RANK_INFO_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_MATCHED_ZONE_JOIN_REP:
		{
			MPT_GU_MATCHED_ZONE_JOIN_REP _transaction = new MPT_GU_MATCHED_ZONE_JOIN_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_MATCHED_ZONE_JOIN_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_MATCHED_PVP_ZONE_JOIN_REP:
		{
			MPT_GU_MATCHED_PVP_ZONE_JOIN_REP _transaction = new MPT_GU_MATCHED_PVP_ZONE_JOIN_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_MATCHED_PVP_ZONE_JOIN_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_SYSTEM_NOTICE_NOTIFY:
		{
			MPT_GU_SYSTEM_NOTICE_NOTIFY _transaction = new MPT_GU_SYSTEM_NOTICE_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_SYSTEM_NOTICE_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_CHAR_RECOVERY_LOBBY_DATA_NOTIFY:
		{
			MPT_GU_CHAR_RECOVERY_LOBBY_DATA_NOTIFY _transaction = new MPT_GU_CHAR_RECOVERY_LOBBY_DATA_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_CHAR_RECOVERY_LOBBY_DATA_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_GAME_EVENT_NOTIFY:
		{
			MPT_GU_GAME_EVENT_NOTIFY _transaction = new MPT_GU_GAME_EVENT_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_GAME_EVENT_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_NICKNAME_REGISTER_REP:
		{
			MPT_GU_NICKNAME_REGISTER_REP _transaction = new MPT_GU_NICKNAME_REGISTER_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_NICKNAME_REGISTER_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_WAVE_TOTAL_RANK_ARROUND_REP:
		{
			MPT_GU_WAVE_TOTAL_RANK_ARROUND_REP _transaction = new MPT_GU_WAVE_TOTAL_RANK_ARROUND_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_WAVE_TOTAL_RANK_ARROUND_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_WAVE_TOTAL_RANK_RANGE_REP:
		{
			MPT_GU_WAVE_TOTAL_RANK_RANGE_REP _transaction = new MPT_GU_WAVE_TOTAL_RANK_RANGE_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_WAVE_TOTAL_RANK_RANGE_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_WAVE_BUDDY_RANK_ARROUND_REP:
		{
			MPT_GU_WAVE_BUDDY_RANK_ARROUND_REP _transaction = new MPT_GU_WAVE_BUDDY_RANK_ARROUND_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_WAVE_BUDDY_RANK_ARROUND_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_WAVE_BUDDY_RANK_RANGE_REP:
		{
			MPT_GU_WAVE_BUDDY_RANK_RANGE_REP _transaction = new MPT_GU_WAVE_BUDDY_RANK_RANGE_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_WAVE_BUDDY_RANK_RANGE_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_WAVE_RANK_INFO_REP:
		{
			MPT_GU_WAVE_RANK_INFO_REP _transaction = new MPT_GU_WAVE_RANK_INFO_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_WAVE_RANK_INFO_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_KAKAO_USER_LIST_REP:
		{
			MPT_GU_KAKAO_USER_LIST_REP _transaction = new MPT_GU_KAKAO_USER_LIST_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_KAKAO_USER_LIST_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_KAKAO_MSG_SEND_HISTORY_RECORD_REP:
		{
			MPT_GU_KAKAO_MSG_SEND_HISTORY_RECORD_REP _transaction = new MPT_GU_KAKAO_MSG_SEND_HISTORY_RECORD_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_KAKAO_MSG_SEND_HISTORY_RECORD_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_KAKAO_MSG_SEND_HISTORY_STATUS_REP:
		{
			MPT_GU_KAKAO_MSG_SEND_HISTORY_STATUS_REP _transaction = new MPT_GU_KAKAO_MSG_SEND_HISTORY_STATUS_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_KAKAO_MSG_SEND_HISTORY_STATUS_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_STAMINA_USE_REP:
		{
			MPT_GU_STAMINA_USE_REP _transaction = new MPT_GU_STAMINA_USE_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_STAMINA_USE_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_STAMINA_NOTIFY:
		{
			MPT_GU_STAMINA_NOTIFY _transaction = new MPT_GU_STAMINA_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_STAMINA_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_STAMINA_GIFT_REP:
		{
			MPT_GU_STAMINA_GIFT_REP _transaction = new MPT_GU_STAMINA_GIFT_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_STAMINA_GIFT_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_STAMINA_RECV_BTN_ACTIVE_REP:
		{
			MPT_GU_STAMINA_RECV_BTN_ACTIVE_REP _transaction = new MPT_GU_STAMINA_RECV_BTN_ACTIVE_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_STAMINA_RECV_BTN_ACTIVE_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_DELETE_ACCOUNT_REP:
		{
			m_mgr_net.OnMPID_GU_DELETE_ACCOUNT_REP( _im.SenderConnection );
			break;
		}

		case eMobilePid.MPID_GU_STAMINA_BUY_REP:
		{
			MPT_GU_STAMINA_BUY_REP _transaction = new MPT_GU_STAMINA_BUY_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_STAMINA_BUY_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_CHAR_SLOT_OPEN_REP:
		{
			MPT_GU_CHAR_SLOT_OPEN_REP _transaction = new MPT_GU_CHAR_SLOT_OPEN_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_CHAR_SLOT_OPEN_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_REVIEW_REWARD_REP:
		{
			m_mgr_net.OnMPID_GU_REVIEW_REWARD_REP( _im.SenderConnection);
			break;
		}

		case eMobilePid.MPID_GU_COUPON_REWARD_REP:
		{
			MPT_GU_COUPON_REWARD_REP _transaction = new MPT_GU_COUPON_REWARD_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_COUPON_REWARD_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_ADD_STAMINA_REP:
		{
			MPT_GU_ADD_STAMINA_REP _transaction = new MPT_GU_ADD_STAMINA_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_ADD_STAMINA_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_CASHTEM_VALUE_REP:
		{
			MPT_GU_CASHTEM_VALUE_REP _transaction = new MPT_GU_CASHTEM_VALUE_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_CASHTEM_VALUE_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_PVP_TEAM_SELECTION_STATUS_NOTIFY:
		{
			MPT_GU_PVP_TEAM_SELECTION_STATUS_NOTIFY _transaction = new MPT_GU_PVP_TEAM_SELECTION_STATUS_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_PVP_TEAM_SELECTION_STATUS_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_PVP_TEAM_SELECT_NOTIFY:
		{
			MPT_GU_PVP_TEAM_SELECT_NOTIFY _transaction = new MPT_GU_PVP_TEAM_SELECT_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_PVP_TEAM_SELECT_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_PVP_TEAM_SELECT_REP:
		{
			MPT_GU_PVP_TEAM_SELECT_REP _transaction = new MPT_GU_PVP_TEAM_SELECT_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_PVP_TEAM_SELECT_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_QUEST_REWARD_VALUE_REP:
		{
			MPT_GU_QUEST_REWARD_VALUE_REP _transaction = new MPT_GU_QUEST_REWARD_VALUE_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_QUEST_REWARD_VALUE_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_SHOP_PRICE_TABLE_NOTIFY:
		{
			MPT_GU_SHOP_PRICE_TABLE_NOTIFY _transaction = new MPT_GU_SHOP_PRICE_TABLE_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_SHOP_PRICE_TABLE_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_SHOP_VALUE_REP:
		{
			MPT_GU_SHOP_VALUE_REP _transaction = new MPT_GU_SHOP_VALUE_REP();
			_transaction.read( _im );
			// The reply does not carry the request details, so they are copied from the most
			// recent shop value request sent. If two requests are outstanding, both replies get
			// the later request's table, act, level and trade list.
			if(_latest_sent_MPT_UG_SHOP_VALUE_REQ != null)
			{
				_transaction._e_shop_table = _latest_sent_MPT_UG_SHOP_VALUE_REQ._e_shop_table;
				_transaction._e_shop_act = _latest_sent_MPT_UG_SHOP_VALUE_REQ._e_shop_act;
				_transaction._lv = _latest_sent_MPT_UG_SHOP_VALUE_REQ._lv;
				_transaction._shop_trade_basis_list = _latest_sent_MPT_UG_SHOP_VALUE_REQ._shop_trade_basis_list;
			}
			
			m_mgr_net.OnMPID_GU_SHOP_VALUE_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_DISCONNECT_NOTIFY:
		{
			MPT_GU_DISCONNECT_NOTIFY _transaction = new MPT_GU_DISCONNECT_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_DISCONNECT_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_NEXT_RANK_CALC_TIME_NOTIFY:
		{
			MPT_GU_NEXT_RANK_CALC_TIME_NOTIFY _transaction = new MPT_GU_NEXT_RANK_CALC_TIME_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_NEXT_RANK_CALC_TIME_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_CHANNEL_LIST_REP:
		{
			MPT_GU_CHANNEL_LIST_REP _transaction = new MPT_GU_CHANNEL_LIST_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_CHANNEL_LIST_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_ACT_INFO_TABLE_NOTIFY:
		{
			MPT_GU_ACT_INFO_TABLE_NOTIFY _transaction = new MPT_GU_ACT_INFO_TABLE_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_ACT_INFO_TABLE_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_STRENGTH_INFO_TABLE_NOTIFY:
		{
			MPT_GU_STRENGTH_INFO_TABLE_NOTIFY _transaction = new MPT_GU_STRENGTH_INFO_TABLE_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_STRENGTH_INFO_TABLE_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_ZONE_INFO_REP:
		{
			MPT_GU_ZONE_INFO_REP _transaction = new MPT_GU_ZONE_INFO_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_ZONE_INFO_REP( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_LEVEL_UP_LIMIT_NOTIFY:
		{
			MPT_GU_LEVEL_UP_LIMIT_NOTIFY _transaction = new MPT_GU_LEVEL_UP_LIMIT_NOTIFY();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_LEVEL_UP_LIMIT_NOTIFY( _im.SenderConnection, _transaction );
			break;
		}

		case eMobilePid.MPID_GU_VALUE_CHECK_REP:
		{
			MPT_GU_VALUE_CHECK_REP _transaction = new MPT_GU_VALUE_CHECK_REP();
			_transaction.read( _im );
			m_mgr_net.OnMPID_GU_VALUE_CHECK_REP( _im.SenderConnection, _transaction );
			break;
		}		
		
		case eMobilePid.MPID_GU_KEEPALIVE_CHECK_REP:
		{
			m_mgr_net.OnMPID_GU_KEEPALIVE_CHECK_REP( _im.SenderConnection);
			break;
		}

		default:
		{
			// Unknown ids are treated as custom packets from a direct peer, with the packet id
			// reinterpreted as eCustomPid; a packet from a connection that belongs to no peer,
			// such as a server, is ignored.
			peer _peer = get_peer_by_net_connection( _im.SenderConnection);
			
			if( null != _peer )
			{
				m_mgr_net.OnCustomPacket(_peer._char_id, (eCustomPid)_e_pid, _im );
			}
			break;
		}

		}
	}

	/// <summary>
	/// Linear search over the peers by connection reference; a null connection, or one no peer
	/// holds, returns null.
	/// </summary>
	public peer get_peer_by_net_connection(NetConnection _conn)
	{
		if(null == _conn)
		{
			return null;
		}
		foreach ( KeyValuePair<int, peer> _peer_dic_elem in m_peer_dic)
		{
			if( _peer_dic_elem.Value._to_peer_connection == _conn)
			{
				return _peer_dic_elem.Value;
			}
		}
		return null;
	}

	/// <summary>
	/// The central send gate: the leading Int16 is peeked without moving the read position, and
	/// while packet_transaction blocks that id the message is dropped without any log. Every
	/// message sent here must therefore begin with its packet id, as create_msg ensures.
	/// </summary>
	public void send_msg(NetConnection _conn, NetOutgoingMessage _om, NetDeliveryMethod _delivery_method)
	{
		Int16 SendPID = _om.PeekInt16();
		if( m_packet_transaction.is_blocked( SendPID))
		{		
			return;
		}
		
		// Sequence channel 0 is used for every send in this class.
		_conn.SendMessage(_om, _delivery_method, 0);
	}

	/// <summary>
	/// Sends a fixed-width sample of each basic type after the private debug id, through the same
	/// send gate as real packets.
	/// </summary>
	public void TestPacketSendMessages(string input)
	{
		byte a = 5;
		short b = 10;
		int c = 20;
		float d = 0.123456f;
		double e = 0.1234567910432815642;
		string f = input;
		NetOutgoingMessage om = m_server.CreateMessage();
		
		//그리고 Write 로 원하는 데이터 타입을 원하는 만큼 보내면 됩니다.
		om.Write((Int16)ePrivateProtocol.dbg_test);
		om.Write(a);
		om.Write(b);
		om.Write(c);
		om.Write(d);
		om.Write(e);
		om.Write(f);
		
		
		//보내고자 하는 대상을 지정하고 메시지를 보냅니다.
		send_msg(m_to_gs_connection, om, NetDeliveryMethod.ReliableOrdered);
	}

	
	/// <summary>
	/// This sender returns quietly when no game server connection exists yet.
	/// </summary>
	public void CmdMsgSend(int _user_id, string _cmd)
	{
		if(null == m_to_gs_connection)
		{
			return;
		}
		NetOutgoingMessage om	= m_server.CreateMessage();
		om.Write((Int16)eMobilePid.MPID_UG_CMD_MSG_REQ);
		om.Write(_user_id);
		om.Write(_cmd);
		
		send_msg(m_to_gs_connection, om, NetDeliveryMethod.ReliableOrdered);
	}

	/// <summary>
	/// Returns an empty message; anything later sent through send_msg must start with its own Int16
	/// id.
	/// </summary>
	public NetOutgoingMessage create_ostrm()
	{
		return m_server.CreateMessage();
	}

	/// <summary>
	/// Broadcasts to every peer: peers with a direct connection get one multi-target send, the rest
	/// are reached through the game server. With no direct peer at all, the relay header is the
	/// all-clients request with just the own id; otherwise it is the multi-client request with the
	/// own id, a one-byte count and each missing id. With 3 peers and 1 direct link, the payload
	/// goes straight to that one and the relay carries own id, count 2, both ids, then the payload.
	/// </summary>
	private void send_all_client(NetOutgoingMessage _ostrm, NetDeliveryMethod _delievery_method)
	{
		// An empty peer list sends nothing at all, not even through the game server.
		if( m_peer_dic.Count <= 0)
		{
			UnityEngine.Debug.Log(string.Format("m_peer_dic.Count <= 0"));
			return;
		}
		
		System.Collections.Generic.List<int>				_delivery_failed_invocation_charid_list	= new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<NetConnection>	_delivery_success_invocation_list		= new System.Collections.Generic.List<NetConnection>();
		
		foreach ( KeyValuePair<int, peer> _peer_dic_elem in m_peer_dic)
		{
			if( null != _peer_dic_elem.Value._to_peer_connection)
			{
				_delivery_success_invocation_list.Add( _peer_dic_elem.Value._to_peer_connection);
			}
			else
			{
				_delivery_failed_invocation_charid_list.Add( _peer_dic_elem.Key );
			}
		}

		if( 0 < _delivery_success_invocation_list.Count)
		{
			m_server.SendMessage(_ostrm, _delivery_success_invocation_list, _delievery_method, 0);
		}
		
		if( _delivery_failed_invocation_charid_list.Count <= 0)
		{
			return;
		}

		// The relay needs its own header, so the original payload is appended after it in a new
		// message.
		NetOutgoingMessage _om = m_server.CreateMessage(); 
		if( _delivery_failed_invocation_charid_list.Count == m_peer_dic.Count)
		{
			_om.Write( (Int16)ePrivateProtocol.client_send_all_client_request );
			_om.Write( m_self_charid );
		}
		else
		{
			_om.Write( (Int16)ePrivateProtocol.client_send_multi_client_request );
			_om.Write( m_self_charid );
			// The count is a single byte, so it can express at most 255 ids.
			_om.Write( (byte)_delivery_failed_invocation_charid_list.Count );
			foreach(int charid in _delivery_failed_invocation_charid_list)
			{
				_om.Write( charid );
			}
		}
		_om.Write( _ostrm );
		m_to_gs_connection.SendMessage(_om, _delievery_method, 0);
	}


	/// <summary>
	/// Sends to one character directly when a peer link exists, otherwise wraps the payload in a
	/// multi-client relay request with count 1 through the game server; a character missing from
	/// the dictionary gets nothing.
	/// </summary>
	private void send_to_client(int _charid, NetOutgoingMessage _ostrm, NetDeliveryMethod _delievery_method)
	{
		log("send_to_client : charid[" + _charid + "]");
		peer _peer;
		if( false == m_peer_dic.TryGetValue( _charid, out _peer ) )
		{
			return;
		}

		if( null != _peer._to_peer_connection)
		{
			_peer._to_peer_connection.SendMessage(_ostrm, _delievery_method, 0);
		}
		else
		{
			NetOutgoingMessage _om = m_server.CreateMessage(); 
			_om.Write( (Int16)ePrivateProtocol.client_send_multi_client_request );
			_om.Write( m_self_charid );
			_om.Write( (byte)1 );
			_om.Write( _charid );
			_om.Write( _ostrm );
			m_to_gs_connection.SendMessage(_om, _delievery_method, 0);
		}
	}

	/// <summary>
	/// The r-prefixed senders use reliable ordered delivery; the plain ones use unreliable
	/// sequenced, where a late packet is dropped in favour of a newer one.
	/// </summary>
	public void rsend_to(int _charid, NetOutgoingMessage _ostrm)
	{
		send_to_client(_charid, _ostrm, NetDeliveryMethod.ReliableOrdered);
	}

	public void rsend_to_all(NetOutgoingMessage _ostrm)
	{
		send_all_client(_ostrm, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_to(int _charid, NetOutgoingMessage _ostrm)
	{
		send_to_client(_charid, _ostrm, NetDeliveryMethod.UnreliableSequenced);
	}

	public void send_to_all(NetOutgoingMessage _ostrm)
	{
		send_all_client(_ostrm, NetDeliveryMethod.UnreliableSequenced);
	}

	/// <summary>
	/// Stores the credentials and, only when both are non-empty, connects to the game server with
	/// access type 1 followed by name and password; null or empty credentials just log and send
	/// nothing. m_gs_access_ep must be set beforehand, since Connect_gs returns early on a null
	/// endpoint.
	/// </summary>
	public void send_auth_req_(string _account_name, string _account_pwd)
	{
		m_account_name = _account_name;
		m_account_pwd = _account_pwd;

		if( null == _account_name || null == _account_pwd || 0 == _account_name.Length || 0 == _account_pwd.Length)
		{
			log("First Access !!!");
		}
		else
		{
			log("Not First Access !!!");
			NetOutgoingMessage om = m_server.CreateMessage();
			
			byte _access_type = (byte)1;
			om.Write( _access_type);
			om.Write(_account_name);
			om.Write(_account_pwd);
			m_account_name = _account_name;
			m_account_pwd = _account_pwd;

			Connect_gs(m_gs_access_ep, om);
		}
	}

	/// <summary>
	/// Re-runs Init to get a fresh socket and peer table, then connects with access type 4 and the
	/// stored credentials; unlike reconnect_gs it does not call End first.
	/// </summary>
	public void recovery_connect_gs()
	{
		log("recovery_connect_gs");
		Init(mgr_network.singleton);
		NetOutgoingMessage om = m_server.CreateMessage();
		
		byte _access_type = (byte)4;
		om.Write( _access_type);
		om.Write(m_account_name);
		om.Write(m_account_pwd);

		Connect_gs(m_gs_access_ep, om);
	}
	
	/// <summary>
	/// Full restart: End closes the old socket, Init builds a new one, then access type 2 goes out
	/// with the stored credentials and the retry counter rises by one; a successful gs Connected
	/// resets it to 0.
	/// </summary>
	public void reconnect_gs()
	{
		log("reconnect_gs");
		End();
		Init(mgr_network.singleton);
		NetOutgoingMessage om = m_server.CreateMessage();
		
		byte _access_type = (byte)2;
		om.Write( _access_type);
		om.Write(m_account_name);
		om.Write(m_account_pwd);
		
		Connect_gs(m_gs_access_ep, om);
		_reconnect_try_count++;
	}
	
	/// <summary>
	/// Switches servers without restarting the socket: the new endpoint is saved for later
	/// reconnects, and access type 3 carries the user id and auth key before the stored name and
	/// password.
	/// </summary>
	public void gs_change_connect_gs( System.Net.IPEndPoint _ep, int _userid, int _auth_key)
	{
		Debug.Log("gs_change_connect_gs");
		m_gs_access_ep = _ep;

		NetOutgoingMessage om = m_server.CreateMessage();
		
		byte _access_type = (byte)3;
		om.Write( _access_type); 
		om.Write( _userid);
		om.Write( _auth_key);
		om.Write(m_account_name);
		om.Write(m_account_pwd);
		
		Connect_gs(m_gs_access_ep, om);
	}

	/// <summary>
	/// Fills the new character's status from the object property, with experience starting at 0,
	/// and asks the manager for three serialized data blocks, indices 0 to 2, before writing the
	/// request after the id.
	/// </summary>
	public void send_create_new_char(int _slot_index, obj_property _prop)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_CREATE_NEW_CHAR_REQ);

		MPT_UG_CREATE_NEW_CHAR_REQ _transaction = new MPT_UG_CREATE_NEW_CHAR_REQ();
		_transaction._slot_index = _slot_index;
		_transaction._st_char_data = new st_char_data();
		_transaction._st_char_data._char_status._class = (int)_prop.m_obj_class;
		_transaction._st_char_data._char_status._exp	= 0;
		_transaction._st_char_data._char_status._hp		= (int)_prop.m_hp;
		_transaction._st_char_data._char_status._lv		= _prop.m_level;
		_transaction._st_char_data._char_status._mp		= (int)_prop.m_mana;

		_transaction._st_char_data._data0 = m_mgr_net.get_char_data_stream(_prop, 0);
		_transaction._st_char_data._data1 = m_mgr_net.get_char_data_stream(_prop, 1);
		_transaction._st_char_data._data2 = m_mgr_net.get_char_data_stream(_prop, 2);
		_transaction.write( _om );
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_create_control(int _slot_index, NetOutgoingMessage _om)
	{
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_load_char_req(int _charid)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_LOAD_CHAR_REQ);

		MPT_UG_LOAD_CHAR_REQ _transaction = new MPT_UG_LOAD_CHAR_REQ();
		_transaction._charid = _charid;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_gs_list_req()
	{
	}

	/// <summary>
	/// When the exiting character is this client, the peer table is cleared right after the send,
	/// so no peer entries outlive the zone.
	/// </summary>
	public void send_zone_exit(int _charid)
	{
		NetOutgoingMessage _om = m_server.CreateMessage();
		_om.Write((Int16)eMobilePid.MPID_UG_ZONE_EXIT);
		_om.Write(_charid);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
		if( m_self_charid == _charid)
		{
			m_peer_dic.Clear();
		}
	}

	public void send_create_npc( st_npc _st_npc)
	{
		NetOutgoingMessage _om = m_server.CreateMessage();
		_om.Write((Int16)eMobilePid.MPID_UG_CREATE_NPC);
		_st_npc.write(_om);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}
	
	/// <summary>
	/// Position updates use unreliable sequenced delivery, so a lost or late update is simply
	/// replaced by the next one, while the other zone actions below are reliable ordered.
	/// </summary>
	public void send_update_position( int _charid, st_vec _st_pos, st_vec _st_dir)
	{
		NetOutgoingMessage _om = m_server.CreateMessage();
		_om.Write((Int16)eMobilePid.MPID_UG_UPDATE_POSITION);
		_om.Write(_charid);
		_st_pos.write(_om);
		_st_dir.write(_om);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.UnreliableSequenced);
	}
	
	public void send_skill_use( int _charid, int _skillcode, st_vec _st_pos, st_vec _st_dir)
	{
		NetOutgoingMessage _om = m_server.CreateMessage();
		_om.Write((Int16)eMobilePid.MPID_UG_SKILL_USE);
		_om.Write(_charid);
		_om.Write(_skillcode);
		_st_pos.write(_om);
		_st_dir.write(_om);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}
	
	public void send_item_use( int _charid, int _itemcode)
	{
		NetOutgoingMessage _om = m_server.CreateMessage();
		_om.Write((Int16)eMobilePid.MPID_UG_ITEM_USE);
		_om.Write(_charid);
		_om.Write(_itemcode);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_state_change( int _charid, int _statecode, st_vec _st_pos, st_vec _st_dir)
	{
		NetOutgoingMessage _om = m_server.CreateMessage();
		_om.Write((Int16)eMobilePid.MPID_UG_STATE_CHANGE);
		_om.Write(_charid);
		_om.Write(_statecode);
		_st_pos.write(_om);
		_st_dir.write(_om);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_damage_change( int _charid, int _damage)
	{
		NetOutgoingMessage _om = m_server.CreateMessage();
		_om.Write((Int16)eMobilePid.MPID_UG_DAMAGE_CHANGE);
		_om.Write(_charid);
		_om.Write(_damage);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}
	
	public void send_char_act( int _charid, int _act_code, int _hitter_charid)
	{
		NetOutgoingMessage _om = m_server.CreateMessage();
		_om.Write((Int16)eMobilePid.MPID_UG_CHAR_ACT);
		_om.Write(_charid);
		_om.Write(_act_code);
		_om.Write(_hitter_charid);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}


	/// <summary>
	/// All zone parameters go into one transaction written after the id; _max_party_count becomes
	/// the transaction's _max_char_count.
	/// </summary>
	public void send_create_zone( int _worldcode, int _zonecode, string _title, string _account_name,
								 string _password, st_pc _st_pc, int _max_party_count, e_zone_mode _e_zone_mode)
	{
		NetOutgoingMessage _om = create_msg( eMobilePid.MPID_UG_CREATE_ZONE_REQ);
		
		MPT_UG_CREATE_ZONE_REQ _transaction = new MPT_UG_CREATE_ZONE_REQ();
		_transaction._e_zone_mode = _e_zone_mode;
		_transaction._world_code = _worldcode;
		_transaction._title = _title;
		_transaction._account_name = _account_name;
		_transaction._password = _password;
		_transaction._max_char_count = _max_party_count;
		_transaction._st_pc = _st_pc;
		_transaction._zone_code = _zonecode;
		_transaction.write( _om );
		
		send_msg( m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}
	
	public void send_zone_list_req(int _worldcode, int _page)
	{
		NetOutgoingMessage _om = create_msg( eMobilePid.MPID_UG_ZONE_LIST_REQ);
		
		MPT_UG_ZONE_LIST_REQ _transaction = new MPT_UG_ZONE_LIST_REQ();
		_transaction._world_code = _worldcode;
		_transaction._page = _page;
		_transaction.write( _om );
		
		send_msg( m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_zone_join(int _zone_id, string _host_acount_name, string _password, st_pc _st_pc)
	{
		NetOutgoingMessage _om = create_msg( eMobilePid.MPID_UG_ZONE_JOIN_REQ);
		
		MPT_UG_ZONE_JOIN_REQ _transaction = new MPT_UG_ZONE_JOIN_REQ();
		_transaction._host_account_name = _host_acount_name;
		_transaction._zone_id = _zone_id;
		_transaction._password = _password;
		_transaction._st_pc = _st_pc;
		_transaction.write( _om );
		
		send_msg( m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_ready_req(int _charid, bool _b_ready_button_active)
	{
		NetOutgoingMessage iptr = m_server.CreateMessage();
		iptr.Write((Int16)eMobilePid.MPID_UG_READY_REQ);
		iptr.Write(_charid);
		byte _write_byte = (byte)((_b_ready_button_active==true)?1:0);
		iptr.Write(_write_byte);
		send_msg(m_to_gs_connection, iptr, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_start_req(int _zone_id)
	{
		NetOutgoingMessage _om = m_server.CreateMessage();
		_om.Write((Int16)eMobilePid.MPID_UG_START_REQ);
		_om.Write( _zone_id);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	/// <summary>
	/// The data index is cast to byte, so only 0 to 255 survive unchanged; 256 would be sent as 0.
	/// </summary>
	public void send_char_update_req( int _charid, st_update_char_status _update_char_status, int _data_index, byte[] _data)
	{
		NetOutgoingMessage _om = m_server.CreateMessage();
		_om.Write( (Int16)eMobilePid.MPID_UG_UPDATE_CHAR_REQ);

		MPT_UG_UPDATE_CHAR_REQ _transaction = new MPT_UG_UPDATE_CHAR_REQ();
		_transaction._charid = _charid;
		_transaction._st_update_char_status = _update_char_status;
		_transaction._data = _data;
		_transaction._dataindex = (byte)_data_index;

		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	/// <summary>
	/// Last status passed to send_user_update_req, kept to detect unchanged gold and coin.
	/// </summary>
	private st_update_user_status _before_update_user_status;

	/// <summary>
	/// Sends the status only when gold or coin differs from the previous call, otherwise sends it
	/// as null: previous gold 100 and coin 5 followed by the same pair sends null, while gold 120
	/// sends the status. The new value becomes the comparison base even when it was not sent, and
	/// after a null call the next non-null status is always sent.
	/// </summary>
	public void send_user_update_req( st_update_user_status _update_user_status, int _data_index, byte[] _data)
	{
		if( null != _update_user_status)
			UnityEngine.Debug.Log("send_user_update_req : gold coin --> " + _update_user_status._gold + "   " + _update_user_status._coin);
		NetOutgoingMessage _om = m_server.CreateMessage();
		_om.Write( (Int16)eMobilePid.MPID_UG_UPDATE_USER_REQ);

		MPT_UG_UPDATE_USER_REQ _transaction = new MPT_UG_UPDATE_USER_REQ();
		if( null != _update_user_status)
		{
			if( null == _before_update_user_status || 
			    _before_update_user_status._coin != _update_user_status._coin ||
			    _before_update_user_status._gold != _update_user_status._gold)
			{
				_transaction._st_update_user_status = _update_user_status;
			}
			else
			{
				_transaction._st_update_user_status = null;
			}
		}
		else
		{
			_transaction._st_update_user_status = null;
		}
		_transaction._data = _data;
		_transaction._dataindex = (byte)_data_index;
		_transaction.write( _om );

		_before_update_user_status = _update_user_status;

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_char_delete_req( int _slot_index, int _charid)
	{
		NetOutgoingMessage _om = m_server.CreateMessage();
		_om.Write( (Int16)eMobilePid.MPID_UG_DELETE_CHAR_REQ);

		MPT_UG_DELETE_CHAR_REQ _transaction = new MPT_UG_DELETE_CHAR_REQ();
		_transaction._slot_index = _slot_index;
		_transaction._charid = _charid;
		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_battle_enter_req(int _zone_id, st_pc _st_pc)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_BATTLE_ENTER_REQ);
		
		MPT_UG_BATTLE_ENTER_REQ _transaction = new MPT_UG_BATTLE_ENTER_REQ();
		_transaction._zone_id = _zone_id;
		_transaction._st_pc = _st_pc;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_zone_char_ban_req(int _charid)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_ZONE_CHAR_BAN_REQ);
		
		MPT_UG_ZONE_CHAR_BAN_REQ _transaction = new MPT_UG_ZONE_CHAR_BAN_REQ();
		_transaction._charid = _charid;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_lobby_community_count_req()
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_LOBBY_COMMUNITY_COUNT_REQ);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_recommend_buddy_list_req(int _charid)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_RECOMMEND_BUDDY_LIST_REQ);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_buddy_list_req(int _charid, Int16 _page)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_BUDDY_LIST_REQ);
		MPT_UG_BUDDY_LIST_REQ _transaction = new MPT_UG_BUDDY_LIST_REQ();
		_transaction._page = _page;
		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_buddy_invite_list_req(int _charid, Int16 _page)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_BUDDY_INVITE_LIST_REQ);
		MPT_UG_BUDDY_INVITE_LIST_REQ _transaction = new MPT_UG_BUDDY_INVITE_LIST_REQ();
		_transaction._page = _page;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_buddy_invite_recv_list_req(int _charid, Int16 _page)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_BUDDY_INVITE_RECV_LIST_REQ);
		MPT_UG_BUDDY_INVITE_RECV_LIST_REQ _transaction = new MPT_UG_BUDDY_INVITE_RECV_LIST_REQ();
		_transaction._page = _page;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_buddy_invite_req( System.Collections.Generic.List<int> _userid_list, System.Collections.Generic.List<string> _account_name_list)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_BUDDY_INVITE_REQ);
		MPT_UG_BUDDY_INVITE_REQ _transaction = new MPT_UG_BUDDY_INVITE_REQ();
		_transaction._userid_list = _userid_list;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_buddy_invite_cancel_req( System.Collections.Generic.List<int> _userid_list, System.Collections.Generic.List<string> _account_name_list)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_BUDDY_INVITE_CANCEL_REQ);
		MPT_UG_BUDDY_INVITE_CANCEL_REQ _transaction = new MPT_UG_BUDDY_INVITE_CANCEL_REQ();
		_transaction._userid_list = _userid_list;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}
	
	public void send_buddy_accept_req( System.Collections.Generic.List<int> _userid_list, System.Collections.Generic.List<string> _account_name_list)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_BUDDY_ACCEPT_REQ);
		MPT_UG_BUDDY_ACCEPT_REQ _transaction = new MPT_UG_BUDDY_ACCEPT_REQ();
		_transaction._userid_list = _userid_list;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_buddy_reject_req( System.Collections.Generic.List<int> _userid_list, System.Collections.Generic.List<string> _account_name_list)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_BUDDY_REJECT_REQ);
		MPT_UG_BUDDY_REJECT_REQ _transaction = new MPT_UG_BUDDY_REJECT_REQ();
		_transaction._userid_list = _userid_list;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_buddy_delete_req( System.Collections.Generic.List<int> _userid_list, System.Collections.Generic.List<string> _account_name_list)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_BUDDY_DELETE_REQ);
		MPT_UG_BUDDY_DELETE_REQ _transaction = new MPT_UG_BUDDY_DELETE_REQ();
		_transaction._userid_list = _userid_list;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_buddy_find_req(string _nick_name)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_BUDDY_FIND_REQ);
		MPT_UG_BUDDY_FIND_REQ _transaction = new MPT_UG_BUDDY_FIND_REQ();
		_transaction._nick_name = _nick_name;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_buddy_detail_req(int _target_userid)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_BUDDY_DETAIL_REQ);
		MPT_UG_BUDDY_DETAIL_REQ _transaction = new MPT_UG_BUDDY_DETAIL_REQ();
		_transaction._target_userid = _target_userid;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_mail_list_req(bool _b_recv_mail_box, Int16 _page)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_MAIL_LIST_REQ);
		MPT_UG_MAIL_LIST_REQ _transaction = new MPT_UG_MAIL_LIST_REQ();
		_transaction._b_recv_mail_box = _b_recv_mail_box;
		_transaction._page = _page;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_mail_send_req(send_mail _send_mail)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_MAIL_SEND_REQ);
		MPT_UG_MAIL_SEND_REQ _transaction = new MPT_UG_MAIL_SEND_REQ();
		_transaction._send_mail = _send_mail;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_mail_open_req(int _mail_id)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_MAIL_OPEN_REQ);
		MPT_UG_MAIL_OPEN_REQ _transaction = new MPT_UG_MAIL_OPEN_REQ();
		_transaction._mail_id = _mail_id;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	/// <summary>
	/// A null or empty invite list sends nothing.
	/// </summary>
	public void send_battle_invite_req(System.Collections.Generic.List<int> _invite_userid_list)
	{
		if( null == _invite_userid_list || _invite_userid_list.Count <= 0)
			return;

		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_BATTLE_INVITE_REQ);
		MPT_UG_BATTLE_INVITE_REQ _transaction = new MPT_UG_BATTLE_INVITE_REQ();
		_transaction._invite_userid_list = _invite_userid_list;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_mail_delete_req(System.Collections.Generic.List<int> _mail_id_list)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_MAIL_DELETE_REQ);
		MPT_UG_MAIL_DELETE_REQ _transaction = new MPT_UG_MAIL_DELETE_REQ();
		_transaction._mail_id_list = _mail_id_list;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}
	
	public void send_mail_attach_recv_req(int _mail_id)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_MAIL_ATTACH_RECV_REQ);
		MPT_UG_MAIL_ATTACH_RECV_REQ _transaction = new MPT_UG_MAIL_ATTACH_RECV_REQ();
		_transaction._mail_id = _mail_id;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_gs_change_req(Int16 _change_gscode)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_GS_CHANGE_REQ);
		MPT_UG_GS_CHANGE_REQ _transaction = new MPT_UG_GS_CHANGE_REQ();
		_transaction._change_gs_code = _change_gscode;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_lobby_data_req()
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_LOBBY_DATA_REQ);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	/// <summary>
	/// Around requests name a centre character and a count, range requests a start index and a
	/// count; the count is a byte, so 0 to 255 entries.
	/// </summary>
	public void send_pvp_total_rank_arround_req(int _charid, byte _elem_count)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_PVP_TOTAL_RANK_ARROUND_REQ);
		MPT_UG_PVP_TOTAL_RANK_ARROUND_REQ _transaction = new MPT_UG_PVP_TOTAL_RANK_ARROUND_REQ();
		_transaction._charid = _charid;
		_transaction._elem_count = _elem_count;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_pvp_total_rank_range_req( int _begin_index, byte _elem_count)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_PVP_TOTAL_RANK_RANGE_REQ);
		MPT_UG_PVP_TOTAL_RANK_RANGE_REQ _transaction = new MPT_UG_PVP_TOTAL_RANK_RANGE_REQ();
		_transaction._begin_index = _begin_index;
		_transaction._elem_count = _elem_count;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_pvp_buddy_rank_arround_req(int _charid, byte _elem_count)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_PVP_BUDDY_RANK_ARROUND_REQ);
		MPT_UG_PVP_BUDDY_RANK_ARROUND_REQ _transaction = new MPT_UG_PVP_BUDDY_RANK_ARROUND_REQ();
		UnityEngine.Debug.Log( string.Format("send_pvp_buddy_rank_arround_req({0}, {1})", _charid, _elem_count));
		_transaction._charid = _charid;
		_transaction._elem_count = _elem_count;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_pvp_buddy_rank_range_req( int _begin_index, byte _elem_count)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_PVP_BUDDY_RANK_RANGE_REQ);
		MPT_UG_PVP_BUDDY_RANK_RANGE_REQ _transaction = new MPT_UG_PVP_BUDDY_RANK_RANGE_REQ();
		_transaction._begin_index = _begin_index;
		_transaction._elem_count = _elem_count;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_pvp_result_notify(int _charid, bool _b_win)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_PVP_RESULT_NOTIFY);
		MPT_UG_PVP_RESULT_NOTIFY _transaction = new MPT_UG_PVP_RESULT_NOTIFY();
		_transaction._charid = _charid;
		_transaction._b_win = _b_win;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_pvp_rank_info_req(int _charid)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_PVP_RANK_INFO_REQ);
		MPT_UG_PVP_RANK_INFO_REQ _transaction = new MPT_UG_PVP_RANK_INFO_REQ();
		_transaction._charid = _charid;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_matched_pvp_zone_join_req(st_pc _st_pc)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_MATCHED_PVP_ZONE_JOIN_REQ);
		MPT_UG_MATCHED_PVP_ZONE_JOIN_REQ _transaction = new MPT_UG_MATCHED_PVP_ZONE_JOIN_REQ();

		_transaction._st_pc = _st_pc;
		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}


	/// <summary>
	/// The single-log overload wraps the entry in a new one-element list, so both overloads send
	/// the same request shape; a null log or list sends nothing.
	/// </summary>
	private void send_log_req(int _charid, game_log _game_log)
	{
		if( null == _game_log)
		{
			return;
		}
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_LOG_REQ);
		MPT_UG_LOG_REQ _transaction = new MPT_UG_LOG_REQ();
		
		_transaction._charid = _charid;
		_transaction._game_log_list = new System.Collections.Generic.List<game_log>();
		_transaction._game_log_list.Add( _game_log);
		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}
	
	private void send_log_req(int _charid, System.Collections.Generic.List<game_log> _game_log_list)
	{
		if( null == _game_log_list)
		{
			return;
		}
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_LOG_REQ);
		MPT_UG_LOG_REQ _transaction = new MPT_UG_LOG_REQ();
		
		_transaction._charid = _charid;
		_transaction._game_log_list = _game_log_list;
		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	/// <summary>
	/// Each typed log sender casts up to game_log only to pick the single-entry overload of
	/// send_log_req.
	/// </summary>
	public void send_log_shop(int _charid, shop_log p_log)
	{
		send_log_req(_charid, (game_log)p_log);
	}
	
	public void send_log_shop(int _charid, System.Collections.Generic.List<game_log> p_log_list)
	{
		send_log_req(_charid, p_log_list);
	}

	public void send_log_cash_item(int _charid, cash_item_log p_log)
	{
		send_log_req(_charid, (game_log)p_log);
	}

	public void send_log_consume_item(int _charid, item_consume_log p_log)
	{
		send_log_req(_charid, (game_log)p_log);
	}

	public void send_log_item_equip(int _charid, item_equip_log p_log)
	{
		send_log_req(_charid, (game_log)p_log);
	}

	public void send_log_strength(int _charid, strength_log p_log)
	{
		send_log_req(_charid, (game_log)p_log);
	}

	public void send_log_stamina(int _charid, stamina_log p_log)
	{
		send_log_req(_charid, (game_log)p_log);
	}

	public void send_log_dungeon(int _charid, dungeon_log p_log)
	{
		send_log_req(_charid, (game_log)p_log);
	}

	public void send_log_skill(int _charid, skill_log p_log)
	{
		send_log_req(_charid, (game_log)p_log);
	}

	public void send_log_quest(int _charid, quest_log p_log)
	{
		send_log_req(_charid, (game_log)p_log);
	}

	public void send_log_level_up(int _charid, level_up_log p_log)
	{
		send_log_req(_charid, (game_log)p_log);
	}

	public void send_wave_log(int _charid, wave_log p_log)
	{
		send_log_req(_charid, (game_log)p_log);
	}

	public void send_log_cash_shop(int _charid, cash_shop_log p_log)
	{
		send_log_req(_charid, (game_log)p_log);
	}
	
	public void send_log_cheat(int _charid, cheat_log p_log)
	{
		send_log_req(_charid, (game_log)p_log);
	}

	/// <summary>
	/// A null or empty nickname is refused locally with a log line and no request.
	/// </summary>
	public void send_nickname_register_req(string _nickname)
	{
		if( string.IsNullOrEmpty( _nickname))
		{
			UnityEngine.Debug.Log("send_nickname_register_req() argument is empty or null !!!");
			return;
		}

		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_NICKNAME_REGISTER_REQ);
		MPT_UG_NICKNAME_REGISTER_REQ _transaction = new MPT_UG_NICKNAME_REGISTER_REQ();

		_transaction._nickname = _nickname;
		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_stamina_use_req(e_stamina_consume _e_stamina_consume)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_STAMINA_USE_REQ);
		MPT_UG_STAMINA_USE_REQ _transaction = new MPT_UG_STAMINA_USE_REQ();

		_transaction._e_stamina_consume = _e_stamina_consume;
		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	/// <summary>
	/// Same around and range pattern as the pvp rank senders, applied to wave rankings.
	/// </summary>
	public void send_wave_total_rank_arround_req(int _charid, byte _elem_count)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_WAVE_TOTAL_RANK_ARROUND_REQ);
		MPT_UG_WAVE_TOTAL_RANK_ARROUND_REQ _transaction = new MPT_UG_WAVE_TOTAL_RANK_ARROUND_REQ();
		UnityEngine.Debug.Log( string.Format("send_wave_total_rank_arround_req({0}, {1})", _charid, _elem_count));
		_transaction._charid = _charid;
		_transaction._elem_count = _elem_count;
		
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_wave_total_rank_range_req( int _begin_index, byte _elem_count)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_WAVE_TOTAL_RANK_RANGE_REQ);
		MPT_UG_WAVE_TOTAL_RANK_RANGE_REQ _transaction = new MPT_UG_WAVE_TOTAL_RANK_RANGE_REQ();
		_transaction._begin_index = _begin_index;
		_transaction._elem_count = _elem_count;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_wave_buddy_rank_arround_req(int _charid, byte _elem_count)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_WAVE_BUDDY_RANK_ARROUND_REQ);
		MPT_UG_WAVE_BUDDY_RANK_ARROUND_REQ _transaction = new MPT_UG_WAVE_BUDDY_RANK_ARROUND_REQ();
		UnityEngine.Debug.Log( string.Format("send_wave_buddy_rank_arround_req({0}, {1})", _charid, _elem_count));
		_transaction._charid = _charid;
		_transaction._elem_count = _elem_count;
		
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_wave_buddy_rank_range_req( int _begin_index, byte _elem_count)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_WAVE_BUDDY_RANK_RANGE_REQ);
		MPT_UG_WAVE_BUDDY_RANK_RANGE_REQ _transaction = new MPT_UG_WAVE_BUDDY_RANK_RANGE_REQ();
		_transaction._begin_index = _begin_index;
		_transaction._elem_count = _elem_count;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	/// <summary>
	/// Negative points still go out; only exactly 0 is skipped.
	/// </summary>
	public void send_wave_result_notify(int _charid, int _acqu_wave_point)
	{
		// 0일 경우 리턴
		if(_acqu_wave_point == 0) {
			return;
		}

		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_WAVE_RESULT_NOTIFY);
		MPT_UG_WAVE_RESULT_NOTIFY _transaction = new MPT_UG_WAVE_RESULT_NOTIFY();
		_transaction._charid = _charid;
		_transaction._acqu_wave_point = _acqu_wave_point;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_wave_rank_info_req(int _charid)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_WAVE_RANK_INFO_REQ);
		MPT_UG_WAVE_RANK_INFO_REQ _transaction = new MPT_UG_WAVE_RANK_INFO_REQ();
		_transaction._charid = _charid;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_kakao_user_list_req(System.Collections.Generic.List<string> _kakao_id_list)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_KAKAO_USER_LIST_REQ);
		MPT_UG_KAKAO_USER_LIST_REQ _transaction = new MPT_UG_KAKAO_USER_LIST_REQ();
		_transaction._kakao_id_list = _kakao_id_list;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	/// <summary>
	/// An empty target id sends nothing.
	/// </summary>
	public void send_kakao_msg_send_histroy_record_req(string _to_kakao_id, e_kakao_msg_type _e_kakao_msg_type)
	{
		if( string.IsNullOrEmpty(_to_kakao_id))
		{
			return;
		}
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_KAKAO_MSG_SEND_HISTORY_RECORD_REQ);
		MPT_UG_KAKAO_MSG_SEND_HISTORY_RECORD_REQ _transaction = new MPT_UG_KAKAO_MSG_SEND_HISTORY_RECORD_REQ();
		_transaction._to_kakao_id = _to_kakao_id;
		_transaction._e_kakao_msg_type = _e_kakao_msg_type;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_kakao_msg_send_histroy_status_req()
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_KAKAO_MSG_SEND_HISTORY_STATUS_REQ);
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_stamina_gift_req(int _to_user_id, int _present_stamina)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_STAMINA_GIFT_REQ);
		MPT_UG_STAMINA_GIFT_REQ _transaction = new MPT_UG_STAMINA_GIFT_REQ();

		_transaction._to_userid = _to_user_id;
		_transaction._present_stamina = _present_stamina;
		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_stamina_recv_btn_active(bool _b_active)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_STAMINA_RECV_BTN_ACTIVE_REQ);
		MPT_UG_STAMINA_RECV_BTN_ACTIVE_REQ _transaction = new MPT_UG_STAMINA_RECV_BTN_ACTIVE_REQ();

		_transaction._b_active = _b_active;
		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_delete_account()
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_DELETE_ACCOUNT_REQ);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_recovery_account()
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_RECOVERY_ACCOUNT_REQ);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_stamina_buy_req(int _buy_stamina)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_STAMINA_BUY_REQ);

		MPT_UG_STAMINA_BUY_REQ _transaction = new MPT_UG_STAMINA_BUY_REQ();
		_transaction._buy_stamina = _buy_stamina;
		
		_transaction.write( _om );
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_char_slot_open_req(byte _slot_index)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_CHAR_SLOT_OPEN_REQ);
		
		MPT_UG_CHAR_SLOT_OPEN_REQ _transaction = new MPT_UG_CHAR_SLOT_OPEN_REQ();
		_transaction._slot_index = _slot_index;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_review_reward_req()
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_REVIEW_REWARD_REQ);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}
	
	public void send_coupon_reward_req(string _coupon_id)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_COUPON_REWARD_REQ);
		
		MPT_UG_COUPON_REWARD_REQ _transaction = new MPT_UG_COUPON_REWARD_REQ();
		_transaction._coupon_id = _coupon_id;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_add_stamina_req(int _add_stamina)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_ADD_STAMINA_REQ);
		
		MPT_UG_ADD_STAMINA_REQ _transaction = new MPT_UG_ADD_STAMINA_REQ();
		_transaction._add_stamina = _add_stamina;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_cashtem_value_req(e_gmoney_type _e_cashtem_type, int _push_index)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_CASHTEM_VALUE_REQ);
		
		MPT_UG_CASHTEM_VALUE_REQ _transaction = new MPT_UG_CASHTEM_VALUE_REQ();
		_transaction._buy_cashtem_type = _e_cashtem_type;
		_transaction._push_index = _push_index;
		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_os_record_req(string _device_id, byte _os_type)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_OS_RECORD_NOTIFY);
		
		MPT_UG_OS_RECORD_NOTIFY _transaction = new MPT_UG_OS_RECORD_NOTIFY();
		_transaction._device_id = _device_id;
		_transaction._os_type = _os_type;
		
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_zone_pwd_unlock_req()
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_ZONE_PWD_UNLOCK_REQ);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_pvp_team_select_req(byte _team_index)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_PVP_TEAM_SELECT_REQ);

		MPT_UG_PVP_TEAM_SELECT_REQ _transaction = new MPT_UG_PVP_TEAM_SELECT_REQ();
		_transaction._team_index = _team_index;
		
		_transaction.write( _om );
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}
	
	public void send_quest_reward_value_req(int _quest_code)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_QUEST_REWARD_VALUE_REQ);
		MPT_UG_QUEST_REWARD_VALUE_REQ _transaction = new MPT_UG_QUEST_REWARD_VALUE_REQ();
		_transaction._quest_code = _quest_code;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_matched_zone_join_req(int _world_code, st_pc _st_pc)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_MATCHED_ZONE_JOIN_REQ);

		MPT_UG_MATCHED_ZONE_JOIN_REQ _transaction = new MPT_UG_MATCHED_ZONE_JOIN_REQ();
		_transaction._world_code = _world_code;
		_transaction._st_pc = _st_pc;
		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	/// <summary>
	/// Assigned after send_msg returns, even if the send was dropped as blocked, and replaced by
	/// every newer request; parsing copies its fields into the next shop value reply.
	/// </summary>
	public MPT_UG_SHOP_VALUE_REQ _latest_sent_MPT_UG_SHOP_VALUE_REQ;

	/// <summary>
	/// A null or empty trade list sends nothing and leaves the previously remembered request in
	/// place.
	/// </summary>
	public void send_shop_value_req(e_shop_table _e_shop_table, e_shop_act _e_shop_act, byte _current_char_level, System.Collections.Generic.List<shop_trade_basis> _shop_trade_basis_list)
	{
		if( null == _shop_trade_basis_list || _shop_trade_basis_list.Count <= 0)
		{
			return;
		}
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_SHOP_VALUE_REQ);
		MPT_UG_SHOP_VALUE_REQ _transaction = new MPT_UG_SHOP_VALUE_REQ();
		
		_transaction._e_shop_table = _e_shop_table;
		_transaction._e_shop_act = _e_shop_act;
		_transaction._lv = _current_char_level;
		_transaction._shop_trade_basis_list = _shop_trade_basis_list;
		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
		_latest_sent_MPT_UG_SHOP_VALUE_REQ = _transaction;
	}

	public void send_on_pause_notify(bool _b_on_pause)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_ON_PAUSE_NOTIFY);
		
		MPT_UG_ON_PAUSE_NOTIFY _transaction = new MPT_UG_ON_PAUSE_NOTIFY();
		_transaction._b_on_pause = _b_on_pause;
		_transaction.write( _om );
		
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_channel_list_req()
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_CHANNEL_LIST_REQ);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_zone_info_req(int _zone_code)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_ZONE_INFO_REQ);
		
		MPT_UG_ZONE_INFO_REQ _transaction = new MPT_UG_ZONE_INFO_REQ();
		_transaction._zone_code = _zone_code;
		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	public void send_char_value_check_req(int _charid, e_char_value_type _e_char_value_type, int _check_value)
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_VALUE_CHECK_REQ);
		
		MPT_UG_VALUE_CHECK_REQ _transaction = new MPT_UG_VALUE_CHECK_REQ();
		_transaction._charid = _charid;
		_transaction._e_char_value_type = _e_char_value_type;
		_transaction._check_value = _check_value;
		_transaction.write( _om );

		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}

	/// <summary>
	/// Sends only the id; the reply reaches OnMPID_GU_KEEPALIVE_CHECK_REP with just the sender
	/// connection.
	/// </summary>
	public void send_keep_alive_req()
	{
		NetOutgoingMessage _om = create_msg(eMobilePid.MPID_UG_KEEPALIVE_CHECK_REQ);
		send_msg(m_to_gs_connection, _om, NetDeliveryMethod.ReliableOrdered);
	}
}
