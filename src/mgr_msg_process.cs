/*
 * Applies game-server replies for the lobby. The login data goes into _self_user, and the local
 * player's control is created or reused and given a copy of that user. The manager also handles
 * the nickname result, fills _dic_list_room from zone lists, copies join or create results into
 * mgr_gui's room info, and creates or removes other players' controls. The singleton is created on
 * demand like mgr_msg_custom's.
 */
using UnityEngine;
using System.Collections.Generic;
using Lidgren.Network;
using qualalio;

public class mgr_msg_process : MonoBehaviour
{
	public query_empty _query_net;

	public query_string _qurery_string;

	private static mgr_msg_process m_singleton;

	/// <summary>
	/// get_data writes this version, and load refuses saved data with a higher one.
	/// </summary>
	public int _version = 1;
	public storage_user _self_user = new storage_user();
	
	public bool _is_room = false;
    public room_info _room_info = new room_info();
	public Dictionary<int, room_info> _dic_list_room = new Dictionary<int, room_info>();

    //......................................................................................
    public static mgr_msg_process singleton
	{
		get
		{
			if ( m_singleton == null )
			{
				GameObject mg = new GameObject( "mgr_msg_process", typeof( mgr_msg_process ) );
				
				m_singleton = mg.GetComponent( typeof( mgr_msg_process )) as mgr_msg_process;
			}
			
			return m_singleton;
		}
	}

	void Awake()
	{
		m_singleton = this;
	}

	/// <summary>
	/// The payload holds only the version Int32.
	/// </summary>
	public byte[] get_data()
	{ 
		NetOutgoingMessage data = mgr_network.singleton.network.create_ostrm();
		data.Write( _version );
		return data.Data;
	}

    /// <summary>
    /// Returns false for null data or a saved version above _version. Example: with _version 1,
    /// saved version 2 gives false, and saved version 1 gives true.
    /// </summary>
    public bool load(byte[] p_data)
    {
        if (p_data == null)
        {
            return false;
        }

		NetIncomingMessage data = new NetIncomingMessage();
		data.Data = p_data;
		data.LengthBytes = p_data.Length;
		
        int version = data.ReadInt32();
        if (version > _version)
        {
			return false;
        }
        
        return true;
    }
    
	
	public void apply_query_net()
	{
		if( _query_net != null)
		{
			_query_net();
		}
	}
	
	public void apply_query_string( string p_val)
	{
		if( _qurery_string != null)
		{
			_qurery_string(p_val);
		}
	}


