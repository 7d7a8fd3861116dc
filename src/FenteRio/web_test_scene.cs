/*
 * Drives a Unity test scene that sends requests through a server connection object from
 * immediate-mode GUI buttons, and shows server pushes as scrolling text. Start launches a
 * coroutine that loads game tables one per frame. In the default mode OnGUI offers login and
 * commands only after that coroutine sets its completion flag. OnGUI picks one of three modes from
 * static flags: a chat client, a hidden-dungeon client, or a login flow followed by a grid of
 * named commands. Incoming websocket packets reach the static on_message, which formats them into
 * two capped queues whose joined text OnGUI draws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZENVOVIA;
using MiniJSON;
using FenteRio;
using UnityEngine;


namespace FenteRio
{
public class web_test_scene : MonoBehaviour
{
    #region MEMBER_VARIABLE
    /// <summary>
    /// Every request goes through this object. It is public and never assigned in this class, so it
    /// must be set before any button is pressed. In the default mode it must also be set before
    /// table loading completes, because OnGUI dereferences it from then on.
    /// </summary>
    public web _web;								//..sber server object

	/// <summary>
	/// Text of the nickname field. It lives in a field because immediate-mode GUI hands back the
	/// edited value on every pass and has to be fed the same value on the next one.
	/// </summary>
	private string _nickname = string.Empty;
	/// <summary>
	/// Only read here: while true, a "Requesting" label is drawn over the login controls. This
	/// class never sets it.
	/// </summary>
	private bool b_pause;

	/// <summary>
	/// Chat input text. It is cleared right after each send, so one typed message is sent once.
	/// </summary>
	private string _chat_msg = string.Empty;

    /// <summary>
    /// Raw damage text. It is parsed to uint only when the attack button is pressed.
    /// </summary>
    private string _dungeon_damage = string.Empty;
    /// <summary>
    /// Dungeon id typed by the user. It is passed to dcs_connect unchanged.
    /// </summary>
    private string _dungeon_id = string.Empty;

    /// <summary>
    /// Set by Awake and never cleared. Because it is static, it stays true for the rest of the run
    /// once any instance has woken, even after that instance is destroyed.
    /// </summary>
    private static bool _b_web_test = false;

    /// <summary>
    /// Chat mode flag. OnGUI checks it before every other mode, and Start skips table loading while
    /// it is true.
    /// </summary>
    public static bool _b_chat_test = false;

    /// <summary>
    /// Hidden-dungeon mode flag. Besides outside assignment, the "dungeon_test" command sets it.
    /// </summary>
    public static bool _b_hidden_dungeon_test = false;

    /// <summary>
    /// Switches the chat UI from the connect button to the chat panel. OnGUI only reads it; this
    /// class never assigns it.
    /// </summary>
    public static bool _b_web_socket_connected = false;

    /// <summary>
    /// Read before a dungeon connect to drop the existing connection first. This class never
    /// assigns it.
    /// </summary>
    public static bool _b_dcs_web_socket_connected = false;

    /// <summary>
    /// Joined text of the chat queue, rebuilt on every on_ui_msg. It is drawn in an editable
    /// TextField, so local edits last only until the next message rebuilds it.
    /// </summary>
    public static string _chat_display = string.Empty;

    /// <summary>
    /// Last chat lines, each ending in a newline. on_ui_msg caps it at 20 entries.
    /// </summary>
    private static Queue<string> _chat_msg_que = new Queue<string>();

    /// <summary>
    /// Dungeon counterpart of _chat_display, rebuilt by on_dungeon_ui_msg.
    /// </summary>
    public static string _dungeon_display = string.Empty;

    /// <summary>
    /// Last dungeon log lines, capped at 20 the same way as the chat queue.
    /// </summary>
    private static Queue<string> _dungeon_msg_que = new Queue<string>();

	/// <summary>
	/// The singleton getter is the only place in this class that assigns it.
	/// </summary>
	public static web_test_scene m_singleton;			//..web_test_scene singleton

    /// <summary>
    /// Cleared before each rvr matching request. "test: rvr - quest end" sends it as the defender,
    /// so it is null there unless something outside this class stores the matched user.
    /// </summary>
    public static user_info _rvr_matched_user_info = null;

    /// <summary>
    /// Quest id picked by START_DOW_OPEN_QUESET. Zero means none has started, and
    /// END_DOW_OPEN_QUESET sends nothing while it is zero.
    /// </summary>
    public int start_dow_open_quest_id = 0;

    private static Dictionary<string, int> pd;
    #endregion

    #region MEMBER_FUNCTION
    /// <summary>
    /// Unity calls Start after Awake. In chat mode table loading never starts, so
    /// _b_table_load_complete stays false; the chat branch of OnGUI never checks it.
    /// </summary>
    void Start()
    {
        if (false == _b_chat_test) {
            StartCoroutine(load_table());
        }
    }

    void Awake()
    {
        _b_web_test = true;
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Static read-only views of the mode flags, usable without an instance.
    /// </summary>
    public static bool is_web_test()
    {
        return _b_web_test;
    }

    public static bool is_chat_test()
    {
        return _b_chat_test;
    }

    public static bool is_hidden_dungeon_test()
    {
        return _b_hidden_dungeon_test;
    }
    #endregion

    #region PUBLIC_FUNCTION
    /// <summary>
    /// When nothing is cached, creates a GameObject named after the class with this component
    /// attached, and caches that component. Adding the component runs Awake, and the new instance
    /// later runs Start, which begins loading tables unless chat mode is on.
    /// </summary>
    public static web_test_scene singleton
    {
        get
        {
            if( m_singleton == null ) {
                GameObject singleton = new GameObject("web_test_scene", typeof(web_test_scene) );
                m_singleton = singleton.GetComponent(typeof( web_test_scene )) as web_test_scene;
            }
            return m_singleton;
        }
    }

    /// <summary>
    /// Appends a newline, drops the oldest line when 20 are already queued, enqueues, then rebuilds
    /// _chat_display by concatenating every queued line. With 20 queued, 19 &lt; 20 holds, so one
    /// line is dequeued and the count stays at 20. With 19 queued nothing is dropped and the count
    /// becomes 20.
    /// </summary>
    public static void on_ui_msg(string msg)
    {
        msg += "\n";
        if (19 < _chat_msg_que.Count) {
            _chat_msg_que.Dequeue();
        }
        _chat_msg_que.Enqueue(msg);
        _chat_display = string.Empty;
        foreach(string temp in _chat_msg_que) {
            _chat_display += temp;
        }
    }


    /// <summary>
    /// Same capped-queue logic as on_ui_msg, but feeding _dungeon_display for the hidden-dungeon
    /// panel.
    /// </summary>
    public static void on_dungeon_ui_msg(string msg)
    {
        msg += "\n";
        if (19 < _dungeon_msg_que.Count) {
            _dungeon_msg_que.Dequeue();
        }
        _dungeon_msg_que.Enqueue(msg);
        _dungeon_display = string.Empty;
        foreach(string temp in _dungeon_msg_que) {
            _dungeon_display += temp;
        }
    }

    /// <summary>
    /// Dispatches a server packet on _pid. Payloads in _data are read as a List&lt;object&gt; of
    /// positional fields, and PIDs without a case are ignored. Each case assumes the list has the
    /// indices it reads. A shorter list throws ArgumentOutOfRangeException, and a payload that is
    /// not a list becomes null and throws NullReferenceException on first index.
    /// </summary>
    public static void on_message(ws_packet _packet)
    {
        // The "F" enum format gives the PID's name rather than its number, so log lines read as
        // names.
        string pid_str = _packet._pid.ToString("F");
        switch (_packet._pid)
        {
            case ws_packet.PID.NORMAL_CHAT:
                {
                    // Payload is [aid, msg], shown as "aid : msg".
                    List<object> l = _packet._data as List<object>;
                    string aid = l[0].ToString();
                    string msg = l[1].ToString();
                    on_ui_msg(aid + " : " + msg);
                }
                break;
            case ws_packet.PID.GACHAPON_BROADCAST:
                {
                    // Each entry is a dictionary read with json_dic_parse.parse_str for name, type
                    // and code. Every entry produces its own chat line and debug log.
                    List<object> l = _packet._data as List<object>;
                    foreach(object data in l)
                    {
                        Dictionary<string, object> data_dic = data as Dictionary<string, object>;
                        string name = json_dic_parse.parse_str("name", data_dic);
                        string type = json_dic_parse.parse_str("type", data_dic);
                        string code = json_dic_parse.parse_str("code", data_dic);
                        UnityEngine.Debug.Log(name + " : " + type + " : " + code);
                        on_ui_msg(name + " : " + type + " : " + code);
                    }
                }
                break;
            case ws_packet.PID.NOTICE:
                {
                    // Payload is [category, msg].
                    List<object> l = _packet._data as List<object>;
                    string category = l[0].ToString();
                    string msg = l[1].ToString();
                    UnityEngine.Debug.Log(category + " : " + msg);
                    on_ui_msg(category + " : " + msg);
                }
                break;
            case ws_packet.PID.DUNGEON_ENTER:
                {
                    // err가 있으면 에러처리
                    if (_packet._err != null) {
                        // A non-null _err takes priority over the data. Known codes map to
                        // readable text, and any other code is echoed in quotes. The break after
                        // the inner switch leaves the outer case, so the data list is never read
                        // on error.
                        UnityEngine.Debug.LogError("pid:" + pid_str + " err:"+_packet._err);
                        switch(_packet._err) {
                            case("NotOpened"):
                                on_dungeon_ui_msg(pid_str + " - dungeon is not opened");
                                break;
                            case("Expired"):
                                on_dungeon_ui_msg(pid_str + " - dungeon is expired");
                                break;
                            default:
                                on_dungeon_ui_msg(pid_str + " - unknown err: \"" + _packet._err + "\"");
                                break;
                        }
                        break;
                    }

                    // err가 없으면 데이터 검사
                    List<object> l = _packet._data as List<object>;
                    // Success payload is [did, aid, name]. _ret 0 reports success; any other value
                    // reports failure with the same dungeon id.
                    string did = l[0].ToString();
                    string aid = l[1].ToString();
                    string name = l[2].ToString();
                    UnityEngine.Debug.Log(did + " : " + aid + ":" + name);
                    if(_packet._ret == 0) {
                        on_dungeon_ui_msg(pid_str + " - success, dungeon_id:"+did);
                    } else {
                        on_dungeon_ui_msg(pid_str + " - fail, dungeon_id:"+did);
                    }
                }
                break;
            case ws_packet.PID.DUNGEON_OTHER_ENTER:
                {
                    // Another player entered. The payload has the same [did, aid, name] shape, but
                    // only the name is shown.
                    List<object> l = _packet._data as List<object>;
                    string did = l[0].ToString();
                    string aid = l[1].ToString();
                    string name = l[2].ToString();
                    on_dungeon_ui_msg(pid_str + " - name:" + name);
                }
                break;
            case ws_packet.PID.DUNGEON_EXIT:
                {
                    List<object> l = _packet._data as List<object>;
                    // Own exit shows only the return code; the data list is not indexed.
                    on_dungeon_ui_msg(pid_str + " ret:" + _packet._ret);
                }
                break;
            case ws_packet.PID.DUNGEON_OTHER_EXIT:
                {
                    List<object> l = _packet._data as List<object>;
                    // Another player left. The shape matches DUNGEON_OTHER_ENTER and only the name
                    // is shown.
                    string did = l[0].ToString();
                    string aid = l[1].ToString();
                    string name = l[2].ToString();
                    on_dungeon_ui_msg(pid_str + " - name:" + name);
                }
                break;
            case ws_packet.PID.DUNGEON_END:
                {
                    // Expects l[0] and l[1] to be lists, with at least two reward entries. Nothing
                    // from this case reaches the UI.
                    List<object> l = _packet._data as List<object>;
                    List<object> state = l[0] as List<object>;
                    List<object> rewards = l[1] as List<object>;
                    string reward = rewards[1].ToString();
                }
                break;
            case ws_packet.PID.DUNGEON_ATTACK:
                {
                    if (_packet._err != null) {
                        // Only "NotOpened" has readable text here. As in DUNGEON_ENTER, the break
                        // skips reading data after an error.
                        UnityEngine.Debug.LogError("pid:" + pid_str + " err:" + _packet._err);
                        switch (_packet._err) {
                            case ("NotOpened"):
                                on_dungeon_ui_msg(pid_str + " - dungeon is not opened");
                                break;
                            default:
                                on_dungeon_ui_msg(pid_str + " - unknown err: \"" + _packet._err + "\"");
                                break;
                        }
                        break;
                    }

                    List<object> l = _packet._data as List<object>;
                    // Payload is [did, boss_hp]. Only the boss hp goes to the dungeon panel.
                    string did = l[0].ToString();
                    string boss_hp = l[1].ToString();
                    UnityEngine.Debug.Log("dungeon_id: " + did + " boss_hp: " + boss_hp);
                    on_dungeon_ui_msg("boss_hp: " + boss_hp);
                }
                break;
            case ws_packet.PID.DUNGEON_FINISH:
                {
                    List<object> l = _packet._data as List<object>;
                    // Shows just the PID name; the payload is not indexed.
                    on_dungeon_ui_msg(pid_str);
                }
                break;
        }   
    }
    #endregion

    #region VIRTUAL_FUNCTION
    //---------------------------------------------------------------------
    void OnGUI()
	{
        // Unity may call OnGUI several times per frame, once per GUI event. GUI.Button returns
        // true only on the event where the click lands, so each press acts once. Chat mode wins
        // over hidden-dungeon mode when both flags are set.
        if(is_chat_test()) {
            if (false == _b_web_socket_connected) {
                // Until the connected flag is set, only this button shows. It fills access info
                // with a fixed host, port and name and passes it to cs_connect.
                if (GUI.Button(new Rect(10, 10, 150, 30), "chat_connect")) {
                    List<string> _log_msg_list = new List<string>();
                    st_cs_access_info _info = new st_cs_access_info();
                    _info._host = "192.168.51.13";
                    _info._port = 88;
                    _info._name = "1";
                    
                    _web.cs_connect(_info);
                }
            } else {
                // Chat panel: a history box above a one-line input.
                _chat_display = GUI.TextField(new Rect(0, 0, 400, 305), _chat_display);
                _chat_msg = GUI.TextArea(new Rect(0, 309, 400, 25), _chat_msg);
                Event e = Event.current;
                // Enter sends the input on any GUI event carrying the Return key. Empty text is
                // never sent.
                if (e.isKey && e.keyCode == KeyCode.Return && false == string.IsNullOrEmpty(_chat_msg) && 0 < _chat_msg.Length) {
                    _web.send_normal_chat(_chat_msg);
                    _chat_msg = string.Empty;
                }

                // The button next to the input sends with the same empty-text rule as Enter.
                if (GUI.Button(new Rect(405, 309, 40, 25), "전송") && false == string.IsNullOrEmpty(_chat_msg) && 0 < _chat_msg.Length) {
                    _web.send_normal_chat(_chat_msg);
                    _chat_msg = string.Empty;
                }

                if (GUI.Button(new Rect(405, 340, 80, 25), "연결종료")) {
                    // Closing leaves the UI as is until _b_web_socket_connected changes.
                    _web.cs_disconnect();
                }
            }
        }
        else if (is_hidden_dungeon_test()) {
            // Dungeon panel: a large log box above rows of labelled inputs and buttons, starting
            // at y = 365.
            _dungeon_display = GUI.TextField(new Rect(0, 0, 900, 355), _dungeon_display);
            int y = 365;
            GUI.Label(new Rect(0, y, 75, 50), "dungeon_id");
            _dungeon_id = GUI.TextArea(new Rect(100, y, 300, 25), _dungeon_id);
            // Any existing dungeon connection is dropped before connecting, so a new id starts
            // fresh. With an empty id the old connection is still closed, but no new one opens.
            if (GUI.Button(new Rect(405, y, 80, 25), "입장")) {
                if (_b_dcs_web_socket_connected) {
                    _web.dcs_disconnect();
                }
                if (false == string.IsNullOrEmpty(_dungeon_id) && 0 < _dungeon_id.Length) {
                    _web.dcs_connect(_dungeon_id);
                }
            }
            if (GUI.Button(new Rect(490, y, 80, 25), "퇴장")) {
                // Exit request with a fixed argument of 1.
                _web.send_dungeon_exit_req(1);
            }
            if (GUI.Button(new Rect(575, y, 80, 25), "연결종료")) {
                _web.dcs_disconnect();
            }
            // The next row sits 30 px lower, at y = 395.
            y += 30;
            GUI.Label(new Rect(0, y, 75, 50), "damage");
            _dungeon_damage = GUI.TextArea(new Rect(100, y, 300, 25), _dungeon_damage);
            if (GUI.Button(new Rect(405, y, 80, 25), "공격!")) {
                if (false == string.IsNullOrEmpty(_dungeon_damage) && 0 < _dungeon_damage.Length) {
                    UnityEngine.Debug.Log("send DUNGEON_ATTACK - damage:" + _dungeon_damage);
                    // Only empty input is caught beforehand. Non-numeric text makes uint.Parse
                    // throw FormatException, and negative or too-large values throw
                    // OverflowException.
                    _web.send_dungeon_attack_req(uint.Parse(_dungeon_damage));
                } else {
                    UnityEngine.Debug.LogError("damage is invalid");
                }
            }
        } else {
            // Default mode draws nothing else until load_table finishes. The label shows the raw
            // step counter, which ends at 27: 15 table loads plus 12 plain steps.
            if (_b_table_load_complete == false) {
                GUI.Label(new Rect(300, 100, 100, 50), string.Format("Table Loading {0}%", _table_load_progress_cur.ToString()));
                return;
            }
            
            if (b_pause) {
                // Drawn on top without hiding or disabling the buttons below.
                GUI.Label(new Rect(300, 100, 100, 50), "Requesting ..............");
			}
			
			// Login flow: e_none or e_fail shows a Login button. Nickname required or duplicated
			// shows a nickname field. Any other result shows the command grid. The device id fills
			// both of the first two arguments, and a null nickname sends a login without one.
			if (_web.get_login_result() == e_login_result.e_none || _web.get_login_result() == e_login_result.e_fail) {
				if (GUI.Button( new Rect( 10, 10, 150, 30 ), "Login" ) ) {
					List<string> _log_msg_list = new List<string>();
					
					_web.send_login_req( util.get_device_id(), util.get_device_id(), null, _log_msg_list );
				}
			} else if (_web.get_login_result() == e_login_result.e_nickname_require || _web.get_login_result() == e_login_result.e_nickname_duplication) {
				_nickname = GUI.TextArea( new Rect( 10, 20, 150, 30 ), _nickname );
				
				if (GUI.Button( new Rect( 165, 20, 50, 30 ), "Click" ) ) {
                    UnityEngine.Debug.Log("btn clicked");
					// Length is checked before content. Only a nickname passing both checks is
					// sent with the login request.
					if (false == web.singleton._db_basis_info._nickname_string_checker.is_valid_length(_nickname)) {
                        UnityEngine.Debug.Log("is_valid_length check is fail (2<=length<=10)");
					} else if (false == web.singleton._db_basis_info._nickname_string_checker.is_valid(_nickname)) {
                        UnityEngine.Debug.Log("is_vaild check is fail");
                    } else  {
                        UnityEngine.Debug.Log("login_req : "+ _nickname);
                        _web.send_login_req(util.get_device_id(), util.get_device_id(), _nickname, null);
					}
				} 
			} else {
				// selected is reset to 0 on every pass, so SelectionGrid returns a non-zero index
				// only on the event where a cell is clicked. That command then runs once, and the
				// next pass falls back to "empty", which does nothing.
				int selected = 0;
                string[] selectStrings = new string[]
				{
                    "empty"
                    ,"invasion_info_select"
                    ,"invasion_mine_create"
                    ,"invasion_party_deploy"
                    ,"invasion_matching"
                    ,"invasion_battle_start"
                    ,"invasion_battle_end"
                    ,"invasion_battle_end(succeed)"
                    ,"invasion_battle_get_reward"
                    ,"invasion_mine_get_reward"
				};
				// A height of 15*30 = 450 px is split among 3 rows, since 10 labels in 4 columns
				// need 3 rows.
				selected = GUI.SelectionGrid(new Rect(10, 11, 800, 15*30), selected, selectStrings, 4);

				// The switch matches the label text. A case runs only when its string exactly
				// equals an entry in selectStrings, and labels without a case reach default, which
				// logs the label.
				switch(selectStrings[selected])
				{
                    case "empty":
                        {
                            
                        }
                        break;
                    case "invasion_info_select":
                        {
                            _web.send_invasion_info_select_req();
                        }
                        break;
                    case "invasion_matching":
                        {
                            // This return ends the whole OnGUI pass, not just the case, so nothing
                            // later in the pass is drawn.
                            if (_web._user_info._st_invasion == null) {
                                UnityEngine.Debug.LogWarning("invasion info select first");
                                return;
                            }
                           _web.send_invasion_matching_req("gold");
                        }
                        break;
                    case "update_game_result random":
                        // Sends a fixed result value of 100.
                        _web.send_update_game_result(100);
                        break;
                    case "consume_ENERGY":
                        // Goes through web.singleton rather than _web; both are used across the
                        // cases.
                        web.singleton.send_consume_game_coin_req(100000, null);
                        break;
					case "send_buddy_select_recommended":
						_web.send_buddy_select_recommended_req();
						break;
					case "send_buddy_delete_req":
                        List<string> buddy_delete_str_list = new List<string>();
						// Sends an empty id list. The same holds for the reject case below.
						_web.send_buddy_delete_req(buddy_delete_str_list);
						break;
					case "send_buddy_reject_req":
                        List<string> buddy_reject_str_list = new List<string>();
                        _web.send_buddy_reject_req(buddy_reject_str_list);
						break;
					case "send_party_avatar_deploy":
						// Sends fixed literal arguments; their meaning by position is defined by
						// send_party_avatar_deploy_req.
						_web.send_party_avatar_deploy_req("534e344414101d3c110fd95e", 1, 0);
						break;
					case "send_party_avatar_move":
						_web.send_party_avatar_move_req(1, 0, 1, 1);
						break;
					case "send_party_avatar_removal":
						_web.send_party_avatar_removal_req(1, 1);
						break;
				    case "mail_recv_attach_all":
						_web.send_mail_recv_attached_req("535dffac082926b0196e2b66");
						break;
				    case "invite_kakao":
						_web.send_invite_kakao_req("aa");
						break;
				    case "gift_game_coin":
					    _web.send_gift_battery_req(web.singleton._user_info._aid);
					    break;
				    case "select random helper":
                        _web.send_select_random_helper_req();
					    break;
				    case "gacha_play (cash,ten times)":
				        // The three gacha cases differ in gacha id, cost type and cost amount; the
				        // NONE cost type is paired with a cost of 0.
				        _web.send_gacha_play_req(7261001, e_cost_type.CASH, 300);
					    break;
				    case "gacha_play (coin,one time)":
                        _web.send_gacha_play_req(7142001, e_cost_type.COIN, 100000);
					    break;
                    case "gacha_play (id:5,none,one time)":
                        _web.send_gacha_play_req(5, e_cost_type.NONE, 0);
                        break;
					case "test - send empty packet":
						// Cases of this kind pass only a command name to send_test_req and differ
						// only in that name.
						_web.send_test_req( "empty" );
						break;
				    case "mail_select":
					    _web.send_mail_select_req("535daee45bf449000062c5bb");
						
					    break;
						case "consume_STAMINA":
							_web.send_consume_game_coin_req(100000, null);
							break;
				    case "test: mail_recv":
						_web.send_test_req("mail_recv");
					    break;
				    case "test: mail_recv_coin":
						_web.send_test_req("mail_recv_coin");
					    break;
				    case "test: avatar_levelup":
						_web.send_test_req("avatar_levelup");
					    break; 
				    case "test: avatar_transcend":
						_web.send_test_req("avatar_transcend");
					    break; 
				    case "test: avatar_enchant":
						_web.send_test_req("avatar_enchant");
					    break; 
				    case "test: avatar_mix":
						_web.send_test_req("avatar_mix");
					    break; 
				    case "test: reward - random":
						_web.send_test_req("reward_random");
					    break;
				    case "test: reward - all":
						_web.send_test_req("reward_all");
					    break;
				    case "test: mission - select":
						_web.send_test_req("mission_select");
					    break;
				    case "test: mission - update":
						_web.send_test_req("mission_update");
					    break;
				    case "test: mission - get_reward":
						_web.send_test_req("mission_get_reward");
					    break;
				    case "test: pvp - matching":
						_web.send_pvp_matching_req();
					    break;
				    case "test: rvr - defence team deploy":
					    {
						    List<st_rvr_team_deploy> deploys = new List<st_rvr_team_deploy>();
						    st_rvr_team_deploy t;
						    // Builds two deploy entries, position 0 with team 1 and position 1
						    // with team 2, and sends them with a true flag.
						    t = new st_rvr_team_deploy(); t._pos = 0; t._team = 1; deploys.Add( t );
						    t = new st_rvr_team_deploy(); t._pos = 1; t._team = 2; deploys.Add( t );
						    _web.send_rvr_defence_team_deploy_req(true, deploys);
					    }
						break;
				    case "test: rvr - matching":
						_rvr_matched_user_info = null;
						_web.send_rvr_matching_req();
					    break;
				    case "test: rvr - quest end":
					    
					    st_rvr_attack_result rvr_attack_result = new st_rvr_attack_result();
					    rvr_attack_result._defence_user_info = _rvr_matched_user_info;
					    // Integer Random.Range excludes its upper bound, so values are 0..999 and
					    // odd ones win: 500 of the 1000 values. The three counts are each 0..9.
					    rvr_attack_result._b_win = (UnityEngine.Random.Range(0, 1000)%2 == 1)? true : false;
					    rvr_attack_result._death_avatar_count = (uint)UnityEngine.Random.Range(0, 10);
					    rvr_attack_result._kill_avatar_count = (uint)UnityEngine.Random.Range(0, 10);
					    rvr_attack_result._destroy_tower_count = (uint)UnityEngine.Random.Range(0, 10);
					    
					    // Sends quest id 100010 together with the random result built above.
					    _web.send_quest_end_req(100010, rvr_attack_result);
					    
					    break;
				    case "test: rvr - refresh":
					    _web.send_rvr_refresh_req();
					    break;
				    case "test: quest - end":
						_web.send_test_req("quest_end");
					    break;
						case "quest - end":
							// Quest end with fixed id and succeed type, all extra arguments null.
							_web.send_quest_end_req(200009, e_quest_end_type.e_succeed, null, null, null);
							break;
						case "hidden dungeon - end":
							// All hidden-dungeon cases share the same literal ids, so end,
							// get_reward, get_detail and enemies_info all refer to one dungeon.
							_web.send_hidden_dungeon_end_req(400000, "53f74fe7f5bacc0000ed7bc4", "8f3aab05-f141-4f75-b217-f8f599f084b1", 700, null, null);
							break;
						case "hidden dungeon - get_reward":
							_web.send_hidden_dungeon_get_reward_req(400000, "53f74fe7f5bacc0000ed7bc4", "8f3aab05-f141-4f75-b217-f8f599f084b1");
							break;
						case "hidden dungeon - get_list":
							_web.send_hidden_dungeon_get_list_req();
							break;
						case "hidden dungeon - get_detail":
							_web.send_hidden_dungeon_get_detail_req("53f74fe7f5bacc0000ed7bc4", "8f3aab05-f141-4f75-b217-f8f599f084b1");
							break;
						case "hidden dungeon - get_enemies_info":
							_web.send_hidden_dungeon_enemies_info_req("53f74fe7f5bacc0000ed7bc4", "8f3aab05-f141-4f75-b217-f8f599f084b1");
							break;
						case "dungeon_test":
							// Switches OnGUI into hidden-dungeon mode from the next pass. Nothing
							// in this class switches it back.
							_b_hidden_dungeon_test = true;
							break;
					case "buddy_visit":
						_web.send_buddy_visit_req(_web._user_info._aid);
						break;
					case "expand - team":
						// The three expand cases call send_shop_act_req with false and 0 and
						// differ only in product code.
						_web.send_shop_act_req(false, 1200003, 0);
						break;
					case "expand - avatar":
						_web.send_shop_act_req(false, 1200004, 0);
						break;
					case "expand - item":
						_web.send_shop_act_req(false, 1200005, 0);
						break;
					case "party - leader_select":
					    _web.send_party_leader_select_req(1, 1);
						break;
					case "buddy - summon":
						_web.send_buddy_summon_req("54128f8bbf646a580e789091");
						break;
					case "quest - start":
                        _web.send_quest_start_req(100006);
						break;
					case "quest - end_2":
						_web.send_quest_end_req(100006, e_quest_end_type.e_succeed, null, null, null);
						break;
						
					case "honor_gift":
						_web.send_buddy_honor_gift_req("54091383ae206dda7d2d2b99");
						break;
					case "point_shop_pd_list - pvp":
						// Point shop cases vary only the category string and the pay flag.
						_web.send_point_shop_pd_list_req("PVP", false);
						break;
					case "point_shop_pd_list - pvp(pay)":
						_web.send_point_shop_pd_list_req("PVP", true);
						break;
					case "point_shop_pd_list - rvr":
						_web.send_point_shop_pd_list_req("RVR", false);
						break;
					case "point_shop_pd_list - rvr(pay)":
						_web.send_point_shop_pd_list_req("RVR", true);
						break;
					case "point_shop_buy":
						// Buys one fixed point-shop product code.
						_web.send_point_shop_buy_req(10110011);
						break;
						
						case "pass_ticket_get_reward":
							{
								_web.send_pass_ticket_get_reward_req(200003, 1);
							}
							break;

						case "attr_bead_use":
							{
								_web.send_attr_bead_use_req(1);							
							}
							break;

						case "episode_quest_open":
							{
								_web.send_episode_quest_open_req(1000);
							}
							break;
						////////////////////////////////////////////
						//pvp2 테스트
						////////////////////////////////////////////
						case "pvp2_info":
							{
								_web.send_test_req("pvp2_info");
							}
							break;

						case "pvp2_search":
							{
								// Dev commands take a command name plus a JSON string; an empty
								// string sends no arguments.
								_web.send_dev_cmd_req("PVP2_SEARCH", "");
							}
							break;

						case "pvp2_start":
							{
								_web.send_test_req("pvp2_start");
							}
							break;

						case "pvp2_end":
							{
								_web.send_test_req("pvp2_end");
							}
							break;

						case "pvp2_get_reward":
							{
								_web.send_test_req("pvp2_get_reward");
							}
							break;

						case "pvp2_ranking":
							{
								_web.send_test_req("pvp2_ranking");
							}
							break;

						case "pvp2_history":
							{
								Dictionary<string, object> request = new Dictionary<string, object>();
								request.Add("cnt", 10);
								// MiniJSON serializes the dictionary to {"cnt":10}.
								_web.send_dev_cmd_req("PVP2_HISTORY", Json.Serialize(request));
							}
							break;
						////////////////////////////////////////////
						//tpvp 테스트
						////////////////////////////////////////////
						case "tpvp_info":
							{
								// The tpvp cases each send one dev command name with empty
								// arguments; only tpvp_history adds a count.
								_web.send_dev_cmd_req("TPVP_INFO", "");
							}
							break;

						case "tpvp_search":
							{
								_web.send_dev_cmd_req("TPVP_SEARCH", "");
							}
							break;

						case "tpvp_start":
							{
								_web.send_dev_cmd_req("TPVP_START", "");
							}
							break;

						case "tpvp_end":
							{
								_web.send_dev_cmd_req("TPVP_END", "");
							}
							break;

						case "tpvp_get_reward":
							{
								_web.send_dev_cmd_req("TPVP_GET_REWARD", "");
							}
							break;

						case "tpvp_ranking":
							{
								_web.send_dev_cmd_req("TPVP_RANKING", "");
							}
							break;

						case "tpvp_history":
							{
								Dictionary<string, object> request = new Dictionary<string, object>();
								request.Add("cnt", 10);
								_web.send_dev_cmd_req("TPVP_HISTORY", Json.Serialize(request));
							}
							break;
							
						////////////////////////////////////////////
						//충전 테스트
						////////////////////////////////////////////
						case "current_stamina_charge_ui_info":
							{
								// Reads locally held shop data and logs it; no request is sent.
								st_stamina_charge_ui_info info = web.singleton._db_basis_info._shop_basis_info.get_current_stamina_charge_ui_info();
								
								UnityEngine.Debug.Log("cost_cash : " + info._cost_cash);
								UnityEngine.Debug.Log("charge_stamina : " + info._charge_stamina);
								UnityEngine.Debug.Log("used_count : " + info._used_count);
								UnityEngine.Debug.Log("usable_count : " + info._usable_count);
							}
							break;
						
						case "current_gold_exchange_ui_info":
							{
								st_gold_exchange_ui_info info = web.singleton._db_basis_info._shop_basis_info.get_current_gold_exchange_ui_info();
								
								UnityEngine.Debug.Log("cost_cash : " + info._cost_cash);
								UnityEngine.Debug.Log("_exchange_gold : " + info._exchange_gold);
								UnityEngine.Debug.Log("used_count : " + info._used_count);
								UnityEngine.Debug.Log("usable_count : " + info._usable_count);
							}
							break;
							
						case "stamina_charge":
							{
								// Charge and exchange send requests without arguments.
								_web.send_stamina_charge_req();
							}
							break;
						
						case "gold_exchange":
							{
								_web.send_gold_exchange_req();
							}
							break;
						


						////////////////////////////////////////////

						//도탑: 아바타 강화 개발용 기능(사용자 정보의 아바타 리스트 -> 디버그 코드에 입력)

						case "avatar_enchant(도탑)":
							{
								// _debug_code holds an avatar id typed elsewhere. An empty code,
								// or an id not found among the user's avatars, logs a message and
								// breaks, so only ids present in user info are sent.
								if (string.IsNullOrEmpty(_web._debug_code) || string.Empty == _web._debug_code)
								{
									UnityEngine.Debug.Log("web_test_scene : avatar_enchant(도탑) _web._debug_code is empty");
									break;
								}

								if (_web._user_info.get_st_avatar(_web._debug_code) == null)
								{
									UnityEngine.Debug.Log("web_test_scene : avatar_enchant(도탑) : 강화할 아바타의 _id 값이 무효합니다.");
									break;
								}

								//강화 요청
								_web.send_avatar_enchant_req(_web._debug_code);
							}
							break;
						
						////////////////////////////////////////////
						//도탑: 아바타 진화 개발용 기능(사용자 정보의 아바타 리스트 -> 디버그 코드에 입력)
						////////////////////////////////////////////
						case "avatar_evolution(도탑)":
							{
								// Runs the same two checks as the enchant case before sending an
								// evolution request.
								if (string.IsNullOrEmpty(_web._debug_code) || string.Empty == _web._debug_code)
								{
									UnityEngine.Debug.Log("web_test_scene : avatar_evolution(도탑) _web._debug_code is empty");
									break;
								}

								if (_web._user_info.get_st_avatar(_web._debug_code) == null)
								{
									UnityEngine.Debug.Log("web_test_scene : avatar_enchant(도탑) : 강화할 아바타의 _id 값이 무효합니다.");
									break;
								}

								//진화 요청
								_web.send_avatar_evolution_req(_web._debug_code);
							}
							break;


						////////////////////////////////////////////
						//도탑: 아이템 조합 개발용 기능(테이블의 아이템 리스트 -> 디버그 코드에 입력)
						////////////////////////////////////////////
						case "item_mix(도탑)":
							{
								uint item_id;
								// TryParse fails on any text that is not a uint, not only on empty
								// text; each failure logs this message and skips the request.
								if (false == uint.TryParse(_web._debug_code, out item_id))
								{
									UnityEngine.Debug.Log("web_test_scene : item_mix(도탑) _web._debug_code is empty");
									break;
								}

								//조합 요청
								_web.send_item_mix_req(item_id);
							}
							break;
							
						////////////////////////////////////////////
						//도탑: 이벤트 정보 중, 메인 퀘스트 미개방 별 이벤트 정보
						////////////////////////////////////////////
						case "get_current_available_event_list":
							{
								UnityEngine.Debug.Log("get_current_available_event_list");
								// Lists the user's currently available events of type
								// "DOW_OPEN_QUEST" and logs their ids.
								List<info_event> ievent_list = _web._user_info.get_current_available_event_info_list("DOW_OPEN_QUEST");
								foreach(info_event ievent in ievent_list)
								{
									UnityEngine.Debug.Log("info_event : " + ievent.info_id);
								}
							}
							break;
							
						case "START_DOW_OPEN_QUESET":
							{
								UnityEngine.Debug.Log("START_DOW_OPEN_QUESET");

								List<info_event> ievent_list = _web._user_info.get_current_available_event_info_list("DOW_OPEN_QUEST");
								foreach(info_event ievent in ievent_list)
								{
									UnityEngine.Debug.Log("info_event : " + ievent.info_id);
								}

								if (0 < ievent_list.Count)
								{
									// The first event's info_key1, cast to int, is the key passed
									// to find_quest_info_list. The list is shuffled and its first
									// quest started, giving a random pick. The id is stored so
									// END_DOW_OPEN_QUESET can close that quest.
									List<info_quest> info_quest_list = table_quest.singleton.find_quest_info_list((int)ievent_list[0].info_key1);
									UnityEngine.Debug.Log("_info_quest_list.Count : " + info_quest_list.Count);

									if (0 < info_quest_list.Count)
									{
										info_quest_list.Shuffle();

										UnityEngine.Debug.Log(info_quest_list[0].info_id);

										start_dow_open_quest_id = info_quest_list[0].info_id;
										_web.send_quest_start_req((uint)info_quest_list[0].info_id);
									}
								}
							}
							break;
						
						case "END_DOW_OPEN_QUESET":
							{
								if (0 != start_dow_open_quest_id)
								{
									// Ends the stored quest with e_succeed_high.
									_web.send_quest_end_req((uint)start_dow_open_quest_id, e_quest_end_type.e_succeed_high);
								}
							}
							break;
							
						case "avatar_lock":
							{
								if (string.IsNullOrEmpty(_web._debug_code) || string.Empty == _web._debug_code)
								{
									UnityEngine.Debug.LogError("web_test_scene : avatar_lock _web._debug_code is empty");
									break;
								}

								// Expects "avatar_id,bool". For example "abc,true" splits into two
								// parts. Any extra comma gives more than two parts, and the entry
								// is rejected.
								string[] values = _web._debug_code.Split(new char[]{ ','});

								if (values.Length != 2)
								{
									UnityEngine.Debug.LogError("web_test_scene : _web._debug_code value is not [avatar_id, bool] format");
									break;
								}

								string _avatar_id = values[0];
								if (_web._user_info.get_st_avatar(_avatar_id) == null)
								{
									UnityEngine.Debug.LogError("web_test_scene : _web._user_info.get_st_avatar(_avatar_id) is null !!");
									break;
								}

								bool lock_state;
								// bool.TryParse accepts "true" or "false" in any letter case;
								// anything else logs an error and nothing is sent.
								if (false == bool.TryParse(values[1], out lock_state))
								{
									UnityEngine.Debug.LogError("web_test_scene : argument 2 bool.TryParse() Fail !!");
									break;
								}

								_web.send_avatar_lock_req(_avatar_id, lock_state);
							}
							break;

						case "random mode_party_deploy - pvp":
							{
								UnityEngine.Debug.Log("mode_party_deploy - pvp");
								// Starts from packet.create_request_dic, adds the mode type, and
								// sends it serialized as a MODE_PARTY_DEPLOY dev command.
								Dictionary<string, object> request = packet.create_request_dic();
								request.Add("type", "pvp");
								_web.send_dev_cmd_req("MODE_PARTY_DEPLOY", Json.Serialize(request));
							}
							break;

						case "random mode_party_deploy - tpvp":
							{
								UnityEngine.Debug.Log("mode_party_deploy - tpvp");
								Dictionary<string, object> request = packet.create_request_dic();
								request.Add("type", "tpvp");
								_web.send_dev_cmd_req("MODE_PARTY_DEPLOY", Json.Serialize(request));
							}
							break;

						case "skill_lv_up":
							{
								uint skill_code;
								// The skill code is read from _debug_code; non-uint text logs a
								// prompt and leaves the case.
								if (false == uint.TryParse(_web._debug_code, out skill_code))
								{
									UnityEngine.Debug.Log("web_test_scene : skill_code 값을 Debug_code 창에 입력해주세요");
									break;
								}
							}
							break;
							
						case "sp_charge":
						{
							// The break inside the block leaves the switch.
							_web.send_sp_charge_req();
							break;
						}
						
						case "get_current_sp_charge_ui_info":
						{
								// Logs only when the lookup returns info; a null result logs
								// nothing.
								st_sp_charge_ui_info info = _web._db_basis_info._shop_basis_info.get_current_sp_charge_ui_info();
								if (info != null)
								{
									UnityEngine.Debug.Log("비용 : " + info._cost_cash);
									UnityEngine.Debug.Log("충전량 : " + info._charge_sp);
									UnityEngine.Debug.Log("현재충전횟수 : " + info._used_count);
									UnityEngine.Debug.Log("충전가능횟수 : " + info._usable_count);
								}
							break;
						}
						
						default:
							// Reached by "empty"-free labels with no case of their own.
							UnityEngine.Debug.Log(selectStrings[selected]);
							break;
				}
			}
        }
        
	}

    /// <summary>
    /// Coroutine: each yield return 0 waits one frame, so tables load one per frame and OnGUI can
    /// redraw the counter in between. If a load throws, the coroutine stops and the completion flag
    /// is never set, leaving the loading label on screen.
    /// </summary>
    public IEnumerator load_table()
    {
        //..load 
        {
            table_skill_res.singleton.load_data("game_data/info_skill_res"); _table_load_progress_cur++; yield return 0;
            table_skill.singleton.load_data("game_data/info_skill"); _table_load_progress_cur++; yield return 0;
            table_skill_price.singleton.load_data("game_data/info_skill_price"); _table_load_progress_cur++; yield return 0;
            table_avatar.singleton.load_data("game_data/info_avatar"); _table_load_progress_cur++; yield return 0;
            table_buff.singleton.load_data("game_data/info_buff"); _table_load_progress_cur++; yield return 0;
            table_common.singleton.load_data("game_data/info_common"); _table_load_progress_cur++; yield return 0;
            table_dgs.singleton.load_data("game_data/data_dgs"); _table_load_progress_cur++; yield return 0;
            table_enemy.singleton.load_data("game_data/info_enemy"); _table_load_progress_cur++; yield return 0;
            table_gachapon.singleton.load_data("game_data/info_gachapon"); _table_load_progress_cur++; yield return 0;
            // The item table uses load_item where the other tables use load_data.
            table_item.singleton.load_item("game_data/info_item"); _table_load_progress_cur++; yield return 0;
            table_quest.singleton.load_data("game_data/info_quest"); _table_load_progress_cur++; yield return 0;
            table_resource.singleton.load_data("game_data/info_resource"); _table_load_progress_cur++; yield return 0;
            table_reward.singleton.load_data("game_data/info_reward"); _table_load_progress_cur++; yield return 0;
            table_scene.singleton.load_data("game_data/info_scene"); _table_load_progress_cur++; yield return 0;
            table_player.singleton.load_data("game_data/info_player"); _table_load_progress_cur++; yield return 0;

            // These steps only advance the counter, one frame each, without loading anything.
            _table_load_progress_cur++; yield return 0;

            _table_load_progress_cur++; yield return 0;

            _table_load_progress_cur++; yield return 0;

            _table_load_progress_cur++; yield return 0;

            _table_load_progress_cur++; yield return 0;

            _table_load_progress_cur++; yield return 0;

            _table_load_progress_cur++; yield return 0;

            _table_load_progress_cur++; yield return 0;

            _table_load_progress_cur++; yield return 0;

            _table_load_progress_cur++; yield return 0;

            _table_load_progress_cur++; yield return 0;

            _table_load_progress_cur++; yield return 0;

        }
        // Set only after every step, which unlocks the default-mode UI.
        _b_table_load_complete = true;
        yield return 0;

    }    
	#endregion
	
	//---------------------------------------------------------------------
	#region MEMBER_ACCESSOR
    private bool _b_table_load_complete = false;
    /// <summary>
    /// Advanced once per loading step, reaching 27. OnGUI prints it as is.
    /// </summary>
    private float _table_load_progress_cur = 0;
    private float _table_load_progress_total = 21f;

	#endregion
}
}
