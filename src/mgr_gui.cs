/*
 * mgr_gui is the scene-wide UI manager, spread over many partial files that share its fields.
 * Awake publishes the instance through the static singleton and creates the id message tables, and
 * Update polls the Ctrl test keys, the frame-rate label and the Escape key every frame. Id-based
 * message popups take an id from a free list (m_lst_gen_msg_id) or from a rising counter
 * (m_gen_msg_id) and are tracked in m_dic_msg; only the one shown last is current in m_cur_msg_id.
 * Typed popups live in m_dic_type_msg, one per e_ui_msg_type, and each takes a rising popup depth.
 * Result-screen buttons are gated by a selection (an item id plus an avatar) whose one-shot create
 * flag is re-armed by Set_select_itemID, and static helpers renumber NGUI widget or panel depths
 * and return the next depth to use.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using FenteRio;
using UnityEngine;

public partial class mgr_gui : MonoBehaviour 
{
        /// <summary>
        /// Both source cameras are moved to (320, -240) by adjust_value_init each time a HUD
        /// background layout is applied.
        /// </summary>
        [Header("---main camera---")]
        public Camera m_lst_source_cam;
        public Camera m_lst_source_cam_top;
        /// <summary>
        /// set_ui_3d_cam enables or disables _ui_3d_cam and does nothing while that camera is
        /// unassigned.
        /// </summary>
        public Camera _ui_3d_cam;
        public Camera _ui_object_camera;

        [Header("--debug--")]
        public UILabel  m_lbl_debug;

        [Header("--ui camera--")]
        public Camera       m_ui_camera;

        /// <summary>
        /// adjust_value_init indexes m_ui_2d_anchor[0..1] and m_ui_top_anchor[0..3] directly, so
        /// these arrays need at least two and four entries. create_top_panel_at returns null for a
        /// top anchor index past the end of m_ui_top_anchor.
        /// </summary>
        [Header("--anchor--")]
        public GameObject[] m_ui_2d_anchor;
        public GameObject[] m_ui_top_anchor;
        public GameObject   m_ui_3d_anchor;
        /// <summary>
        /// _ui_top_layer is placed at world position (320, -240, 0) by adjust_value_init, the same
        /// point as the source cameras.
        /// </summary>
        public GameObject   _ui_top_layer;

        [Header("--common--")]
        public GameObject   _ui_common;
        public GameObject   _pf_ui_damage;
        public GameObject   _pf_ui_critical;

        /// <summary>
        /// -1 means no stage is selected; init_stage wires the HUD panels only while this value is
        /// at least 0 and below m_res_ui.Length.
        /// </summary>
        [HideInInspector]
        public int              m_sel_stage_index = -1;

        [Header("--texture atlas--")]
        // class
        public string[]     m_lst_obj_class_icon;
        public string       m_obj_class_icon_atlas;
        // grade
        public string       m_icon_grade_atlas;
        public string[]     m_lst_icon_grade;
        // marker
        public string[]     m_lst_marker_icon;
        public string       m_marker_icon_atlas;
        // bg
        public GameObject   m_bg;
        public GameObject   m_bg_layer1;
        [HideInInspector]
        public bool m_multi_play;
        [HideInInspector]
        public bool m_ingame;
        [HideInInspector]
        public bool m_b_quit_process;
        [HideInInspector]
        public float m_quit_time = 2f;

        // grade star
        public List<GameObject>     _list_star_grade;

        [Header( "Connect Server UI" )]
        public bool     m_view_log;
        public bool     m_view_coupon;


        // Panel ----------
        // background
        public ui_panel_background _pl_background;
        
        // Connect Server UI
        public ui_panel_enter_game      _pl_enter_game;
        public ui_panel_connect_server  _pl_connect_server;
        public ui_panel_connect_web     _pl_connect_web;
        public ui_panel_connect_gs      _pl_connect_gs;
        public ui_panel_load            _pl_load;
        public ui_panel_connect_sns     _pl_connect_sns;

        // ----- login
        public ui_panel_main            _pl_main;

        // ----- lobby
        // top left
        public ui_panel_eco_bar         _pl_eco_bar;

        // middle bottom
        public ui_panel_multi_list      _pl_multi_list;

        // top right
        public ui_panel_room            _pl_room;

        // top middle
        public ui_panel_nicname         _pl_nickname;

        // bottom right
        public ui_panel_lobby_bottom_right     _pl_lobby_br;

        // avatar lobby
        public ui_panel_hero     _pl_hero;

        // skill lobby
        public ui_panel_skill     _pl_skill;

        //Tutorial
        public ui_panel_tuto_index     _pl_tut_index;

        public ui_panel_user_levelup   _pl_user_levelup;

        public ui_panel_qt_dialog      _pl_qt_dialog;

        public ui_panel_option         _pl_option;

        public ui_panel_player_info    _pl_player_info;

        public ui_panel_change_lang    _pl_change_lang;

        public ui_panel_notice_lobby   _pl_notice_lobby;

        public ui_panel_test           _pl_test;

        // ----- total ui ( lobby & game )
        public GameObject _obj_ui_top_left;
        public GameObject _obj_ui_top_right;

        public GameObject _obj_ui_right;

        public GameObject _obj_ui_bottom_right;
        public GameObject _obj_ui_bottom_left;

        public GameObject _obj_ui_left;

        // skill slot
        public ui_panel_skill_slot      _pl_skill_slot;

        // ----- game
        // bottom left
        public ui_panel_hud_bottom_left _pl_hud_bottom_left;

        // ----- stage
        public int[]        m_res_ui;
        public int[]        m_res_ui_stage;
        public int[]        m_res_skill_prefab;

        // ----- language
        public e_language_type  m_e_lan_type;

        // ----- msg
        public ui_panel_base    _pl_current;
        public ui_panel_req_loading _pl_request_loding;
        public ui_panel_req_loading _pl_request_button_lock;
        /// <summary>
        /// Id-based message panels, keyed by the id that show_msg returned. hide_msg leaves the
        /// entry in place; only remove_msg_by_index takes it out and queues the id for reuse.
        /// </summary>
        [HideInInspector]
        public Dictionary<int, ui_panel_msg>    m_dic_msg;
        /// <summary>
        /// Ids freed by remove_msg_by_index. show_msg reuses them oldest first before it advances
        /// m_gen_msg_id, and an id is queued at most once.
        /// </summary>
        [HideInInspector]
        public List<int>                        m_lst_gen_msg_id;
        /// <summary>
        /// One panel per e_ui_msg_type. The typed show_msg returns null while its type is already
        /// present here.
        /// </summary>
        public Dictionary<e_ui_msg_type, ui_panel_msg>  m_dic_type_msg = new Dictionary<e_ui_msg_type, ui_panel_msg>();
        /// <summary>
        /// Highest id made so far. A fresh id is made by incrementing this first, so starting from
        /// 0 the first id is 1.
        /// </summary>
        [HideInInspector]
        public int                m_gen_msg_id;
        public float              m_expire_time    = 60f;
        public float              m_notice_holding_time = 3;

        // tooltip
        public                    GameObject Tooltip;

        // ----- avatar
        [HideInInspector]
        public connect_server_info      _server_info    = new connect_server_info();
        [HideInInspector]
        public com_user                 _user           = new com_user();
        [HideInInspector]
        public room_info                _room_info      = new room_info();

        // 레벨 상성 limit
        public int      m_limit_level = 7;

        // ----- lobby
        [HideInInspector]
        public List<ui_panel_base>      _lst_lobby_main = new List<ui_panel_base>();

        public bool     bRefresh;
        public bool     _b_lobby_2d;

        // ----- achieve quest
        [HideInInspector]
        public Dictionary< string, st_content_create> _lst_achieve_reward = new Dictionary<string, st_content_create>();

        // ----- shop gacha
        [HideInInspector]
        public Dictionary< string, st_content_create> _lst_shop_gacha_result = new Dictionary<string, st_content_create>();

        // ----- ui mgr
        public e_lobby_type     _lobby_type;
        [HideInInspector]
        public List<ui_panel_base>      _lst_stack      = new List<ui_panel_base>();
        [HideInInspector]
        public List<ui_hud>             _lst_update_hud = new List<ui_hud>();
        [HideInInspector]
        public List<GameObject>         _list_title_obj = new List<GameObject>();

        // ----- option
        public bool     _b_opt_effect           = true;
        public bool     _b_opt_scrffect         = true;
        public bool     _b_opt_demage           = true;
        public bool     _b_opt_hp               = true;
        public bool     _b_opt_buff_icn         = true;
        public bool     _b_opt_alarm            = true;

        // ----- panel
        static mgr_gui  m_singleton;
        /// <summary>
        /// Awake resets this to _e_invalid.
        /// </summary>
        [HideInInspector]
        public e_panel_type         m_next_panel        = e_panel_type._e_invalid;
        [HideInInspector]
        public int                  m_next_panel_stage  = -1;
        /// <summary>
        /// Id of the id-based popup shown last, or -1. Every show_msg variant hides that popup
        /// first and sets this back to -1.
        /// </summary>
        [HideInInspector]
        public int                  m_cur_msg_id        = -1;


        /// <summary>
        /// Length in seconds of each frame-rate sampling window in Update.
        /// </summary>
        float       _refreshTime = 0.5f;
        
        public Color                        _sc_color_collect = Color.gray;
        public                              List<st_content_create> _list_recommand_product = new List<st_content_create>();
        public                              string _str_current_map_name = string.Empty;
        List<string> _list_npc_message = new List<string> ();
        public List< xml_event_elem > _xml_event_list = new List< xml_event_elem >();
        /// <summary>
        /// Depth saved by test_panel_bkup or stack_panel_init and written back by
        /// stack_panel_restore; it stays -1 until one of them runs.
        /// </summary>
        int                                 _save_depth = -1;
        /// <summary>
        /// One-shot flag for _check_select_item. Set_select_itemID sets it and the first passing
        /// check clears it, so one selection yields true at most once.
        /// </summary>
        bool                                _b_create_button = true;
        /// <summary>
        /// Highest avatar grade that _check_avatar_grade accepts; with the default of 3, grade 3
        /// passes and grade 4 fails.
        /// </summary>
        public int                          _i_result_move_avatar_grade = 3;
        public bool                         _b_check_shop_buy = true;
        [HideInInspector]
        public List< ui_panel_infomation >  _lst_info = new List<ui_panel_infomation>();

        float                               _sav_time_scale = 1f;

        // ----- selection
        obj_container                       _select_avatar;
        /// <summary>
        /// Selection used by the result buttons. _check_select_item needs a non-null avatar and an
        /// equal item id, and Reset_select_item_data sets these back to null and 0.
        /// </summary>
        uint                                _i_select_itemID;
        int                                 _i_select_consume_solt_index;
        /// <summary>
        /// Read and written only through set_button_lock_click and is_button_click_lock.
        /// </summary>
        bool                                _b_button_click_lock;

        // ----- lobby state
        public bool                         _b_hide_right_ui;
        public long                         _cur_BP;
        public int                          _current_lobby_camera_slot;
        public int                          _current_team_dps;
        int                                 _prev_npc_inx;
        public bool                         _b_effect_sound_test;
        public bool                         _b_lobby_first_action;

        // ----- ui resource
        public Color[]                      _color_team_sprite = new Color[3];
        public UISprite[]                   _sprite_image_number = new UISprite[10];
        public StringBuilder                _string_builder = new StringBuilder();

        // ----- tutorial
        public Dictionary<int, ui_panel_base> _dic_tuto_gui = new Dictionary<int, ui_panel_base>();
        public int                          _idx_condi_explain = -1;

        /// <summary>
        /// Set by Awake. It is null until an instance has woken, and if several instances exist the
        /// most recent Awake wins.
        /// </summary>
        public static mgr_gui singleton
        {
                get {
                        return m_singleton;
                }
        }


        public void set_button_lock_click( bool p_val )
        {
                _b_button_click_lock = p_val;
        }

        public bool is_button_click_lock()
        {
                return _b_button_click_lock;
        }

        public void Set_select_consume_solt_index( int _i_solt_index )
        {
                _i_select_consume_solt_index = _i_solt_index;
        }

        public int Get_select_consume_solt_index( )
        {
                return _i_select_consume_solt_index;
        }

        private bool _check_select_item( uint _i_itemID )
        {
                // Returns true only when an avatar is selected, the item id matches the selected
                // one and the create flag is still armed; passing clears the flag. Example: after
                // Set_select_itemID(5) with an avatar selected, the first call with 5 returns
                // true, and a second call returns false until Set_select_itemID runs again.
                if( null == _select_avatar )
                {
                        return false;
                }
                if( _i_select_itemID != _i_itemID )
                {
                        return false;
                }
                if( _b_create_button )
                {
                        _b_create_button = false;
                }
                else
                {
                        return false;
                }

                return true;
        }

        public bool _check_item_type_consume( uint _i_itemdID )
        {
                bool _b_check = false;

                // Scans every quest for one whose consume value equals the item id, and the first
                // match decides. If the player holds at least info_mob_count of that item, the
                // result is true. If the player holds too few, or has no entry for it, the loop
                // stops and the selection check below decides. Example: a quest needs 10 and the
                // player holds 12, giving true; holding 7 falls through.
                foreach( KeyValuePair< int, info_quest > _pair in table_quest.singleton._dic_info )
                {
                        info_quest _info_quest = _pair.Value;
                        if( _info_quest.info_value_consume != _i_itemdID )
                        {
                                continue;
                        }

                        st_consume_item _st_consume = web.singleton._user_info.get_st_consume_item( (uint)_info_quest.info_value_consume );
                        if( _st_consume == null )
                        {
                                break;
                        }

                        // 이미 재료 아이템 부족
                        if( (int)_st_consume._count < _info_quest.info_mob_count )
                        {
                                break;
                        }
               
                        return true;
                }

                // Reached when no quest matched or the matching quest's item count fell short; the
                // answer then comes from the one-shot selection check.
                if( _b_check == false )
                {
                        _b_check = _check_select_item( _i_itemdID );
                }

                return _b_check;
        }

        public bool Check_create_result_button( st_content_create p_st_content_create )
        {
                // Dispatches on the content type: avatars pass by grade, consume items pass by
                // quest stock or by selection, and plain items pass by selection. Every other
                // content type yields false.
                bool _b_check = false;

                switch( p_st_content_create._e_content_type )
                {
                case e_content_type.e_avatar:
                        _b_check = _check_avatar_grade( (int)p_st_content_create._code );
                        break;
                case e_content_type.e_consume_item:
                        _b_check = _check_item_type_consume( p_st_content_create._code );
                        break;
                case e_content_type.e_item:
                        _b_check = _check_select_item( p_st_content_create._code );
                        break;
                }

                return _b_check;
        }

        private bool _check_avatar_grade( int _i_avatar_ID )
        {
                // An avatar id missing from table_avatar yields false.
                info_avatar _info__avatar = table_avatar.singleton.get_avatar( _i_avatar_ID );
                if( _info__avatar == null )
                {
                        return false;
                }

                int _i_grade = _info__avatar.info_grade;

                if( _i_result_move_avatar_grade < _i_grade )
                {
                        return false;
                }

                return true;
        }

        public void Set_select_itemID( uint _i_ID )
        {
                // Choosing an item re-arms the one-shot flag, so the next matching
                // _check_select_item can pass again.
                _i_select_itemID = _i_ID;
                _b_create_button = true;
        }

        public uint Get_select_itemID( )
        {
                return _i_select_itemID;
        }

        public void Set_Select_avatar( obj_container _p_avatar )
        {
                _select_avatar = _p_avatar;
        }

        public obj_container Get_Select_avatar_container()
        {
                return _select_avatar;
        }

        public void Reset_select_item_data()
        {
                // The create flag is left as it is; with the avatar set to null,
                // _check_select_item fails regardless.
                _i_select_itemID  = 0;
                _select_avatar     = null;
        }

        public util_fx_auto_destruct Create_destruct_effect( util_fx_auto_destruct _p_fx, Transform _p_transform, query_empty callback__finish = null )
        {
                // Clones the effect, parents the clone under p_transform at its local origin,
                // activates it and hands callback__finish to the clone. A null prefab is logged
                // and returns null.
                if( null == _p_fx )
                {
                        Debug.Log( "----------------- Create_effect(), _p_fx == null" );
                        return null;
                }

                util_fx_auto_destruct _p_dupli_fx = Instantiate( _p_fx );
                _p_dupli_fx._callback_finish = callback__finish;

                // Assigning transform.parent keeps the world scale, which changes localScale under
                // a scaled parent. The clone's own local scale is therefore saved here and written
                // back after reparenting.
                Vector3 _v3_bkup_scale                  = _p_dupli_fx.transform.localScale;

                _p_dupli_fx.transform.parent            = _p_transform;
                _p_dupli_fx.transform.localPosition     = Vector3.zero;
                _p_dupli_fx.transform.localScale        = _v3_bkup_scale;

                util_common.set_active( _p_dupli_fx.gameObject, true );

                return _p_dupli_fx;
        }

        void Awake()
        {
                // The singleton and the message containers are set in Awake, ahead of any use in
                // Start or Update.
                m_singleton = this;
                m_dic_msg = new Dictionary<int, ui_panel_msg>();
                m_lst_gen_msg_id = new List<int>();

                m_next_panel = e_panel_type._e_invalid;

                // initialize awake bocos
                initialize_awake_bocos();
        }

        void Start()
        {
                // Activates the tooltip object assigned in the scene, if there is one.
                if( Tooltip != null )
                {
                        Tooltip.SetActive(true);
                }
        }

        // Update is called once per frame
        void Update()
        {
                // test ui
                process_ui_test( );

            // Without an fps label Update returns here, so the Escape handling further down runs
            // only when _label_fps is assigned.
            if (null == _label_fps)
            {
                return;
            }

            _label_fps.gameObject.SetActive( _show_fps );
            if (_show_fps)
            {
                // Frames and elapsed time accumulate until the window reaches _refreshTime; the
                // next frame turns them into a rate and restarts the window. Example: 30 frames
                // over 0.5 s give 30 / 0.5 = 60.
                if (_timeCounter < _refreshTime)
                {
                    _timeCounter += Time.deltaTime;
                    _frameCounter++;
                }
                else
                {
                    _lastFrameRate = _frameCounter / _timeCounter;
                    _frameCounter = 0;
                    _timeCounter = 0;
                }

                // The label shows the last finished sample, which is 0 until the first window
                // completes.
                _label_fps.text = _lastFrameRate.ToString ();
            }

                // back key
                #region escape
                if( Input.GetKeyUp( KeyCode.Escape ) )
                {
                        // Escape is ignored while the prologue lock is on. Otherwise the current
                        // panel's back handling runs first, and request_esc runs only when that
                        // back handling returns false.
                        if( mgr_quest.singleton._lock_prolog )
                        {
                                return;
                        }

                        if( request_ui_pl_back() )
                        {
                                return;
                        }
                        request_esc();
                }
                #endregion //escape
        }


        #region ui visible
        public void StartCo_TopRightUI()
        {
                // Stopping by name before starting restarts the 10-second countdown on every call.
                // StopCoroutine with a string affects only coroutines that were started with that
                // same string.
                StopCoroutine( "disappear_topright_ui" );
                StartCoroutine( "disappear_topright_ui" );
        }

        public void StopCo_TopRightUI()
        {
                StopCoroutine( "disappear_topright_ui" );
        }

        public void StartCo_BottomLeftUI()
        {
                // Restarts the same 10-second countdown for the bottom-right lobby panel, through
                // disappear_bottomright_ui.
                StopCoroutine( "disappear_bottomright_ui" );
                StartCoroutine( "disappear_bottomright_ui" );
        }

        public void StopCo_BottomLeftUI()
        {
                StopCoroutine( "disappear_bottomright_ui" );
        }

        public void StartCo_LeftUI()
        {
                StopCoroutine( "disappear_left_ui" );
                StartCoroutine( "disappear_left_ui" );
        }

        public void StopCo_LeftUI()
        {
                StopCoroutine( "disappear_left_ui" );
        }

        IEnumerator disappear_topright_ui()
        {
                // After 10 seconds the panel's on_disappear runs unless a tutorial is active.
                // During a tutorial the coroutine waits one frame and checks again; if the
                // tutorial is still active it then ends without hiding anything.
                yield return new WaitForSeconds( 10f );
                if( mgr_prologue.singleton.is_Tutorial() == true )
                {
                        yield return null;
                }

                if( _obj_ui_top_right != null && mgr_prologue.singleton.is_Tutorial() == false )
                {
                        _obj_ui_top_right.GetComponent< ui_panel_lobby_top_right >().on_disappear( );
                        yield return null;
                }
        }

        IEnumerator disappear_left_ui()
        {
                // Same flow as disappear_topright_ui, for the left lobby panel.
                yield return new WaitForSeconds( 10f );
                if( mgr_prologue.singleton.is_Tutorial() == true )
                {
                        yield return null;
                }

                if( _obj_ui_left != null && mgr_prologue.singleton.is_Tutorial() == false )
                {
                        _obj_ui_left.GetComponent< ui_panel_lobby_left >().on_disappear();
                        yield return null;
                }
        }

        IEnumerator disappear_bottomright_ui()
        {
                yield return new WaitForSeconds( 10f );
                if( mgr_prologue.singleton.is_Tutorial() == true )
                {
                        yield return null;
                }

                if( _obj_ui_bottom_right != null && mgr_prologue.singleton.is_Tutorial() == false )
                {
                        _obj_ui_bottom_right.GetComponent< ui_panel_lobby_bottom_right >().on_disappear( );
                        yield return null;
                }
        }

        #endregion ui visible

        #region util ui function
        // only widget
        public static int add_depth(GameObject go, int adjustment)
        {
                // Shifts every UIWidget under go, inactive ones included, by adjustment and
                // returns the widget count plus adjustment; a null go returns 0. Example: widgets
                // at depths 3 and 5 with adjustment 10 become 13 and 15, and 12 is returned.
                if (go != null)
                {
                        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
                        
                        for ( int i = 0, imax = widgets.Length; i < imax; i++)
                        {
                                UIWidget w = widgets[i];
                                w.depth = adjustment + w.depth;
                        }
                        
                        return widgets.Length + adjustment;
                }
                return 0;
        }

        // only widget
        public static int adjust_depth_widget(GameObject go, int adjustment)
        {
                // Renumbers widgets in GetComponentsInChildren order as adjustment, adjustment + 1
                // and so on, dropping their old depths, and returns the next free value. go must
                // not be null. Example: three widgets with adjustment 20 get 20, 21 and 22, and 23
                // is returned.
                UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);

                for (int i = 0, imax = widgets.Length; i < imax; i++)
                {
                        UIWidget w = widgets[i];
                        w.depth = adjustment + i;
                }
                return widgets.Length + adjustment;
        }

        // all panel widget
        public static int adjust_depth_panel(GameObject go, int adjustment)
        {
                // Same renumbering for UIPanel depths, including a panel on go itself. Example:
                // two panels with adjustment 5 get 5 and 6, and 7 is returned.
                UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);

                for (int i = 0; i < panels.Length; ++i)
                {
                        UIPanel p = panels[i];
                        p.depth = adjustment + i;
                }
                return panels.Length + adjustment;
        }

        public static int adjust_depth(GameObject go, int adjustment)
        {
                // Renumbers panels only when go itself has a UIPanel; otherwise, or when go is
                // null, nothing changes and 0 is returned.
                if (go != null)
                {
                        UIPanel panel1 = go.GetComponent<UIPanel>();
                        if (panel1 != null)
                        {
                                return adjust_depth_panel(go, adjustment);
                        }
                }
                return 0;
        }

        public void set_ui_3d_cam( bool p_val )
        {
                if( null == _ui_3d_cam )
                {
                        return;
                }
                _ui_3d_cam.enabled = p_val;
        }
        #endregion util ui function

        #region - type check
        public bool check_skip_lobby_camera_action( )
        {
                // Both checks return false, so lobby camera actions are never skipped through
                // them.
                return false;
        }

        public bool check_skip_lobby_camera_action_2()
        {
                return false;
        }
        #endregion - type check

        #region message
        // not use
        public void push_system_msg( string _p_str_msg )
        {
        }

        // debug
        public int show_msg_by_string_index( string p_str_msg, e_ui_msg p_type, GameObject p_receiver, string p_callback_ok, string p_callback_cancel)
        {
                // Shows a key string. Any current id popup is hidden first, and the key must exist
                // in table_string; otherwise -1 is returned and no panel is made. The text
                // displayed comes from get_string_by_keyname for the same key.
                if( m_cur_msg_id != -1 )
                {
                        hide_msg( m_cur_msg_id );
                        m_cur_msg_id = -1;
                }

                string_info     _p_info_msg_string   = table_string.singleton.find_info( p_str_msg );

                if( _p_info_msg_string == null )
                {
                        Debug.Log( "----------------- show msg info == null" );
                        m_cur_msg_id = -1;
                        return -1;
                }


                // create
                GameObject   go  = create_ui_top_by_type( e_panel_type._e_msg, e_ui_anchor._e_center );
                if ( null == go )
                {
                        return -1;
                }

                // initililze
                ui_panel_msg dlg  = go.GetComponent<ui_panel_msg>();
                if ( null == dlg )
                {
                        return -1;
                }

                // add dictionary
                int  idx_msg = m_gen_msg_id;

                // A freed id from the front of m_lst_gen_msg_id is reused first; otherwise the
                // counter is advanced. Example: with freed ids [4, 7] the popup gets 4 and the
                // list becomes [7]; with no freed ids and the counter at 9, it gets 10.
                if (m_lst_gen_msg_id.Count > 0)
                {
                        idx_msg = m_lst_gen_msg_id[0];
                        m_lst_gen_msg_id.Remove( idx_msg );
                }
                else
                {
                        m_gen_msg_id++;
                        idx_msg = m_gen_msg_id;
                }

                // A clash with an id still in m_dic_msg destroys the new panel, steps the counter
                // back by one and returns -1.
                if( false == m_dic_msg.ContainsKey( idx_msg ) )
                {
                        m_dic_msg.Add( idx_msg, dlg );
                        dlg.m_index = idx_msg;
                        m_cur_msg_id = idx_msg;
                        dlg.show_msg( p_type );

                        string _str_message = table_string.singleton.get_string_by_keyname( p_str_msg );

                        dlg.set_message( _str_message );

                        // Callback names are attached only when a receiver is given; with a null
                        // receiver they are not set.
                        if( null != p_receiver )
                        {
                                dlg.m_receiver          = p_receiver;
                                dlg.m_callback_ok       = p_callback_ok;
                                dlg.m_callback_cancel   = p_callback_cancel;
                        }

                        return idx_msg;
                }
                else
                {
                        Debug.Log( "mgr_gui : show_msg  : " + idx_msg );
                        DestroyObject( go );
                        m_gen_msg_id--;
                        return -1;
                }
        }

        public int show_msg( string p_str_msg, e_ui_msg p_type, GameObject p_receiver, string p_callback_ok, string p_callback_cancel)
        {
                // Same id handling as show_msg_by_string_index, except that p_str_msg is displayed
                // as given, with no table lookup.
                if( m_cur_msg_id != -1 )
                {
                        hide_msg( m_cur_msg_id );
                        m_cur_msg_id = -1;
                }

                // create
                GameObject   go  = create_ui_top_by_type( e_panel_type._e_msg, e_ui_anchor._e_center );
                if ( null == go )
                {
                        return -1;
                }

                // initililze
                ui_panel_msg dlg  = go.GetComponent<ui_panel_msg>();
                if ( null == dlg )
                {
                        return -1;
                }

                // add dictionary
                int  idx_msg = m_gen_msg_id;

                if (m_lst_gen_msg_id.Count > 0)
                {
                        idx_msg = m_lst_gen_msg_id[0];
                        m_lst_gen_msg_id.Remove( idx_msg );
                }
                else
                {
                        m_gen_msg_id++;
                        idx_msg = m_gen_msg_id;
                }

                if( false == m_dic_msg.ContainsKey( idx_msg ) )
                {
                        m_dic_msg.Add( idx_msg, dlg );
                        dlg.m_index = idx_msg;
                        m_cur_msg_id = idx_msg;
                        dlg.show_msg( p_type );
                        dlg.set_message( p_str_msg );

                        if( null != p_receiver )
                        {
                                dlg.m_receiver = p_receiver;
                                dlg.m_callback_ok = p_callback_ok;
                                dlg.m_callback_cancel = p_callback_cancel;
                        }

                        return idx_msg;
                }
                else
                {
                        Debug.Log( "mgr_gui : show_msg  : " + idx_msg );
                        DestroyObject( go );
                        m_gen_msg_id--;
                        return -1;
                }
        }

        public void hide_msg( int p_index )
        {
                // Hides the panel through its own hide_msg. The id stays in m_dic_msg and is not
                // freed, and unknown ids are ignored.
                if( false == m_dic_msg.ContainsKey( p_index ) )
                {
                        return;
                }
                ui_panel_msg        _p_msg = m_dic_msg[ p_index ];
                _p_msg.hide_msg();
        }

        public void remove_msg_by_index( int p_index )
        {
                // Drops the id from m_dic_msg and queues it for reuse without hiding or destroying
                // the panel; unknown ids are ignored.
                if( false == m_dic_msg.ContainsKey( p_index ) )
                {
                        return;
                }
                ui_panel_msg        _p_msg = m_dic_msg[ p_index ];

                if( false == m_lst_gen_msg_id.Contains( p_index ) )
                {
                        m_lst_gen_msg_id.Add( p_index );
                }
                m_dic_msg.Remove( p_index );
        }

        public bool is_exist_type_msg( e_ui_msg_type p_msg_type )
        {
                if( m_dic_type_msg.ContainsKey( p_msg_type ) )
                {
                        return true;
                }
                return false;
        }

        public ui_panel_msg show_msg( e_ui_msg_type p_msg_type, string p_str_msg, e_ui_msg p_type = e_ui_msg._e_ok, GameObject p_receiver = null, string p_callback_ok = null, string p_callback_cancel = null)
        {
                // Typed popup: it hides the current id popup, then returns null when a panel of
                // p_msg_type already exists. Otherwise the panel is created at the center anchor,
                // registered under its type, given a popup depth above the earlier typed popups,
                // and then shown.
                if( m_cur_msg_id != -1 )
                {
                        hide_msg( m_cur_msg_id );
                        m_cur_msg_id = -1;
                }

                if( m_dic_type_msg.ContainsKey( p_msg_type ) )
                {
                        return null;
                }

                // create
                GameObject      _go     = create_ui_by_path( "res_ui_base/panel/panel_msg", e_ui_anchor._e_center );
                if ( null == _go )
                {
                        return null;
                }

                // initililze
                ui_panel_msg    _dlg    = _go.GetComponent<ui_panel_msg>();
                if ( null == _dlg )
                {
                        return null;
                }

                // add dictionary
                m_dic_type_msg.Add( p_msg_type, _dlg );
                _dlg.m_type = p_msg_type;

                // Processing-type popups get set_ui_process in addition to the normal setup.
                if( _dlg.m_type == e_ui_msg_type._e_processing )
                {
                        _dlg.set_ui_process();
                }

                // depth
                int       _i_popup_depth = singleton.get_popup_depth( );

                // Each typed popup takes the next popup depth, 10 above the last: from the initial
                // 100000 the first gets 100010 and the next 100020, so newer popups draw above
                // older ones. set_use_custon_depth is set only when the panel has a UIPanel.
                UIPanel   _panel = _go.GetComponent<UIPanel>();
                if ( null != _panel )
                {
                        _panel.depth = _i_popup_depth;
                        _dlg.set_use_custon_depth(true);
                }

                _dlg.show_msg( p_type );
                _dlg.set_message( p_str_msg );

                if( null != p_receiver )
                {
                        _dlg.m_receiver         = p_receiver;
                        _dlg.m_callback_ok      = p_callback_ok;
                        _dlg.m_callback_cancel  = p_callback_cancel;
                }

                return _dlg;
        }
        #endregion message

}