    public void net_char_lobby_data_notify(MPT_GU_CHAR_LOBBY_DATA_NOTIFY _packet)
    {
        if (_packet._st_buddy._b_nickname_registered == false)
        {
            Debug.Log("NONE registered NickName");
        }

        Debug.Log(string.Format("_userid {0}", _packet._st_buddy._userid));
        Debug.Log(string.Format("_account_name {0}", _packet._st_buddy._account_name));
        Debug.Log(string.Format("coin {0},   gold {1}", _packet._st_buddy._coin, _packet._st_buddy._gold));

		// The nickname is copied only when the server reports it as registered.
		if (_packet._st_buddy._b_nickname_registered == true)
		{
			Debug.Log(string.Format("_nickname {0}", _packet._st_buddy._nickname));
			_self_user._nickname = _packet._st_buddy._nickname;
		}
		
		_self_user._id = _packet._st_buddy._userid;
		_self_user._account_name = _packet._st_buddy._account_name;
		_self_user._gold = _packet._st_buddy._gold;
		_self_user._coin = _packet._st_buddy._coin;
		// These fields come from the native login wrapper, not from the packet.
		_self_user._profile_image_url = mgr_wrap_native.singleton._login._profile_image_url;
        _self_user._dw_tx_event = mgr_wrap_native.singleton._login._dw_tx_event;
		_self_user._b_error = mgr_wrap_native.singleton._login._b_error;
		_self_user._b_complete = mgr_wrap_native.singleton._login._b_complete;

        // load data
        bool reset_data = false;

        if (_packet._st_buddy._data0 != null)
        {
			// The result of load is only logged afterwards.
			reset_data = load( _packet._st_buddy._data0);
        }

        Debug.Log(string.Format("version {0}, {1}", _version, reset_data));

        int charid = -1;
        int select_char_id = 0;

        // A positive id in slot 0 selects an existing character. Otherwise send_create_control
        // asks the server to make one, and net_create_control_rep handles the reply.
        if (_packet._st_buddy._slot_charid_list[0] > 0)
        {
            select_char_id = _packet._st_buddy._slot_charid_list[0];
        }

        Debug.Log(string.Format("_slot_charid_list slot 0 --> ({0})", _packet._st_buddy._slot_charid_list[0]));

        if (select_char_id <= 0)
        {
            mgr_wrap_net.singleton.send_create_control(0);
        }
        else
        {
            // After a reconnect the slot's control is held already and keeps its net id.
            obj_control t_held = mgr_obj.singleton.get_obj_control(select_char_id);
            obj_control oc = null != t_held ? t_held : mgr_obj.singleton.create_obj_control
            (
                select_char_id,
                Vector3.zero,
                Quaternion.identity,
                mgr_obj.singleton._root_game
            );
        
            if (null != oc)
            {
                Debug.Log("create_obj_control");
                oc._type = e_ctl_type._e_char;
                // The control gets a copy of _self_user as it stands after the fields above.
                oc._sto_user.copy(_self_user);
                oc._b_self = true;

                mgr_obj.singleton.set_self_control(oc);

                // The character's data blocks come with the lobby's list; without them they are
                // asked for.
                st_char_data t_char_data = null == _packet._st_char_data_list ? null : _packet._st_char_data_list.Find(p_data => p_data._charid == select_char_id);
                if (null != t_char_data)
                {
                    mgr_network.singleton.set_char_data(t_char_data);
                }
                else
                {
                    mgr_wrap_net.singleton.send_load_char_req(select_char_id);
                }

                // The user update is asked for only when a control was obtained.
                mgr_wrap_net.singleton.send_user_update_req();
            }
        }

        Debug.Log(string.Format("_latest_update_char_id ({0})", _packet._st_buddy._latest_update_char_id));

        // A character update is requested whichever branch ran.
        mgr_wrap_net.singleton.send_char_update_req();
        
        mgr_gui.singleton.complete_connect_gs();

		// The nickname prompt appears only after the connection is marked complete and only for
		// unregistered users.
		if (!_packet._st_buddy._b_nickname_registered)
		{
			mgr_gui.singleton.request_nickname();
		}
		
		mgr_gui.singleton.request_show_btn_start();
    }

	public void net_nicname_register_rep( MPT_GU_NICKNAME_REGISTER_REP _packet)
	{
		Debug.Log("OnMPID_GU_NICKNAME_REGISTER_REP");

		// On failure the nickname panel gets an empty name and the error to show.
		if( _packet._e_result_code != MPT_GU_NICKNAME_REGISTER_REP.e_result_code.e_succeed)
		{
			// error: a name another holds, or one not to be used
			int t_error = _packet._e_result_code == MPT_GU_NICKNAME_REGISTER_REP.e_result_code.e_duplicated_name ? 2075 : 2081;
			// The error text comes from the string table by key.
			mgr_gui.singleton.request_nickname_query( string.Empty, table_string.singleton.get_string_by_key( t_error ));
			return;
		}

		// On success the name goes to both _self_user and the self control, and the panel gets the
		// name with an empty error.
		_self_user._nickname = _packet._nickname;

		obj_control temp_oc_self = mgr_obj.singleton.get_self_control();

		if (null != temp_oc_self)
		{
            temp_oc_self._sto_user._nickname = _packet._nickname;
		}

		mgr_gui.singleton.request_nickname_query( _packet._nickname, string.Empty);
	}

	/// <summary>
	/// Sets up the self control the same way as the lobby branch, but requests no character data
	/// and no user update.
	/// </summary>
	public void net_create_control_rep(MPT_GU_CREATE_NEW_CHAR_REP _packet)
	{
		obj_control oc = mgr_obj.singleton.create_obj_control
		(
			_packet._charid,
			Vector3.zero,
			Quaternion.identity,
			mgr_obj.singleton._root_game
		);

		if (null != oc)
		{
			Debug.Log("create_obj_control");
			oc._type = e_ctl_type._e_char;
			oc._sto_user.copy(_self_user);
			oc._b_self = true;
			
			mgr_obj.singleton.set_self_control(oc);
		}
		
		mgr_wrap_net.singleton.send_char_update_req();
	}

