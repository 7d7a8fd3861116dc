/*
 * Keeps a single persistent loader that moves the game between scenes and runs first-time setup.
 * Callers pick a scene index through play_mission or a request_next_scene overload. That call
 * records the index in _next_scene, may store a setup callback in _query_compl, and asks mgr_gui
 * to begin loading. load_next_scene then starts the load_scene coroutine for that index, which
 * loads the level asynchronously, reports progress in the upper half of the bar, binds the new
 * root's mgr_rule and db_scene, and starts the game. init_game fills 0.34–0.5 on the first start,
 * and the query_ methods place the player's team and camera using the bound components.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FenteRio;

public class mgr_loader : MonoBehaviour
{
	/// <summary>
	/// Scene table indices: is_base_scene and create_lobby_3d use _base_scene, and create_square
	/// uses _square_scene. Because these are public MonoBehaviour fields, values set in the
	/// Inspector replace these initializers.
	/// </summary>
	public int 				_base_scene = 120011;
	public int 				_enter_scene = 120011;
	public int 				_square_scene =110000;

	/// <summary>
	/// Assigned in Awake, so singleton is null until this object has woken; a second instance would
	/// overwrite it.
	/// </summary>
	private static mgr_loader _singleton = null;
	public static mgr_loader singleton { get { return _singleton; } }
	// Panle config
	public GameObject 		_root_preload = null;
	public Camera 			_preload_camera = null;
	/// <summary>
	/// A 32x32 target with a 24-bit depth buffer, created in Start and attached to _preload_camera,
	/// which is then switched off.
	/// </summary>
	private RenderTexture 	_rtt_preload;
	/// <summary>
	/// Scene setup callback taking a scene_info; written by the request_next_scene overloads and by
	/// set_square and set_lobby_3d.
	/// </summary>
	public query_scene 		_query_compl = null;
	// Table DB
	public bool 			_db_zone_pd_cam = false;
	public int 				_db_zone_pd_cam_idx = 0;


	public bool 			m_b_load_start = false;
	public bool 			m_b_load_data = false;
	public bool 			m_b_panel_idpw = false;
	public bool 			m_b_load_gui = false;

	public float 			m_load_index = 0;
	public bool 			m_b_load_first = false;
	public bool 			m_b_start_pos = false;

	public int 				m_sel_world = -1;
	public int 				m_sel_mission = -1;
	public int 				m_cur_zone_id = -1;

	public int 				m_next_scene = -1;
	public int 				m_next_scene_start = -1;
	public e_panel_type 	_next_panel = e_panel_type._e_invalid;
	/// <summary>
	/// Last requested scene index, not the loaded one. -1 means none, and load_next_scene ignores
	/// any value below 0.
	/// </summary>
	public int 				_next_scene = -1;
	/// <summary>
	/// Written only by the four-argument request_next_scene, which copies the prior _next_scene
	/// here before comparing.
	/// </summary>
	public int 				_pre_secne = -1;
	public scene_info 		_scene_info = null;
	/// <summary>
	/// Non-null only while load_scene waits on the level load.
	/// </summary>
	public AsyncOperation 	_async_op = null;
	public e_post_load_event m_e_post_evt = e_post_load_event._invalid;

	public int 				m_load_count = 0;
	
	public bool 			m_b_notice = false;
	public bool 			m_b_show_notice = false;
	public bool 			m_b_check_patch	= false;
	public bool				m_b_sns = false;
	public bool 			m_b_kakao = false;
	public bool				m_b_facebook = false;
	public bool				m_b_fb_init = false;
	public bool				m_b_guest_login = false;
	public bool				_ar_camera = false;
	public mgr_rule 		_mgr_rule = null;
	public db_scene 		_db_scene = null;
	public int 				m_single_count = 0;
	public bool 			_b_scene_test = false;
	public dh_camera 		_dh_cam = null;
	public Camera 			_lobby_cam = null;
	public Camera 			_hero_cam = null;
	public query_empty 		_query_disappear_prev_ui = null;
	public query_empty 		_query_complete_for_result = null;
	public string 			_sc_lobby_scene = "Lobby01-3";
	
	/// <summary>
	/// Cleared when load_scene starts and set after complete_load.
	/// </summary>
	private bool 			_is_loading_scene_complete = false;
	public flag_progress 	_flag_progress = new flag_progress();
	public int 				_idx_quest_test = 200000;
	public bool 			_first_start_game = true;
	/// <summary>
	/// Applied and cleared by query_def_scene, and only when its _check is set.
	/// </summary>
	public finish_loader_info _finish_info = new finish_loader_info();
	public List<pre_load_info> _lst_del_pre_load = new List<pre_load_info>();
	public List<pre_load_info> _lst_pre_load_temp = new List<pre_load_info>();
	public Dictionary<int, pre_load_info> _map_pre_load_info = new Dictionary<int, pre_load_info>();
	public query_empty _query_complete_for_result_add_ui = null;
	private bool _is_first_load = true;
	void Awake()
	{
		// DontDestroyOnLoad keeps this loader alive through the level loads that load_scene
		// starts; otherwise it would be destroyed with the old scene.
		_singleton = this;
		DontDestroyOnLoad(this);
	}
	// Use this for initialization
	void Start ()
	{
		// m_b_kakao is true only on iOS and Android players and false on every other platform, the
		// editor included.
		if( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			m_b_kakao = true;
		}
		else
		{
			m_b_kakao = false;
		}
		_rtt_preload = new RenderTexture(32, 32, 24);
		_rtt_preload.Create();
		if(null != _preload_camera)
		{
			_preload_camera.targetTexture = _rtt_preload;
			_preload_camera.gameObject.SetActive(false);
		}

		if(null != mgr_ad_plugin.singleton)
		{
			mgr_ad_plugin.singleton.app_launch ();
		}

		// table_string and mgr_gui are reached without null checks, so both singletons must exist
		// before this Start runs.
		table_string.singleton.load_data("data_base/info_str_base");//info_str_base

		mgr_gui.singleton.load_language ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void show_logo_title()
	{

	}
	
	public void show_loading()
	{

	}
	
	public void start_coroutine_scene_empty()
	{

	}
	
	public void request_load_empty_scene( e_post_load_event p_evt)
	{

	}
	
	void fade_in_out( bool p_b_in )
	{

	}
	
	public void set_audio_listener( AudioListener p_listener)
	{

	}

	public bool is_current_scene( int p_index )
	{
		return (_next_scene == p_index);
	}

	public bool is_base_scene()
	{
		return (_next_scene == _base_scene);
	}
	
	public bool is_loading_scene_complete()
	{
		return _is_loading_scene_complete;
	}
	
	/// <summary>
	/// Runs only while _first_start_game is true and then clears it, so later calls do nothing.
	/// Each yield return 0 waits one frame so the loading bar can redraw between steps from 0.34 to
	/// 0.5. With no self control the data steps are skipped, but the main menu is still requested
	/// at depth 15 and the load completed.
	/// </summary>
	public IEnumerator init_game() 
	{
		float _z_ratio = 0.0f;
		if(_first_start_game)
		{
			obj_control _z_self = mgr_obj.singleton.get_self_control ();
			if( null != _z_self)
			{
				if(mgr_network.singleton._b_single)
				{
					// In single mode, user info is created here first, before any inventory step.
					_z_self.create_userinfo_data_for_MH();
				}
				_z_self.create_inven();
				_z_ratio = 0.34f;
				yield return 0;
				_z_ratio = 0.36f;
				mgr_gui.singleton.set_load_progress("pre_load", _z_ratio);
				yield return 0;
				_z_ratio = 0.4f;
				mgr_gui.singleton.set_load_progress("pre_load", _z_ratio);
				yield return 0;
				_z_self.create_inven_player_avatars_from_user_info ();
				_z_ratio = 0.44f;
				mgr_gui.singleton.set_load_progress("pre_load", _z_ratio);
				_z_self.create_inven_item_data_from_user_info ();
				_z_self.set_equip_info ();
				yield return 0;
				_z_ratio = 0.48f;
				mgr_gui.singleton.set_load_progress("pre_load", _z_ratio);
				_z_self.update_data ();
				_z_ratio = 0.5f;
				mgr_gui.singleton.set_load_progress("pre_load", _z_ratio);
				mgr_notice_point.singleton.initialize_data_from_user_info();
				yield return 0;			
			
			}
			int _depth = 15;
			mgr_gui.singleton.request_main_menu(_depth);
			
			_first_start_game = false;
			// load complete
			mgr_gui.singleton.complete_load(true);
		}
	}
	
	/// <summary>
	/// Stores _scene_info, waits on the async level load, binds the scene root's components, then
	/// calls complete_load and mgr_ingame's Game_Start.
	/// </summary>
	public IEnumerator load_scene( int p_index)
	{
		_is_loading_scene_complete = false;
		Debug.Log("load_scene :" + p_index);
		scene_info _info = table_scene.singleton.find_info(p_index);
		// On this path no complete_load call is made and _is_loading_scene_complete stays false.
		if(null == _info)
		{
			Debug.LogError("is not exist scene_info");
			yield break;
		}
		_scene_info = _info;

		_async_op = Application.LoadLevelAsync(_info.info_sc_name);
	
		Debug.Log("Load Scene : " + _info.info_sc_name);
		
		float _z_ratio = 0.0f;
		if(null != _async_op)
		{
			while(false == _async_op.isDone)
			{
				// Maps load progress into the upper half of the bar: an AsyncOperation.progress of
				// 0.9 is shown as 0.5 + 0.45 = 0.95. The bar updates once per frame until isDone.
				_z_ratio = 0.5f + (_async_op.progress * 0.5f);
				mgr_gui.singleton.set_load_progress(_info.info_sc_name, _z_ratio);
				yield return 0;
			}
		}
		_async_op = null;
	
		// The root GameObject must be named exactly like info_sc_name. If none is found, _mgr_rule
		// and _db_scene keep whatever the previous scene bound.
		GameObject _p_root = GameObject.Find(_info.info_sc_name);
		if(null != _p_root)
		{
			_mgr_rule = _p_root.GetComponent<mgr_rule>();
			if(null != _mgr_rule)
			{
				_mgr_rule.set_game_value();
			}
			_db_scene = _p_root.GetComponent< db_scene >();
			if(null != _db_scene)
			{
				// Null entries in _lst_siege are skipped, and the separate _siege_target is built
				// after every list entry.
				foreach (obj_siege _siege in _db_scene._lst_siege)
				{
					if(null != _siege)
					{
						_siege.build_team();
					}
				}
				
				if(null != _db_scene._siege_target)
				{
					_db_scene._siege_target.build_team();
				}
			}

			// One extra frame passes before completion, and only when a root was found.
			yield return 0;
		}
		mgr_gui.singleton.complete_load(true);
		_is_loading_scene_complete = true;
		mgr_ingame.singleton.Game_Start();
	}

	public void show_title()
	{

	}

	void on_show_notice()
	{

	}

	void on_close_notice()
	{

	}

	/// <summary>
	/// Returns the dh_camera's camera, or null when no dh_camera is assigned.
	/// </summary>
	public Camera get_main_cam()
	{
		if(null == _dh_cam)
		{
			return null;
		}
		return _dh_cam._camera;
	}

	public void set_map_root( GameObject p_root, GameObject p_self, int p_start_pos)
	{

	}

	public void set_gui_root( GameObject p_self)
	{

	}

	public void play_mission( int p_mission)
	{
		// The value is stored even when it is zero or negative, but only a positive index starts a
		// scene request. play_sel_mission replays the stored value under the same rule.
		m_sel_mission = p_mission;
		if(0 >= m_sel_mission)
		{
			return;
		}
		request_next_scene(m_sel_mission);
	}

	public void play_sel_mission()
	{
		if(0 >= m_sel_mission)
		{
			return;
		}
		request_next_scene(m_sel_mission);
	}

	public void load_scene_gui()
	{

	}

	public void load_table_base()
	{
		// Loads the two base tables, and the full test set only when _b_scene_test is on.
		table_coding_string.singleton.load_data("game_data/info_coding_string");
		table_resource.singleton.load_data("game_data/info_resource");
		if(_b_scene_test){
			load_table_test();
		}
	}

	public void game_initailize()
	{
		StartCoroutine(init_game());
	}

	public void load_next_scene()
	{
		
		// -1 and any other negative index mean no scene was requested.
		if(-1 < _next_scene)
		{
			StartCoroutine(load_scene(_next_scene));
		}
	}
	
	public void request_next_scene( int p_scene)
	{
		// A repeat of the current request is ignored here. The panel and query overloads below
		// skip this check and always ask mgr_gui to load again.
		if(_next_scene == p_scene)
		{
			return;
		}

		_next_scene = p_scene;
		mgr_gui.singleton.request_load();
	}

	public void request_next_scene( int p_scene, e_panel_type p_e_type)
	{
		
		// _next_panel is the value process_next_panel later branches on.
		_next_panel = p_e_type;
		_next_scene = p_scene;
		mgr_gui.singleton.request_load();
	}
	
	public void request_next_scene( int p_scene, query_scene p_query)
	{
		_next_scene = p_scene;
		_query_compl = p_query;

		mgr_gui.singleton.request_load();
	}

	public void request_next_scene( int p_scene, query_scene p_query, query_empty p_load)
	{
		
		// _pre_secne is copied before the comparison, so a repeat request leaves it equal to
		// p_scene.
		_pre_secne = _next_scene;
		// When the scene is already the requested one, nothing loads: the query runs at once with
		// a fresh table lookup, then p_load. For example, create_square while _next_scene already
		// equals _square_scene calls set_square immediately.
		if(_next_scene == p_scene)
		{
			if(null != p_query)
			{
				scene_info _z_info = table_scene.singleton.find_info(p_scene);
				p_query(_z_info);
			}
			if(null != p_load)
			{
				p_load();
			}
			return;
		}
		
		_next_scene = p_scene;
		_query_compl = p_query;
		
		// Here p_load is handed to mgr_gui instead of being called directly.
		mgr_gui.singleton.request_load(p_load);
	}

	public void request_next_panel()
	{

	}

	public void log_out()
	{

	}

	public void test_new_character( int p_net_id, e_obj_class p_obj_class, Vector3 p_pos, Quaternion p_rot)
	{
		
	}
	
	public void process_next_panel()
	{
		// Only the unset (_e_invalid) and room panel types are handled; any other type does nothing.
		if(e_panel_type._e_invalid == _next_panel)
		{
			// this is case of back ground process
			mgr_gui.singleton.request_lobby_main();
			return;
		}
		else if(e_panel_type._e_room == _next_panel)
		{
			// character resave, character network
			mgr_gui.singleton.request_reset_room();
			return;
		}
	}
	
	/// <summary>
	/// Activates the camera and any pending camera production first; without a self control it
	/// stops there. Otherwise it ends team selection, puts the rule in rule_wait, places team 0's
	/// members at the scene's team-0 positions, aims the camera at battle area 0, and applies any
	/// pending _finish_info.
	/// </summary>
	public void query_def_scene(scene_info _info)
	{
		mgr_rule 		_z_rule = _mgr_rule;
		db_scene		_z_scene = _db_scene;
		dh_camera		_z_cam = _dh_cam;
		obj_control 	_z_own = mgr_obj.singleton.get_self_control();
		if(null != _z_cam)
		{
			_z_cam.gameObject.SetActive(true);
		}

		if(_db_zone_pd_cam)
		{
			if(null != _z_scene)
			{
				_z_scene.request_cam_prod(_db_zone_pd_cam_idx);
			}
			_db_zone_pd_cam = false;
		}
		if (null == _z_own)
		{
			return;
		}
		_z_own.set_heropos_id();
		if(null != _z_own)
		{
			_z_own.active_select_active_team(false);
		}
		
		obj_control 	_z_ctl_self = mgr_obj.singleton._ctl_self;
		if(null != _z_ctl_self)
		{
			obj_avatar_team act_tm = _z_ctl_self.get_active_avatar_team();
		}
			
		if(null != _z_rule)
		{
			_z_rule.change_state(StateID.rule_wait);
		}
		if(null != _z_scene)
		{
			// One iteration per member slot up to Constant.Logic._max_number_of_team_members;
			// get_team_pos(0, i) supplies the transform for slot i of team 0.
			for (int _i_t = 0; _i_t < Constant.Logic._max_number_of_team_members; _i_t++)
			{
				Transform _z_tf = _z_scene.get_team_pos(0, _i_t);
				_z_own.set_tf_active_team(0, _i_t, _z_tf);
			}
		
			if(null != _z_cam)
			{
				Camera _z_camera = _z_scene.get_camera(0);
				obj_battle_area _z_area = _z_scene.get_battle_area(0);
					
				// Camera setup needs both scene camera 0 and battle area 0. If either is missing,
				// the dh_camera keeps its previous placement.
				if(null != _z_camera && null != _z_area)
				{
					_z_cam.set_fc(false);

					// Cam Transform
					_dh_cam.setting_cam( _z_camera.gameObject.transform, _z_area._tf_center);
				}
			}

			// _finish_info is one-shot: its visibility and active-player values are applied to
			// this scene and then cleared.
			if(_finish_info._check)
			{
				_z_scene.set_active_render_obj(_finish_info._visible);
				if(null != _z_ctl_self)
				{
					_z_ctl_self.set_active_team(_finish_info._active_player);
				}
				_finish_info.clear();
			}
		}

		if(_ar_camera){
			mgr_input.singleton._main_camera = _z_scene._ar_camera;
		}
	}
	
	/// <summary>
	/// Shorter form of query_def_scene: the same camera activation, pending camera production and
	/// rule_wait, but no hero position, team placement, camera aiming or _finish_info handling.
	/// </summary>
	public void query_def_3d_scene(scene_info _info)
	{
		mgr_rule 		_z_rule = _mgr_rule;
		db_scene		_z_scene = _db_scene;
		dh_camera		_z_cam = _dh_cam;
		obj_control 	_z_own = mgr_obj.singleton.get_self_control();
		
		if(null != _z_cam)
		{
			_z_cam.gameObject.SetActive(true);
		}
		
		if(_db_zone_pd_cam)
		{
			if(null != _z_scene)
			{
				_z_scene.request_cam_prod(_db_zone_pd_cam_idx);
			}
			_db_zone_pd_cam = false;
		}
		if (null == _z_own)
		{
			return;
		}
			
		if(null != _z_rule)
		{
			_z_rule.change_state(StateID.rule_wait);
		}

		if(_ar_camera){
			mgr_input.singleton._main_camera = _z_scene._ar_camera;
		}
	}
	
    public void query_scene_pl_main_lobby3d( scene_info _info)
    {
    	obj_control 	_z_own = mgr_obj.singleton.get_self_control();
		// Setup runs only when a self control exists.
		if(null != _z_own)
		{
			query_def_3d_scene(_info);
		}
    }

	public void create_square()
	{
		// set_square is passed as the load callback, so _query_compl becomes query_scene_pl_main
		// when mgr_gui runs it, or at once when _square_scene is already the current request.
		request_next_scene(singleton._square_scene, null, set_square);
    }
    
    void set_square()
    {
        _query_compl = query_scene_pl_main;
    }

    public void create_lobby_3d()
    {
		// Same pattern as create_square, using _base_scene and query_scene_pl_main_lobby3d.
		request_next_scene(singleton._base_scene, null, set_lobby_3d);
   	}

	void set_lobby_3d()
	{
        _query_compl = query_scene_pl_main_lobby3d;
	}

	/// <summary>
	/// Runs the full query_def_scene, then reloads the active team and clears its selection, and
	/// finally unlocks input through init_pos_maincamera when a db_scene is bound.
	/// </summary>
	public void query_scene_pl_main(scene_info _info)
	{ 
		obj_control 	_z_own = mgr_obj.singleton.get_self_control();
    	if(null != _z_own)
    	{
			obj_avatar_team act_tm = _z_own.get_active_avatar_team();
    	}

		query_def_scene(_info);
		
		if(null != _z_own)
		{
			_z_own.load_active_team();
			_z_own.active_select_active_team(false);
		}
	
		init_pos_maincamera();
	}

	public void remove_obj_from_siege( obj_container p_con )
	{
		// Does nothing when no db_scene is bound.
		if(null == _db_scene)
		{
			return;
		}
		_db_scene.remove_obj_from_siege(p_con);
	}

	// 인게임에서 테스트 할때 필요한 TABLE을 로드하는 함수!
	public void load_table_test()
	{
		table_item.singleton.load_item("game_data/info_item");
		table_scene.singleton.load_data("game_data/info_scene");
		table_dgs.singleton.load_data("game_data/data_dgs");
		table_buff.singleton.load_data("game_data/info_buff");
		table_avatar.singleton.load_data("game_data/info_avatar");
		table_skill.singleton.load_data("game_data/info_skill");
		table_common.singleton.load_data("game_data/info_common");
		
		table_enemy.singleton.load_data("game_data/info_enemy");
		table_gachapon.singleton.load_data("game_data/info_gachapon");
		table_quest.singleton.load_data("game_data/info_quest");
		table_reward.singleton.load_data("game_data/info_reward");
		table_pre_load.singleton.load_data("game_data/info_preload");
		table_player.singleton.load_data("game_data/info_player");
		table_buff_string.singleton.load_data("game_data/info_buff_string");
		table_achieve.singleton.load_data("game_data/info_achieve");
		//Warring Box.
		string _z_str = "Start Test !!!!!!";
		// The OK reply is tied to this gameObject and to the method name ok_test_process given as
		// text, so renaming that method means changing this string too.
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_quite, _z_str, e_ui_msg._e_ok, this.gameObject, "ok_test_process", null);

	}

	void ok_test_process()
	{
		// Requests the quest with id _idx_quest_test, which is 200000 unless changed in the
		// Inspector, and builds it for testing if found.
		obj_quest _quest = mgr_quest.singleton.request_quest_by_id(_idx_quest_test);
		if(null != _quest)
		{
			_quest.build_test();
		}
	}

	public void init_pos_maincamera()
	{
		// Only unlocks input, and only when load_scene has bound a db_scene.
		if(null != _db_scene)
		{
			mgr_input.singleton.set_lock_control(false);
		}
	}

	public bool is_first_load()
	{
		// Starts true. set_first_load_off is the only writer, and nothing here sets it back.
		return _is_first_load;
	}

	public void set_first_load_off()
	{
		_is_first_load = false;
	}

}
