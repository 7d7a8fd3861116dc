/*
 * Unity component that holds the client's Network object. It drives that object and a timer
 * manager once per frame, and receives the server's packet callbacks (the OnMPID_ methods),
 * handing most of them on to the GUI, message-process and custom-message managers. It keeps the
 * character's three data blocks (indices 0 to 2) as byte arrays: set_char_data stores them and
 * reads them into the self control's obj_property, and the update methods send the stored blocks
 * back with send_char_update_req. It also keeps the server clock offset and the next stamina gift
 * and rank calculation times, which the countdown getters and get_server_now use. Awake builds the
 * network, timer and string checkers, so the validation methods return false until it has run.
 */
using System.Collections.Generic;
using UnityEngine;
using Lidgren.Network;
using qualalio;
using System;
using System.IO;


/// <summary>
/// One live instance is expected: the singleton getter builds one on demand, and Awake points
/// m_singleton at whichever instance wakes last.
/// </summary>
public class mgr_network : MonoBehaviour
{
    
    [SerializeField]
    public e_server_type _server_type;

    public FenteRio.web _web;
    /// <summary>
    /// Static, so it holds across instances. process_access_gs_without_select sends the auth
    /// request only while this is true; otherwise it only hides the processing message.
    /// </summary>
    public static bool m_b_auto_login = true;

    /// <summary>
    /// These three start at the local time, so each get_next_*_timespan returns roughly zero
    /// (slightly negative) until a server packet sets a real time.
    /// </summary>
    DateTime m_next_stamina_gift_timed = DateTime.Now;
    DateTime m_next_pvp_rank_calc_timed = DateTime.Now;
    DateTime m_next_wave_rank_calc_timed = DateTime.Now;
   
    Network m_network;
    public Network network { get { return m_network; } }

    /// <summary>
    /// Created and started in Awake, then advanced once per frame in Update after the network.
    /// </summary>
    qualalio.timer_mng m_timer_mng;
    static mgr_network m_singleton = null;
    public static mgr_network singleton
    {
        get
        {
            if (m_singleton == null)
            {
                GameObject go = new GameObject("game_network", typeof(mgr_network));
                m_singleton = go.GetComponent(typeof(mgr_network)) as mgr_network;
            }
            return m_singleton;
        }
    }

    static int _before_mail_count = 0;
    static int _before_buddy_count = 0;
   

    /// <summary>
    /// Writes to persistentDataPath with FileMode.Create, which replaces any existing save of that
    /// name. Closing the BufferedStream flushes its buffer and closes the FileStream under it.
    /// </summary>
    void save_player_info(player_info _player_info)
    {
        string save_file_name = "qualalio_player_info.sav";

        // 파일 써주기
        System.IO.FileStream fls = new System.IO.FileStream(Application.persistentDataPath + "/" + save_file_name, System.IO.FileMode.Create);
        System.IO.BufferedStream bio = new System.IO.BufferedStream(fls);

        _player_info.save(bio);

        bio.Close();
    }

    /// <summary>
    /// FileMode.Open throws FileNotFoundException when no save exists yet, so callers must expect
    /// that on a first run. The player_info is filled by its own load from the buffered stream.
    /// </summary>
    player_info load_player_info()
    {
        Debug.Log("Play_Info Load...START");

        player_info t_info = new player_info();

        string load_file_name = "qualalio_player_info.sav";

        System.IO.FileStream load_fls = new System.IO.FileStream(Application.persistentDataPath + "/" + load_file_name, System.IO.FileMode.Open);
        System.IO.BufferedStream load_bio = new System.IO.BufferedStream(load_fls);

        t_info.load(load_bio);

        load_bio.Close();

        return t_info;
    }

    /// <summary>
    /// Order matters: Network is built and given this component via Init before anything can call
    /// into it, and the checkers are built last. Both checkers depend on mgr_gui.singleton already
    /// having its language set.
    /// </summary>
    void Awake()
    {
        Application.targetFrameRate = 80;

        m_singleton = this;

        m_network = new Network();

        m_network.Init(this);

        m_timer_mng = new qualalio.timer_mng();

        m_timer_mng.begin(false);

        m_nickname_checker = new string_checker();
        // Only the _e_ch GUI language selects the e_tw nickname rules. Every other language,
        // including any added later, gets the e_kor rules.
        if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_ch)
        {
            m_nickname_checker.load_nickname_check_rule(e_service_lang.e_tw);
        }
        else
        {
            m_nickname_checker.load_nickname_check_rule(e_service_lang.e_kor);
        }
        