	public void net_zone_list_rep( MPT_GU_ZONE_LIST_REP _packet)
	{
		// Each reply rebuilds the room list and clears the PvP list first, so rooms from an
		// earlier page don't remain. A null zone vector leaves both empty.
		remove_room_info();
		ui_panel_multi_list pl_list = mgr_gui.singleton._pl_multi_list;
        if (null != pl_list)
        {
            pl_list.remove_list_pvp();
        }

        if (null == _packet._st_zone_vec)
		{
			return;
		}
        
		int count = _packet._st_zone_vec.Count;
		Debug.Log("OnMPID_GU_ZONE_LIST_REP size :" + count.ToString());
        for (int ii = 0; ii < count; ii++)
		{
			st_zone temp_zone_info = _packet._st_zone_vec[ii];
			// Every listed zone's code is set to 1 before it is stored, and net_zone_join_rep
			// later reads that value.
			temp_zone_info._zone_code = 1;
			// Keyed by zone id. If a reply repeats an id, add_room_info keeps the first entry.
			add_room_info(temp_zone_info._zone_id, temp_zone_info, temp_zone_info._e_zone_mode);
		}

        if (null != pl_list)
        {
            pl_list.m_page = _packet._page;
            pl_list.m_total_page = _packet._total_page;
            pl_list.update_list();
        }
    }

	public void net_zone_join_rep(int _fail_code, MPT_GU_ZONE_JOIN_REP _p)
	{
		Debug.Log(string.Format( "OnMPID_GU_ZONE_JOIN_REP  team {0} , max {1} ", _p._selected_team_index, _p._max_pc_count));
		
		// A nonzero fail code is only logged, and no state changes.
		if( _fail_code != 0)
		{
            Debug.Log("OnMPID_GU_ZONE_JOIN_REP fail _fail_code : " + _fail_code);
            return;
		}
		
        mgr_obj.singleton._host_id = _p._host_charid;
		obj_control temp_oc_self = mgr_obj.singleton.get_self_control();
        // The self control's _net_manager becomes its own char id from the reply.
        temp_oc_self._net_manager = _p._charid;
		
		mgr_gui.singleton._room_info._host_char_id = _p._host_charid;
		mgr_gui.singleton._room_info._zone_id = _p._zone_id;
		mgr_gui.singleton._room_info._mode = _p._e_zone_mode;
		mgr_gui.singleton._room_info._max_pc_count = _p._max_pc_count;
		// The zone code is the listed room's (-1 when it is no longer listed); host or guest is
		// the reply's.
		room_info t_room = get_room_info( _p._zone_id);
		mgr_gui.singleton._room_info._zone_code = null != t_room ? t_room._zone_code : -1;
		mgr_gui.singleton._room_info._b_host = mgr_obj.singleton.is_self_host();
		
		Debug.Log("OnMPID_GU_ZONE_JOIN_REP : " + _p._e_zone_mode);
		
		// The callback runs before the lobby room is requested.
		if( _query_net != null)
		{
			_query_net();
		}
		
		mgr_gui.singleton.request_lobby_room( _p._charid, mgr_gui.singleton._room_info);
	}
	
	public void net_create_zone_rep(int _zone_id, int _charid, int _selected_team_index)
	{
		obj_control temp_oc_self =  mgr_obj.singleton.get_self_control();
		
		Debug.Log(string.Format("OnMPID_GU_CREATE_ZONE_REP charid : {0} self id {1}", _charid, temp_oc_self._net_id));
		
		// The host id is stored before is_self_host is checked, so the check sees the new host. A
		// non-host returns with only the ids set.
		mgr_obj.singleton._host_id = _charid;
		temp_oc_self._net_manager = _charid;

		if (!mgr_obj.singleton.is_self_host())
		{
			return;
		}
		
		mgr_gui.singleton._room_info._host_char_id = _charid;
		mgr_gui.singleton._room_info._zone_id = _zone_id;
		// Zone code, mode and player limit come from this manager's own _room_info, not from the
		// reply.
		mgr_gui.singleton._room_info._zone_code = singleton._room_info._zone_code;
		mgr_gui.singleton._room_info._b_host = true;
		mgr_gui.singleton._room_info._mode = singleton._room_info._mode;
		mgr_gui.singleton._room_info._max_pc_count = singleton._room_info._max_pc_count;
		
		
		if( _query_net != null)
		{
			_query_net();
		}
		
		mgr_gui.singleton.request_lobby_room( _charid, mgr_gui.singleton._room_info);
	}
	
	/// <summary>
	/// The local player's own notification is ignored. Inside a room the GUI slot is filled before
	/// the control is created.
	/// </summary>
	public void net_create_pc_notify(MPT_GU_CREATE_PC_NOTIFY _packet)
	{
        if (mgr_obj.singleton.is_self(_packet._charid))
        {
            return;
        }

		bool is_jion = false;
		if( singleton._is_room)
		{
			// join lobby room
			Debug.Log("net_create_pc_notify");
			is_jion = true;
			mgr_gui.singleton.request_lobby_enter_room(_packet._charid, _packet._st_pc, (e_team_type)_packet._team_index);
		}
		
		obj_control oc = mgr_obj.singleton.create_obj_control
		(
			_packet._charid,
			Vector3.zero,
			Quaternion.identity,
			mgr_obj.singleton._root_game
		);
		
		if (null != oc)
		{
			Debug.Log("create_obj_control");
			oc._type = e_ctl_type._e_char;
			oc._b_self = false;
			
			// The control's state is read from the packet's PC data, and its _net_manager is its
			// own char id.
			oc.read(_packet._st_pc._data);
			oc._net_manager = _packet._charid;
		}
	}
	
	public void net_host_change_notify( int _host_charid)
	{
		// The host id is always updated, but the GUI is told only inside a room.
		mgr_obj.singleton._host_id = _host_charid;
		
		if( !singleton._is_room)
		{
			return;
		}

        mgr_gui.singleton.request_lobby_change_host(_host_charid );
	}
	
	// 방나가기, 게임종료, disconnect시
	public void net_zone_exit_notify( int _charid)
	{
		Debug.Log("net_zone_exit_notify - _charid 0 " + _charid);
		// When the local player leaves, every net object is cleared and the callback runs. For
		// another player, only that player's slot is closed and their object removed.
		if( mgr_obj.singleton.is_self(_charid))
		{
			mgr_obj.singleton.clear_net_obj();
			
			if( _query_net != null)
			{
				_query_net();
			}
			return;
		}
		
		mgr_gui.singleton.request_lobby_room_close_slot( _charid);
		mgr_obj.singleton.remove_net_obj(_charid);
	}
	
	/// <summary>
	/// Skips a null dictionary or an index that is already present, so the first entry for an index
	/// stays.
	/// </summary>
	public void add_room_info( int p_index, st_zone p_room, e_zone_mode p_mode)
	{
		if (null == _dic_list_room)
		{
			return;
		}
		
		if( _dic_list_room.ContainsKey(p_index))
		{
			return;
		}

		Debug.Log(string.Format("--------add_room_inforoom_idx : {0},title : {1} mode {2}", p_index, p_room._title, p_mode));
		
		room_info temp_room_info = new room_info();
		temp_room_info._word_code = p_room._world_code;
		temp_room_info._b_password_locked = p_room._b_password;
		temp_room_info._title = p_room._title;
		temp_room_info._zone_id = p_room._zone_id;
        temp_room_info._zone_code = p_room._zone_code;
		temp_room_info._host_account_name = p_room._host_account_name;
		temp_room_info._max_pc_count = p_room._max_pc_count;
		temp_room_info._cur_pc_count = p_room._cur_pc_count;
		temp_room_info._mode = p_mode;
        temp_room_info._host_level = p_room._host_char_lv;

		_dic_list_room.Add(p_index, temp_room_info);
	}
	
	/// <summary>
	/// Returns null when the list is null or the index is absent.
	/// </summary>
	public room_info get_room_info( int p_index)
	{
		if (null == _dic_list_room)
		{
			return null;
		}

		if( !_dic_list_room.ContainsKey(p_index))
		{
			return null;
		}
		
		return _dic_list_room[ p_index];
	}
	
	public void remove_room_info()
	{
		_dic_list_room.Clear();
	}
}