        m_couponid_checker = new string_checker();
        m_couponid_checker.load_couponid_check_rule();
    }

    public FenteRio.web get_web() { return _web; }

    /// <summary>
    /// All three validators return false while their checker is null, which is the case before
    /// Awake, so early checks reject every input.
    /// </summary>
    public  bool is_valid_nickname_length(string _nick_name)
    {
        if (m_nickname_checker == null)
        {
            return false;
        }
        return m_nickname_checker.is_valid_length(_nick_name);
    }
    
    public bool is_valid_nickname( string _nick_name)
    {
        if (m_nickname_checker == null)
        {
            return false;
        }
        return m_nickname_checker.is_valid(_nick_name);
    }

    public bool is_valid_couponid(string _couponid)
    {
        if (m_couponid_checker == null)
        {
            return false;
        }
        return m_couponid_checker.is_valid(_couponid);
    }

    /// <summary>
    /// The result is positive while the target time is in the future and negative once it has
    /// passed; nothing clamps it. Example: with a gift at 10:05:00 and a local time of 10:03:30,
    /// the result is 1:30.
    /// </summary>
    public TimeSpan get_next_stamina_charge_timespan()
    {
        return m_next_stamina_gift_timed - DateTime.Now;
    }

    public TimeSpan get_next_pvp_rank_calc_timespan()
    {
        return m_next_pvp_rank_calc_timed - DateTime.Now;
    }

    public TimeSpan get_next_wave_rank_calc_timespan()
    {
        return m_next_wave_rank_calc_timed - DateTime.Now;
    }

	void Start () 
    {
	}

    Vector3 m_v_net_pos = Vector3.zero;
    Vector3 m_v_net_dir = Vector3.zero;
	
	/// <summary>
	/// The network is processed before the timer manager on every frame. Both null checks keep a
	/// frame with a missing object from throwing.
	/// </summary>
	void Update ()
    {
        if(m_network != null)
        {
            m_network.Process();
        }

        if(m_timer_mng != null)
        {
            m_timer_mng.process();
        }
	}
    /// <summary>
    /// Ends the network when this component is destroyed, including when its scene object is
    /// unloaded.
    /// </summary>
    void OnDestroy()
    {
        if (m_network != null)
        {
            m_network.End();
        }
    }

    /// <summary>
    /// Does nothing without a network or while one is already connected. OnConnect("es") sets the
    /// flag that is_es_connected reads, so later calls stop reconnecting.
    /// </summary>
    public void connect_es(string p_id)
    {
        if (m_network != null)
        {
            if (m_network.is_es_connected() == false)
            {
                m_network.Connect_es(p_id);
            }
        }
    }

    public bool is_es_connected()
    {
        if (m_network == null)
        {
            return false;
        }
        return m_network.is_es_connected();
    }

    public string _str_notice = "http://203.0.113.10/mobile/notice.php";

    /// <summary>
    /// PlayerPrefs has no bool type, so auto access is stored as 1 for true and 0 for false. Save
    /// writes the three keys to disk immediately instead of waiting for application quit.
    /// </summary>
    public void save_st_prefs_account(st_prefs_account _st_prefs_account)
    {
        PlayerPrefs.SetString("qualalio_account_id", _st_prefs_account._id);
        PlayerPrefs.SetString("qualalio_account_pwd", _st_prefs_account._pwd);
        int t_auto_access = _st_prefs_account._b_auto_access == true ? 1 : 0;
        PlayerPrefs.SetInt("qualalio_auto_access", t_auto_access);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A full save sends all three blocks. Stat changes send block 0. Inventory, quick slot and
    /// skill changes all send block 1. Block 2 goes out only with a full save.
    /// </summary>
    public void on_char_save_req(obj_property _prop)
    {
        update_entire_char_data(_prop);
    }

    public void on_char_stat_update(obj_property _prop)
    {
        update_char_data(_prop, 0);
    }

    public void on_inven_update(obj_property _prop)
    {
        update_char_data(_prop, 1);
    }

    public void on_quick_slot_update(obj_property _prop)
    {
        update_char_data(_prop, 1);
    }

    public void on_skill_update(obj_property _prop)
    {
        update_char_data(_prop, 1);
    }

    /// <summary>
    /// Sends whatever get_char_data_stream returns for the index: the last stored block, or a fresh
    /// empty stream if none was stored. The property only supplies m_obj_id here; its current
    /// values are not serialized.
    /// </summary>
    public void update_char_data(obj_property _prop, int _data_index)
    {
        byte[] t_data_stream = get_char_data_stream(_prop, _data_index);
        m_network.send_char_update_req(_prop.m_obj_id, null, _data_index, t_data_stream);
    }

    /// <summary>
    /// Sends three separate requests in index order 0, 1, 2, each carrying that index's stored or
    /// empty block.
    /// </summary>
    public void update_entire_char_data(obj_property _prop)
    {
        for (int t_data_index = 0; t_data_index <3; ++t_data_index)
        {
            byte[] t_data_stream = get_char_data_stream(_prop, t_data_index);
            m_network.send_char_update_req(_prop.m_obj_id, null, t_data_index, t_data_stream);
        }
    }

    // the character's data blocks (0 to 2) as the game server last gave them
    byte[][] m_char_data_stream = new byte[3][];

    /// <summary>
    /// A _data_index outside 0 to 2 throws IndexOutOfRangeException on the block array. _prop is
    /// not read here.
    /// </summary>
    public byte[] get_char_data_stream(obj_property _prop, int _data_index)
    {
        // The stored block goes back as it came. Without one, the network's factory gives an
        // empty stream and the caller receives its backing Data array as is.
        if (null != m_char_data_stream[_data_index])
        {
            return m_char_data_stream[_data_index];
        }
        NetOutgoingMessage t_write_data = m_network.create_ostrm();

        return t_write_data.Data;
    }

    // The character data from the lobby or a load reply: each block is stored and read into the
    // self control's property.
    public void set_char_data(st_char_data _st_char_data)
    {
        // With no self control, t_prop stays null. The blocks are then only stored, not read, so a
        // later update still sends the server's data.
        obj_control t_ctrl = mgr_obj.singleton.get_self_control();
        obj_property t_prop = null == t_ctrl ? null : t_ctrl.GetComponent<obj_property>();
        // Block N comes from field _dataN. A null field is skipped, so the stored block for that
        // index is left as it was.
        byte[][] t_blocks = { _st_char_data._data0, _st_char_data._data1, _st_char_data._data2 };
        for (int t_data_index = 0; t_data_index < t_blocks.Length; ++t_data_index)
        {
            if (null != t_blocks[t_data_index])
            {
                set_char_data_stream(t_prop, t_blocks[t_data_index], t_data_index);
            }
        }
    }

    // 오브젝트 프로퍼티에 역스트림으로 읽은 데이터 것을 대입
    public void set_char_data_stream(obj_property _prop, byte[] _data, int _data_index)
    {
        // Stored before the null check, so the block is cached even when no property exists. The
        // array reference itself is kept, so later changes to _data show up here.
        m_char_data_stream[_data_index] = _data;
        if (null == _prop)
        {
            return;
        }

        // Wraps the byte array in a NetIncomingMessage with LengthBytes set to its size, so the
        // property's readers consume it from the start and stop at its end.
        NetIncomingMessage t_read_data = new NetIncomingMessage();
        t_read_data.Data = _data;
        t_read_data.LengthBytes = _data.Length;

        // The data index (0 to 2, as stored above) picks which parts of the property are read.
        if (_data_index == 0)
        { 
            // Scene data is read before equipped items because the block is read sequentially.
            // Swapping these calls would misread both.
            _prop.read_scene(t_read_data);
            _prop.read_equip_item(t_read_data);
        }
        else if (_data_index == 1)
        {
            _prop.read_data_skill_slot(t_read_data);
        }
        else if (_data_index == 2)
        {
            _prop.read_quest_info(t_read_data);
        }
    }

    /// <summary>
    /// Only "es" changes state here: it marks the network as connected to the es server, which
    /// connect_es checks before connecting again.
    /// </summary>
    public void OnConnect(string _obj_name, int _charid)
    {
        switch (_obj_name)
        {
            case "es":
                {
                    if (m_network != null)
                    {
                        m_network.m_is_connected_es = true;
                    }

                }
                break;
            case "gs":
                {

                }
                break;
            case "client":
                {
                    
                }
                break;
        }
    }

    /// <summary>
    /// Only reasons containing "System Fail" (case-sensitive) produce a message. Replace strips
    /// every occurrence of the prefix, not just a leading one.
    /// </summary>
    public void OnDisconnect(string _obj_name, string _reason, int _charid)
    {
        switch (_obj_name)
        {
            case "es":
                {
                    if (_reason.Contains("System Fail"))
                    {
                        // Example: "System Fail : maintenance" becomes "maintenance".
                        string s = _reason.Replace("System Fail : ", string.Empty);
                        mgr_gui.singleton.show_server_disconnect_msg(s);
                    }
                }
                break;
            case "gs":
                {
                    if (_reason.Contains("System Fail"))
                    {
                        // This prefix has no trailing space, so "System Fail : maintenance"
                        // becomes " maintenance", with its leading space kept.
                        string s = _reason.Replace("System Fail :", string.Empty);
                        mgr_gui.singleton.show_server_disconnect_msg(s);
                    }
                    else if (false == _reason.Contains("duplication access"))
                    {
                        mgr_gui.singleton.show_reconnect_msg();
                    }
                }
                break;

            case "client":
                {

                }
                break;

        }
    }

    public void OnMPID_GU_VALUE_CHECK_ECHO_REP(NetIncomingMessage _im)
    {
        byte test1 = _im.ReadByte();
        short test2 = _im.ReadInt16();
        int test3 = _im.ReadInt32();
        float test4 = _im.ReadFloat();
        double test5 = _im.ReadDouble();
        string test6 = _im.ReadString();
    }

    public void OnMPID_GU_CMD_MSG_REP(NetIncomingMessage _im)
    {
        Int32 result = _im.ReadInt32();
        string t_msg = _im.ReadString();
    }

    /// <summary>
    /// Opens the fixed address set on the next line with Application.OpenURL, which hands it to the
    /// platform's browser.
    /// </summary>
    public void ok_open_url()
    {
        string _url = string.Empty;
        _url = "http://m.publisher.example/link/update/index.php?gid=roh&market=5&apptype=43";
        
        Application.OpenURL(_url);
    }

    /// <summary>
    /// Opens the address held in _str_notice. Since that field is public, it can be changed on the
    /// instance before this is called.
    /// </summary>
    public void open_notice()
    {
        Application.OpenURL(_str_notice);
    }

    /// <summary>
    /// Each group info is appended to _lst_info, not replacing it, so a second notify adds its
    /// groups after the first ones. complete_connect_server runs only after the list is filled.
    /// </summary>
    public void OnMPID_EU_GS_ACCESS_DATA_NOTIFY(NetConnection _connection, MPT_EU_GS_ACCESS_DATA_NOTIFY _packet)
    {
        mgr_gui.singleton._server_info._version = _packet._vesion;
        mgr_gui.singleton._server_info._id = _packet._id;
        mgr_gui.singleton._server_info._pw = _packet._pwd;

        foreach (gs_group_info ginfo in _packet._gs_group_info_list)
        {
            mgr_gui.singleton._server_info._lst_info.Add(ginfo);
        }

        mgr_gui.singleton.complete_connect_server();
    }

    /// <summary>
    /// The endpoint and credentials are stored on the network first, whether or not the auth
    /// request is sent now, so a later auth can use them.
    /// </summary>
    public void process_access_gs_without_select(gs_group_info _gs_access_info, string _id, string _pw)
    {
        m_network.m_gs_access_ep = _gs_access_info._gs_access_ep;
        m_network.m_account_name = _id;
        m_network.m_account_pwd = _pw;

        if (m_b_auto_login)
        {
            m_network.send_auth_req_(_id, _pw);
        }
        else
        {
            mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);
        }
    }

    public void OnMPID_GU_AUTH_NOTIFY(NetConnection _connection, MPT_GU_AUTH_NOTIFY _packet)
    {
        mgr_wrap_native.log("OnMPID_GU_AUTH_NOTIFY()");

        // Pending packet transactions are cleared and the reconnect and channel-change messages
        // are hidden before the result is examined, so this happens for every fail code.
        network.m_packet_transaction.clear();

        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_reconnect_ing);
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_change_channel);

        string result = string.Empty;
        switch (_packet._failcode)
        {
            case 0:
                {
                    result = "Auth Succeed";
                    // On success, the connection's _netid becomes the server's gs code, and an os
                    // record request goes out with the device UUID and the value 1.
                    _connection._netid = _packet._gs_code;

                    mgr_wrap_net.singleton.send_os_record_req(network.GetUUID(), 1);
                    break;
                }
            case 1:
                {
                    result = "Auth Failed";
                    mgr_gui.singleton.show_msg_by_string_index(e_ui_msg_type._e_normal, "msg_fail_autho", e_ui_msg._e_ok);
                    break;
                }
            case 2:
                {
                    result = "Duplication Access";
                    mgr_gui.singleton.show_msg_by_string_index(e_ui_msg_type._e_normal, "msg_duplicate_access", e_ui_msg._e_ok);
                }
                // A fail code other than 0, 1 or 2 shows no message, and the log line ends with an
                // empty result.
                break;
        }

        mgr_wrap_native.log(String.Format("OnMPID_GU_AUTH_NOTIFY() : "+result));
    }

    public void OnMPID_GU_CHAR_LOBBY_DATA_NOTIFY(NetConnection _connection, MPT_GU_CHAR_LOBBY_DATA_NOTIFY _packet)
    {
        Debug.Log("OnMPID_GU_CHAR_LOBBY_DATA_NOTIFY");

        // These times feed get_next_pvp_rank_calc_timespan and get_next_wave_rank_calc_timespan.
        // They are set before the packet is passed to the message processor.
        m_next_pvp_rank_calc_timed = _packet._next_pvp_rank_calc_timed;
        m_next_wave_rank_calc_timed = _packet._next_wave_rank_calc_timed;

        mgr_msg_process.singleton.net_char_lobby_data_notify(_packet);
    }

    public void OnMPID_GU_CREATE_NEW_CHAR_REP(NetConnection _connection, MPT_GU_CREATE_NEW_CHAR_REP _packet)
    {        
        Debug.Log("OnMPID_GU_CREATE_NEW_CHAR_REP()");

		mgr_msg_process.singleton.net_create_control_rep (_packet);
    }

    public void OnMPID_GU_DELETE_CHAR_REP(NetConnection _connection, MPT_GU_DELETE_CHAR_REP _packet)
    {
    }

    public void OnMPID_GU_UPDATE_CHAR_REP(NetConnection _connection, MPT_GU_UPDATE_CHAR_REP _packet)
    {
        Debug.Log(string.Format("OnMPID_GU_UPDATE_CHAR_REP() ({0}, {1})", _packet._charid, _packet._dataindex));
    }

    public void OnMPID_GU_UPDATE_USER_REP(NetConnection _connection, MPT_GU_UPDATE_USER_REP _packet)
    {
        Debug.Log("OnMPID_GU_UPDATE_USER_REP()");
    }

    public void OnMPID_EU_GS_LIST_REP(st_gs_status[] _st_gs_status_array)
    {
        Debug.Log("OnMPID_EU_GS_LIST_REP( count:"+_st_gs_status_array.Length+")");
    }

    public void OnMPID_GU_CREATE_ZONE_REP(
        int _zone_id            
        , int _charid            
        , int _selected_team_index
        )
    {
        Debug.Log("OnMPID_GU_CREATE_ZONE_REP  "+ _selected_team_index);

		mgr_msg_process.singleton.net_create_zone_rep(_zone_id, _charid, _selected_team_index);
    }

    public void OnMPID_GU_ZONE_LIST_REP(NetConnection _connection, MPT_GU_ZONE_LIST_REP _packet)
    {
        Debug.Log("OnMPID_GU_ZONE_LIST_REP");

		mgr_msg_process.singleton.net_zone_list_rep(_packet);
    }

    public void OnMPID_GU_ZONE_JOIN_REP(int _fail_code, MPT_GU_ZONE_JOIN_REP _p)
    {
        Debug.Log(string.Format("OnMPID_GU_ZONE_JOIN_REP  team {0} , max {1} ", _p._selected_team_index, _p._max_pc_count));

		mgr_msg_process.singleton.net_zone_join_rep (_fail_code, _p);
    }

    /// <summary>
    /// Ready changes are applied only while the room panel exists; otherwise the notify is dropped.
    /// </summary>
    public void OnMPID_GU_READY_NOTIFY(int _charid, byte _ready_button_active)
    {
        if (null != mgr_gui.singleton._pl_room)
        {
            mgr_gui.singleton._pl_room.change_ready(_charid, _ready_button_active);
        }
    }

    public void OnMPID_GU_START_NOTIFY(NetConnection _connection, MPT_GU_START_NOTIFY _packet)
    {
        Debug.Log("OnMPID_GU_START_NOTIFY : " + _packet._zone_code);
        mgr_msg_custom.singleton.net_hc_start_load(_packet._zone_code);
    }

    public void OnMPID_GU_ZONE_ENTER(int _charid, int _zone_id, int _host_charid)
    {
    }

    public void OnMPID_GU_CREATE_NPC_NOTIFY(int _charid, int _manager_charid, st_npc _st_npc)
    {
    }

    /// <summary>
    /// A peer record is added only the first time a charid is seen. A repeat notify for the same
    /// charid keeps the first record's data but is still forwarded.
    /// </summary>
    public void OnMPID_GU_CREATE_PC_NOTIFY(NetConnection _connection, MPT_GU_CREATE_PC_NOTIFY _packet)
    {
        if (!m_network.m_peer_dic.ContainsKey(_packet._charid))
        {           
            peer t_peer = new peer();
            t_peer._char_id = _packet._charid;
            t_peer._st_pc = _packet._st_pc;
            t_peer._st_peer = _packet._st_peer;
        
            m_network.m_peer_dic.Add(_packet._charid, t_peer);
        }

        mgr_msg_process.singleton.net_create_pc_notify(_packet);
    }

    public void OnMPID_GU_ZONE_EXIT_NOTIFY(int _charid)
    {
		mgr_msg_process.singleton.net_zone_exit_notify (_charid);
    }

    public void OnMPID_GU_UPDATE_POSITION_NOTIFY(int _charid, st_vec _st_pos, st_vec _st_dir)
    {
    }

    public void OnMPID_GU_SKILL_USE_NOTIFY(int _charid, int _skillcode, st_vec _st_pos, st_vec _st_dir)
    {
    }

    public void OnMPID_GU_ITEM_USE_NOTIFY(int _charid, int _itemcode)
    {
    }

    public void OnMPID_GU_STATE_CHANGE_NOTIFY(int _charid, int _statecode, st_vec _st_pos, st_vec _st_dir)
    {
    }

    public void OnMPID_GU_DAMAGE_CHANGE_NOTIFY(int _charid, int _damage)
    {
    }

    public void OnMPID_GU_CHAR_ACT_NOTIFY(int _charid, eCharActType _e_char_act_type, int _hitter_charid)
    {        
    }

    public void OnMPID_GU_HOST_CHANGE_NOTIFY(int _host_charid)
    {
        mgr_msg_process.singleton.net_host_change_notify(_host_charid);
    }

    public void OnMPID_GU_NPC_MANAGER_CHANGE_NOTIFY(int _charid, int _manager_charid)
    {
    }

    public void OnMPID_GU_ZONE_ACTIVE_NOTIFY(bool _b_active)
    {
    }

    public void OnMPID_GU_BATTLE_ENTER_REP(NetConnection _connection, MPT_GU_BATTLE_ENTER_REP _packet)
    {
    }

    public void OnMPID_GU_ZONE_CHAR_BAN_REP(NetConnection _connection, MPT_GU_ZONE_CHAR_BAN_REP _packet)
    {
    }

    public void OnMPID_GU_ZONE_CHAR_BAN_NOTIFY(NetConnection _connection)
    {
    }

    /// <summary>
    /// A reply without character data leaves the stored blocks and the property untouched.
    /// </summary>
    public void OnMPID_GU_LOAD_CHAR_REP(NetConnection _connection, MPT_GU_LOAD_CHAR_REP _packet)
    {
        if (null != _packet._st_char_data)
        {
            set_char_data(_packet._st_char_data);
        }
    }

    public void OnMPID_GU_LOBBY_COMMUNITY_COUNT_REP(NetConnection _connection, MPT_GU_LOBBY_COMMUNITY_COUNT_REP _packet)
    {
    }

    public void OnMPID_GU_RECOMMEND_BUDDY_LIST_REP(NetConnection _connection, MPT_GU_RECOMMEND_BUDDY_LIST_REP _packet)
    {
        if (_packet._list == null)
        {
            return;
        }
    }

    public void OnMPID_GU_BUDDY_LIST_REP(NetConnection _connection, MPT_GU_BUDDY_LIST_REP _packet)
    {
        if (_packet._list == null)
        {
            return;
        }

    }

    public void OnMPID_GU_BUDDY_INVITE_LIST_REP(NetConnection _connection, MPT_GU_BUDDY_INVITE_LIST_REP _packet)
    {
        Debug.Log("OnMPID_GU_BUDDY_INVITE_LIST_REP");
        if (_packet._list == null)
        {
            return;
        }
    }

    public void OnMPID_GU_BUDDY_INVITE_RECV_LIST_REP(NetConnection _connection, MPT_GU_BUDDY_INVITE_RECV_LIST_REP _packet)
    {
        if (_packet._list == null)
        {
            return;
        }
    }

    public void OnMPID_GU_BUDDY_INVITE_REP(NetConnection _connection, MPT_GU_BUDDY_INVITE_REP _packet)
    {

    }

    public void OnMPID_GU_BUDDY_INVITE_CANCEL_REP(NetConnection _connection, MPT_GU_BUDDY_INVITE_CANCEL_REP _packet)
    {
        if (_packet._userid_list == null)
        {
            return;
        }

    }

    public void OnMPID_GU_BUDDY_ACCEPT_REP(NetConnection _connection, MPT_GU_BUDDY_ACCEPT_REP _packet)
    {
    }

    public void OnMPID_GU_BUDDY_REJECT_REP(NetConnection _connection, MPT_GU_BUDDY_REJECT_REP _packet)
    {
    }

    public void OnMPID_GU_BUDDY_DELETE_REP(NetConnection _connection, MPT_GU_BUDDY_DELETE_REP _packet)
    {
    }

    public void OnMPID_GU_BUDDY_FIND_REP(NetConnection _connection, MPT_GU_BUDDY_FIND_REP _packet)
    {
    }

    public void OnMPID_GU_BUDDY_DETAIL_REP(NetConnection _connection, MPT_GU_BUDDY_DETAIL_REP _packet)
    {
        if (_packet._list == null)
        {
            return;
        }

    }

    public void OnMPID_GU_MAIL_LIST_REP(NetConnection _connection, MPT_GU_MAIL_LIST_REP _packet)
    {
        if (_packet._mail_thumb_list == null)
        {
            return;
        }

    }

    public void OnMPID_GU_MAIL_RECV_NOTIFY(NetConnection _connection, MPT_GU_MAIL_RECV_NOTIFY _packet)
    {
    }

    public void OnMPID_GU_MAIL_SEND_REP(NetConnection _connection, MPT_GU_MAIL_SEND_REP _packet)
    {
    }

    public void OnMPID_GU_MAIL_OPEN_REP(NetConnection _connection, MPT_GU_MAIL_OPEN_REP _packet)
    {
    }

    public void OnMPID_GU_MAIL_DELETE_REP(NetConnection _connection, MPT_GU_MAIL_DELETE_REP _packet)
    {
    }

    public void OnMPID_GU_MAIL_ATTACH_RECV_REP(NetConnection _connection, MPT_GU_MAIL_ATTACH_RECV_REP _packet)
    {

    }

    public void OnMPID_GU_BATTLE_INVITE_NOTIFY(NetConnection _connection, MPT_GU_BATTLE_INVITE_NOTIFY _packet)
    {
    }

    public void OnMPID_GU_BATTLE_INVITE_REP(NetConnection _connection, MPT_GU_BATTLE_INVITE_REP _packet)
    {
    }

    /// <summary>
    /// The gs_change message is hidden for both outcomes before either branch runs.
    /// </summary>
    public void OnMPID_GU_GS_CHANGE_REP(NetConnection _connection, MPT_GU_GS_CHANGE_REP _packet)
    {
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_gs_change);

        if (_packet._b_succeed)
        {
            // The old connection's _netid is set to -1 and it is disconnected before connecting to
            // the new endpoint with the user id and the packet's auth key. The change-channel
            // message stays up until OnMPID_GU_AUTH_NOTIFY hides it.
            _connection._netid = -1;
            _connection.Disconnect(string.Empty);

            network.gs_change_connect_gs(_packet._ep, network._self_userid, _packet._auth_key);


            mgr_gui.singleton.show_msg_by_string_index(e_ui_msg_type._e_change_channel, "msg_change_channel", e_ui_msg._e_none);

        }
        else
        {
            mgr_gui.singleton.show_msg_by_string_index(e_ui_msg_type._e_normal, "msg_fail_change_gs", e_ui_msg._e_ok);
        }
    }

    public void OnMPID_GU_PVP_TOTAL_RANK_ARROUND_REP(NetConnection _connection, MPT_GU_PVP_TOTAL_RANK_ARROUND_REP _packet)
    {
        // A missing or empty rank list returns before logging.
        if (_packet._pvp_rank_info_list == null || _packet._pvp_rank_info_list.Count <= 0)
        {
            return;
        }

        Debug.Log("OnMPID_GU_PVP_TOTAL_RANK_ARROUND_REP");

        if (_packet._pvp_rank_info_list == null)
        {
            return;
        }
    }

    public void OnMPID_GU_PVP_TOTAL_RANK_RANGE_REP(NetConnection _connection, MPT_GU_PVP_TOTAL_RANK_RANGE_REP _packet)
    {
    }

    public void OnMPID_GU_PVP_BUDDY_RANK_ARROUND_REP(NetConnection _connection, MPT_GU_PVP_BUDDY_RANK_ARROUND_REP _packet)
    {
    }

    public void OnMPID_GU_PVP_BUDDY_RANK_RANGE_REP(NetConnection _connection, MPT_GU_PVP_BUDDY_RANK_RANGE_REP _packet)
    {
    }

    public void OnMPID_GU_PVP_RANK_INFO_REP(NetConnection _connection, MPT_GU_PVP_RANK_INFO_REP _packet)
    {
    }

    public void OnMPID_GU_MATCHED_ZONE_JOIN_REP(NetConnection _connection, MPT_GU_MATCHED_ZONE_JOIN_REP _packet)
    {
    }

    public void OnMPID_GU_MATCHED_PVP_ZONE_JOIN_REP(NetConnection _connection, MPT_GU_MATCHED_PVP_ZONE_JOIN_REP _packet)
    {
    }

    public void OnMPID_GU_SYSTEM_NOTICE_NOTIFY(NetConnection _connection, MPT_GU_SYSTEM_NOTICE_NOTIFY _packet)
    {
    }

    public void OnMPID_GU_CHAR_RECOVERY_LOBBY_DATA_NOTIFY(NetConnection _connection, MPT_GU_CHAR_RECOVERY_LOBBY_DATA_NOTIFY _packet)
    {         
    }

    public void OnMPID_GU_GAME_EVENT_NOTIFY(NetConnection _connection, MPT_GU_GAME_EVENT_NOTIFY _packet)
    {        
    }

    public void OnMPID_GU_NICKNAME_REGISTER_REP(NetConnection _connection, MPT_GU_NICKNAME_REGISTER_REP _packet)
    {
        Debug.Log("OnMPID_GU_NICKNAME_REGISTER_REP");
		mgr_msg_process.singleton.net_nicname_register_rep (_packet);
    }

    public void OnMPID_GU_WAVE_TOTAL_RANK_ARROUND_REP(NetConnection _connection, MPT_GU_WAVE_TOTAL_RANK_ARROUND_REP _packet)
    {
        Debug.Log("OnMPID_GU_WAVE_TOTAL_RANK_ARROUND_REP");
    }

    public void OnMPID_GU_WAVE_TOTAL_RANK_RANGE_REP(NetConnection _connection, MPT_GU_WAVE_TOTAL_RANK_RANGE_REP _packet)
    {
        Debug.Log("OnMPID_GU_WAVE_TOTAL_RANK_RANGE_REP");
    }

    public void OnMPID_GU_WAVE_BUDDY_RANK_ARROUND_REP(NetConnection _connection, MPT_GU_WAVE_BUDDY_RANK_ARROUND_REP _packet)
    {
        Debug.Log("OnMPID_GU_WAVE_BUDDY_RANK_ARROUND_REP");
    }

    public void OnMPID_GU_WAVE_BUDDY_RANK_RANGE_REP(NetConnection _connection, MPT_GU_WAVE_BUDDY_RANK_RANGE_REP _packet)
    {
        Debug.Log("OnMPID_GU_WAVE_BUDDY_RANK_RANGE_REP");
    }

    public void OnMPID_GU_WAVE_RANK_INFO_REP(NetConnection _connection, MPT_GU_WAVE_RANK_INFO_REP _packet)
    {
        Debug.Log("OnMPID_GU_WAVE_RANK_INFO_REP");

        Debug.Log(string.Format("self_wave_rank_info[{0}, {1}, {2}]", _packet._charid, _packet._rank, _packet._wave_point));

    }

    public void OnMPID_GU_KAKAO_USER_LIST_REP(NetConnection _connection, MPT_GU_KAKAO_USER_LIST_REP _packet)
    {
        Debug.Log("OnMPID_GU_KAKAO_USER_LIST_REP");
    }

    public void OnMPID_GU_KAKAO_MSG_SEND_HISTORY_RECORD_REP(NetConnection _connection, MPT_GU_KAKAO_MSG_SEND_HISTORY_RECORD_REP _packet)
    {
        Debug.Log("OnMPID_GU_KAKAO_MSG_SEND_HISTORY_RECORD_REP");
    }

    public void OnMPID_GU_KAKAO_MSG_SEND_HISTORY_STATUS_REP(NetConnection _connection, MPT_GU_KAKAO_MSG_SEND_HISTORY_STATUS_REP _packet)
    {
        Debug.Log("OnMPID_GU_KAKAO_MSG_SEND_HISTORY_STATUS_REP");
    }

    // 스테미너 소모 결과
    public void OnMPID_GU_STAMINA_USE_REP(NetConnection _connection, MPT_GU_STAMINA_USE_REP _packet)
    {
        Debug.Log("OnMPID_GU_STAMINA_USE_REP()");
    }

    /// <summary>
    /// Set together by OnMPID_GU_STAMINA_NOTIFY. get_server_now combines the server time with the
    /// local time taken at the same moment.
    /// </summary>
    public DateTime _init_server_time = DateTime.MinValue;
    public DateTime _init_client_time = DateTime.MinValue;
    public TimeSpan _init_cs_time_gap = TimeSpan.Zero;

    /// <summary>
    /// Server time at the last sync plus the local time elapsed since then. Example: a sync at
    /// server 12:00:00 / local 11:58:00, read at local 11:58:30, gives 12:00:30. Before any sync,
    /// both fields are MinValue, so the result equals the local DateTime.Now.
    /// </summary>
    public DateTime get_server_now()
    {
        return _init_server_time + (DateTime.Now - _init_client_time);
    }

    // 일정 시간마다 스테미너 상태 갱신
    public void OnMPID_GU_STAMINA_NOTIFY(NetConnection _connection, MPT_GU_STAMINA_NOTIFY _packet)
    {
        Debug.Log("OnMPID_GU_STAMINA_NOTIFY()");

        // The server's clock and the next gift time, as the stamina timer counts them. An unset
        // date (MinValue) keeps the value there is.
        if (_packet._cur_server_time != DateTime.MinValue)
        {
            _init_server_time = _packet._cur_server_time;
            _init_client_time = DateTime.Now;
        }
        if (_packet._next_stamina_gift_time != DateTime.MinValue)
        {
            m_next_stamina_gift_timed = _packet._next_stamina_gift_time;
        }

        // The stamina count goes to the web's stamina coin as the web's player update applies it:
        // added, or set with its charge schedule.
        FenteRio.game_coin t_coin = (null == _web || null == _web._user_info._game_coin_mng) ? null : _web._user_info._game_coin_mng.get_game_coin("STAMINA");
        // With no web, no coin manager, or no "STAMINA" coin, the stamina value is dropped, though
        // the times above are still updated.
        if (null != t_coin)
        {
            // e_add adds the packet's stamina to the coin. Any other value type resets the coin's
            // schedule to that count, cast to uint, with DateTime.MinValue as the time argument.
            if (_packet._e_value_type == MPT_GU_STAMINA_NOTIFY.e_value_type.e_add)
            {
                t_coin.add_coin(_packet._stamina, _web.m_event_scheduler);
            }
            else
            {
                t_coin.reset_schedule((uint)_packet._stamina, DateTime.MinValue, _web.m_event_scheduler);
            }
        }
    }

    public void OnMPID_GU_STAMINA_GIFT_REP(NetConnection _connection, MPT_GU_STAMINA_GIFT_REP _packet)
    {
        Debug.Log("OnMPID_GU_STAMINA_GIFT_REP()");
    }

    public void OnMPID_GU_STAMINA_RECV_BTN_ACTIVE_REP(NetConnection _connection, MPT_GU_STAMINA_RECV_BTN_ACTIVE_REP _packet)
    {
        Debug.Log("OnMPID_GU_STAMINA_RECV_BTN_ACTIVE_REP()");
    }

    public void OnMPID_GU_DELETE_ACCOUNT_REP(NetConnection _connection)
    {
        Debug.Log("OnMPID_GU_DELETE_ACCOUNT_REP()");
    }

    public void OnMPID_GU_RECOVERY_ACCOUNT_REP(NetConnection _connection)
    {
        Debug.Log("OnMPID_GU_RECOVERY_ACCOUNT_REP()");
    }

    public void OnMPID_GU_STAMINA_BUY_REP(NetConnection _connection, MPT_GU_STAMINA_BUY_REP _packet)
    {
        Debug.Log("OnMPID_GU_STAMINA_BUY_REP()");
    }

    public void OnMPID_GU_CHAR_SLOT_OPEN_REP(NetConnection _connection, MPT_GU_CHAR_SLOT_OPEN_REP _packet)
    {
        Debug.Log("OnMPID_GU_CHAR_SLOT_OPEN_REP()");
    }

    public void OnMPID_GU_REVIEW_REWARD_REP(NetConnection _connection)
    {
        Debug.Log("OnMPID_GU_REVIEW_REWARD_REP()");
    }

    public void OnMPID_GU_COUPON_REWARD_REP(NetConnection _connection, MPT_GU_COUPON_REWARD_REP _packet)
    {
        Debug.Log("OnMPID_GU_COUPON_REWARD_REP()");
    }

    public void OnMPID_GU_ADD_STAMINA_REP(NetConnection _connection, MPT_GU_ADD_STAMINA_REP _packet)
    {
        Debug.Log("OnMPID_GU_ADD_STAMINA_REP()");
    }

    public void OnMPID_GU_CASHTEM_VALUE_REP(NetConnection _connection, MPT_GU_CASHTEM_VALUE_REP _packet)
    {
        Debug.Log("OnMPID_GU_CASHTEM_VALUE_REP()");
    }

    public void OnMPID_GU_PVP_TEAM_SELECTION_STATUS_NOTIFY(NetConnection _connection, MPT_GU_PVP_TEAM_SELECTION_STATUS_NOTIFY _packet)
    {
        Debug.Log("OnMPID_GU_PVP_TEAM_SELECTION_STATUS_NOTIFY()");
    }

    public void OnMPID_GU_PVP_TEAM_SELECT_NOTIFY(NetConnection _connection, MPT_GU_PVP_TEAM_SELECT_NOTIFY _packet)
    {
        Debug.Log("OnMPID_GU_PVP_TEAM_SELECT_NOTIFY()");
    }

    public void OnMPID_GU_PVP_TEAM_SELECT_REP(NetConnection _connection, MPT_GU_PVP_TEAM_SELECT_REP _packet)
    {
        Debug.Log("OnMPID_GU_PVP_TEAM_SELECT_REP()");
    }

    public void OnMPID_GU_QUEST_REWARD_VALUE_REP(NetConnection _connection, MPT_GU_QUEST_REWARD_VALUE_REP _packet)
    {
        Debug.Log("OnMPID_GU_QUEST_REWARD_VALUE_REP()");
    }

    public shop_price_table _shop_price_table;

    public void OnMPID_GU_SHOP_PRICE_TABLE_NOTIFY(NetConnection _connection, MPT_GU_SHOP_PRICE_TABLE_NOTIFY _packet)
    {
        Debug.Log("OnMPID_GU_SHOP_PRICE_TABLE_NOTIFY()");
    }

    public int get_shop_ui_value(e_shop_table _e_shop_table, int _shop_index, e_shop_act _e_shop_act)
    {
        return 0;
    }

    public void OnMPID_GU_SHOP_VALUE_REP(NetConnection _connection, MPT_GU_SHOP_VALUE_REP _packet)
    {
        
    }

    public void OnMPID_GU_DISCONNECT_NOTIFY(NetConnection _connection, MPT_GU_DISCONNECT_NOTIFY _packet)
    {
    }

    public void OnMPID_GU_NEXT_RANK_CALC_TIME_NOTIFY(NetConnection _connection, MPT_GU_NEXT_RANK_CALC_TIME_NOTIFY _packet)
    {
    }

    public void OnMPID_GU_CHANNEL_LIST_REP(NetConnection _connection, MPT_GU_CHANNEL_LIST_REP _packet)
    {
    }

    /// <summary>
    /// Null until the first table notify arrives. Each notify replaces the table reference, so
    /// readers must check for null.
    /// </summary>
    public act_info_table _act_info_table = null;
    public void OnMPID_GU_ACT_INFO_TABLE_NOTIFY(NetConnection _connection, MPT_GU_ACT_INFO_TABLE_NOTIFY _packet)
    {
        _act_info_table = _packet._act_info_table;        
    }

    /// <summary>
    /// Same rule as _act_info_table: null until its notify arrives, then replaced by each one.
    /// </summary>
    public strength_info_table _strength_info_table = null;

    public void OnMPID_GU_STRENGTH_INFO_TABLE_NOTIFY(NetConnection _connection, MPT_GU_STRENGTH_INFO_TABLE_NOTIFY _packet)
    {
        _strength_info_table = _packet._strength_info_table;         
    }

    public void OnMPID_GU_ZONE_INFO_REP(NetConnection _connection, MPT_GU_ZONE_INFO_REP _packet)
    {
    }

    public void OnMPID_GU_LEVEL_UP_LIMIT_NOTIFY(NetConnection _connection, MPT_GU_LEVEL_UP_LIMIT_NOTIFY _packet)
    {
    }

    public void OnMPID_GU_VALUE_CHECK_REP(NetConnection _connection, MPT_GU_VALUE_CHECK_REP _packet)
    {
    }

    public void OnMPID_GU_KEEPALIVE_CHECK_REP(NetConnection _connection)
    {
    }

    /// <summary>
    /// Custom packets go to mgr_msg_custom unchanged, tagged with the sender's charid, so it reads
    /// the message body itself.
    /// </summary>
    public  void OnCustomPacket(int _from_charid, eCustomPid _pid, NetIncomingMessage _im)
    {
        mgr_msg_custom.singleton.net_on_custom_packet(_from_charid, _pid, _im);        
    }

    public bool _b_single = false;

    /// <summary>
    /// Returns quietly without a web object. The friend list sent is always empty, and the device
    /// id is always the first argument. With no p_id, the device id also fills the second argument
    /// in place of the player id.
    /// </summary>
    public void connect_web(string p_id, string p_nick)
    {
        if (null == _web)
        {
            return;
        }

        List<string> t_facebook_friend_list = new List<string>();

        if (string.IsNullOrEmpty(p_id))
        {
            _web.send_login_req(FenteRio.util.get_device_id(), FenteRio.util.get_device_id(), p_nick, t_facebook_friend_list);
        }
        else
        {
            _web.send_login_req(FenteRio.util.get_device_id(), p_id, p_nick, t_facebook_friend_list);
        }
    }

    public string_checker m_nickname_checker;
    public string_checker m_couponid_checker;

    /// <summary>
    /// Returns null when no web object is set, so callers must check the result.
    /// </summary>
    public FenteRio.db_basis_info get_db_base_info()
    {
        if (null != _web)
        {
            return _web._db_basis_info;
        }

        return null;
    }

    public string get_device_id()
    {
        return FenteRio.util.get_device_id();
    }
}
