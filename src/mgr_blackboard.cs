/*--------------------------------------------------------------------------------------
	include
----------------------------------------------------------------------------------------*/
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/*=======================================================================================
	declare : class
=========================================================================================*/
public class mgr_blackboard : MonoBehaviour
{
	//--------------------------------------------------------------
	// enum
	//--------------------------------------------------------------

	//--------------------------------------------------------------
	// public : property
	//--------------------------------------------------------------

	//--------------------------------------------------------------
	// public : variable
	//--------------------------------------------------------------
	public bool _b_calc_fov = false;
	/// <summary>
	/// Minimum change in the framing box's diagonal, measured from _old_size_fov, before
	/// calc_bound_box_for_fov passes true as the recompute flag to the camera's calc_fov; smaller
	/// changes still call calc_fov, but with false.
	/// </summary>
	public float _threshold_size_fov = 0.5f;	
	/// <summary>
	/// Diagonal length saved at the last accepted change. It moves only when the threshold is
	/// crossed, so slow drift builds up until it is 0.5 units away from this saved value.
	/// </summary>
	public float _old_size_fov = 0.0f;
	/// <summary>
	/// _min_fov and _max_fov are passed unchanged to the camera's calc_fov as its bounds.
	/// </summary>
	public float _min_fov = 30.0f;
	public float _max_fov = 50.0f;

	/// <summary>
	/// Margin added to the diagonal before it goes to the camera: with 0.2, a 10-unit diagonal
	/// becomes 12.
	/// </summary>
	public float _size_rate = 0.2f;			
	
	/// <summary>
	/// The one currently selected skill. select_skill sets it, and the clear and reset methods
	/// below drop it. Matching against it uses reference identity, not skill id.
	/// </summary>
	public char_skill _select_skill_mng = null;
	public int _count_reset_skill = 0;
	/// <summary>
	/// _v_min and _v_max are reused on every call as the running corners of the axis-aligned box
	/// around the framed units.
	/// </summary>
	Vector3 _v_min = Vector3.zero;
	Vector3 _v_max = Vector3.zero;
	/// <summary>
	/// Units that the camera frames by default; add_container keeps this list free of duplicates.
	/// </summary>
	public List<obj_container> _lst_create = new List<obj_container>();
		
	public int _idx_prod_cam = 0;
// 의장대장 시전 ===========
	public production_lock _prod_lock = new production_lock();
	/// <summary>
	/// Its _e_type marks preview mode (collection or avatar information), which select_skill,
	/// add_use_skill_for_test_skill and is_preview check; its _lst_skill collects the skills to
	/// show.
	/// </summary>
	public ui_panel_info _save_pl_info = new ui_panel_info();

	public obj_container _prod_skill_target = null;
	/// <summary>
	/// Effect object spawned by request_cam_skill_prod or request_pd_critical and destroyed by
	/// finish_pd_skill.
	/// </summary>
	public obj_pd_skill _pd_skill = null;
	public obj_container _pd_skill_target_2 = null; // 서브타겟 시전용
	/// <summary>
	/// Scratch list that calc_bound_box_for_fov rebuilds on every call.
	/// </summary>
	public List<obj_container> _lst_fov = new List<obj_container>();
	public List<obj_container> _lst_reward_con = new List<obj_container>();
////////////// 
	public obj_container _siege_leader = null;	
	/// <summary>
	/// Living characters captured when a skill production starts. finish_pd_skill walks this same
	/// list to restore their poses, so nothing should refill it in between.
	/// </summary>
	public List<obj_container> _lst_prod_skill = new List<obj_container>();	
	public float _t_prod_skill_wait = 2.0f;
	/// <summary>
	/// Passed as the expire time to unlock_production in finish_pd_skill.
	/// </summary>
	public	float _t_prod_skill_expire = 2.0f;
	public float _t_prod_skill_damp = 1.0f;	
	public Vector3 _v_temp_pos = Vector3.zero;
/////////////
	public bool _b_siege_dist_leader = false;
	/// <summary>
	/// Scratch list that the distance coroutine refills on every pass.
	/// </summary>
	public List<obj_container>	_lst_check_dist = new List<obj_container>();
	public float _wait_check_dist = 1.5f;
	public float _t_keep_dist = 0.5f;
	/// <summary>
	/// Builds up frame time after request_check_dist_from_siege_leader; once it passes
	/// _t_siege_dist_expire (0.1 s by default), the distance coroutine is started.
	/// </summary>
	public float _t_siege_dist_cur = 0.0f;
	public float _siege_dist = 5.0f;
	public float _keep_dist = 2.0f;
	public float _t_expire_keep_dist = 2.0f;
	/// <summary>
	/// Position errors smaller than this in magnitude count as already in place, so calc_dist
	/// reports no need to follow.
	/// </summary>
	public float _eps_keep_dist = 0.1f;
	public float _t_siege_dist_expire = 0.1f;
	/// <summary>
	/// While a unit is selected, other units farther than this from it are left out of the framing
	/// box.
	/// </summary>
	public float _siege_calc_dist = 10.0f;
///// 전투 중인지 확인
	public bool _b_in_battle = false;
	/// <summary>
	/// _t_cur_exit_battle and _b_hold_exit_battle are set by request_hold_exit_battle and cleared
	/// by set_in_battle(true) or clear_in_battle.
	/// </summary>
	public float _t_cur_exit_battle = 0.0f;
	public float _t_hold_exit_battle = 5.0f;
	public bool _b_hold_exit_battle = false;

////---------------fov 처리

	public float _t_cur_fov_leader = 0.0f;
	/// <summary>
	/// Seconds that leader-only framing lasts after request_fov_leader(true).
	/// </summary>
	public float _t_hold_fov_leader = 2.0f;
	public float _save_dist_damping = 1.0f;
	public float _dist_damping = 4.0f;
	/// <summary>
	/// When true and a unit is selected, the framing box contains only that unit.
	/// </summary>
	public bool _b_fov_leader = false;
	public bool _b_release_fov_leader = false;

//---------필살기 발동시
	public float _t_cur_pd_skill = 0.0f;
	/// <summary>
	/// Delay after request_finish_pd_skill before Update calls finish_pd_skill.
	/// </summary>
	public float _t_hold_pd_skill = 2.0f;
	public bool _b_release_pd_skill = false;
	/// <summary>
	/// Prefab that create_pd_skill instantiates; request_pd_critical does nothing while it is null.
	/// </summary>
	public GameObject _pf_pd_critical = null;
/////////////////////
	public int _id_avatar = 0;
	public int _id_weapon = 0;
////////////////	
	public obj_container _con_collection = null;
///////
	public bool _view_skill_info = false;
	/// <summary>
	/// One atk_lock per requesting unit, keyed by its cid and reused across requests. Entries stay
	/// until release_atk_lock_all clears the dictionary.
	/// </summary>
	public Dictionary<int, atk_lock> _dic_atk_lock = new Dictionary<int, atk_lock>();
	public float _lock_dist = 1.5f;	
	public float _lock_eps = 0.1f;
////////////
	private static mgr_blackboard _singleton = null;
	/// <summary>
	/// Static instance that Awake sets; it stays null until an instance has awakened.
	/// </summary>
	public util_replace_cam_pos _utl_replace_cam_pos = null;
/// near far	
	public float _cam_near = 0.01f;
	public float _cam_far = 2480.0f;	
	public int _camera_type = 0;
	public List<FenteRio.st_enemy> _lst_net_enemy = new List<FenteRio.st_enemy>();
	public float _t_def_ani_blend = 0.2f;
	public production_lock _pd_lock_alpha = new production_lock();
	public float _t_change_camera_type = 0.5f;
///////////////////
	public float _t_skill_pd_in = 0.1f;
	public float _t_skill_pd_out = 0.5f;
	public iTween.EaseType _type_skill_pd = iTween.EaseType.easeInOutCubic;
	public float _t_win_pd_in = 0.1f;
	public iTween.EaseType _type_win_pd = iTween.EaseType.easeInOutCubic;	
	public bool _b_act_skill_pd = false;
	public bool _b_act_win_pd = false;
	public float _t_knock_back = 0.1f;
	public float _f_dist_knock_back = 1.5f;
	public iTween.EaseType _type_knock_back = iTween.EaseType.easeInOutCubic;	
/////////////////////
	public bool _b_critical_vib_enemey = false;
	public Vector3 _v_amount_enemy = new Vector3(1.0f, 0.5f, 1.0f);
	public float _t_vib_enemy = 0.2f;
	public bool _b_critical_vib_friend = false;
	public Vector3 _v_amount_friend = new Vector3(1.0f, 0.5f, 1.0f);
	public float _t_vib_friend = 0.2f;
//////////////////////
	public float _t_filter_blur_focus = 0.5f;
	public float _t_filter_blur_hold = 3.0f;
	/// <summary>
	/// Both reset methods and replace_preview_avatar set this back to enemy.
	/// </summary>
	public e_friendship _preview_friend = e_friendship._e_enemy;
	public List<obj_container>  _lst_con_preview = new List<obj_container>();
	public bool _b_preview_atk = false;
	/// <summary>
	/// Spawn descriptions that replace_preview_avatar rebuilds.
	/// </summary>
	List<el_preview_info>  _lst_preview_info = new List<el_preview_info>();
	/// <summary>
	/// Maps an avatar id to an enemy table id; preview_create_npc uses the first entry whose
	/// _info_ava matches.
	/// </summary>
	public List<el_change_enemy_skill> _lst_change_enemy_skill = new List<el_change_enemy_skill>();
	/// <summary>
	/// Holds at most one packet per e_save_packet type; add_save_packet ignores a second packet of
	/// the same type.
	/// </summary>
	public Dictionary<e_save_packet, save_packet> _dic_save_packet = new Dictionary<e_save_packet, save_packet>();
	//--------------------------------------------------------------
	// public : function
	//--------------------------------------------------------------
	public static mgr_blackboard singleton { get { return _singleton; } }
	//--------------------------------------------------------------
	// private : property
	//--------------------------------------------------------------

	//--------------------------------------------------------------
	// private : variable
	//--------------------------------------------------------------

	//--------------------------------------------------------------
	// private : function
	//--------------------------------------------------------------
    private void Awake()
    {
        // If several instances awaken, the last one wins, since each overwrites the static
        // reference.
        _singleton = this;
    }
	//--------------------------------------------------------------
    void Start()
	{
		// With an avatar id set, reads the weapon id from PlayerPrefs, defaulting to 0; otherwise
		// it shows the scene's main character if the scene data and that character exist.
		// mgr_loader.singleton must already be set at this point.
		if( _id_avatar > 0 ){
			_id_weapon = PlayerPrefs.GetInt( "MAIN_CHAR_WEAPON", 0 );
			if( _id_weapon > 0 ){
			}				
		}else{
			var db = mgr_loader.singleton._db_scene;
			if( null != db &&  null != db._main_char ){
				db._main_char.gameObject.SetActive( true );
			}
		}
	}
	//--------------------------------------------------------------	
    void Update()
	{
		// Order each frame: advance the production lock, time out leader framing, run any delayed
		// finish of the skill production, then any delayed start of the distance check.
		if( null != _prod_lock ){
            _prod_lock.update_production();			
		}
	
		release_fov_leader();
		// 필살기
		release_pd_skill();
		//--
		process_check_dist_from_siege_leader();
	}
	//--------------------------------------------------------------
	//--------------------------------------------------------------
	public void select_skill( char_skill p_skill )
	{
		// In preview mode (collection or avatar information panel), a friendly owner that is
		// waiting is switched to targeting so the picked skill gets used.
		var _z_reset = false;
		if( _save_pl_info._e_type == ui_panel_info.e_type._collection ||
			_save_pl_info._e_type == ui_panel_info.e_type._avatar_information){
			_z_reset = true;
		}		
		// An owner that is found but not friendly cancels the selection; if no owner is found for
		// the cid, the skill is still selected.
		var _z_owner = mgr_obj.singleton.get_obj_by_cid( p_skill._cid );
		if( _z_owner != null ){
			if( _z_owner.get_friend_ship() != e_friendship._e_friend ){
				return;
			}
			if( _z_reset && _z_owner.get_cur_ai_state_id() == StateID.ai_waiting ){
				_z_owner.change_state_ai( StateID.ai_targeting );
			}
		}

		var _z_skill_id = p_skill.get_skill_id();
		var _z_cur_id = 0;
		if( null != _select_skill_mng ){
			_z_cur_id = _select_skill_mng.get_skill_id();
		}

		// Replaces any previous selection unconditionally.
		_select_skill_mng = p_skill;
	}
	//--------------------------------------------------------------
	public void clear_skill( char_skill p_skill )
	{
		if( null == _select_skill_mng ){
			return;
		}
		var _z_skill_id = p_skill.get_skill_id();
		
		var _z_cur_id = 0;
		if( null != _select_skill_mng ){
			_z_cur_id = _select_skill_mng.get_skill_id();
		}
	
		// Only the very object that is selected clears it; another skill object with the same id
		// leaves the selection in place.
		if( (object)_select_skill_mng != (object)p_skill ){
			return;
		}
		//skill_queue 에서 남아있을 수 있다.
		_select_skill_mng = null;
	}
	//--------------------------------------------------------------
	public void clear_skill_by_con( obj_container p_con )
	{		
		// Matches by cid, comparing the container with the selected skill's owner. It then resets
		// the GUI's manual-skill state, drops the selection and clears the container's manual
		// skill.
		if( null == _select_skill_mng ){
			return;
		}
		if( null == p_con ){
			return;
		}	
		if( p_con.get_cid() != _select_skill_mng._cid ) {
			return;
		}
		// 혹시 m_skill 활성화 되어 있을수도 있으니 리셋
		mgr_gui.singleton.request_reset_manual_skill( _select_skill_mng );
			reset_skill();
        p_con.set_manual_skill( null );
	}
	//--------------------------------------------------------------
	public void reset_skill()
	{
		_select_skill_mng = null;
	}
	//--------------------------------------------------------------
	public void reset_skill_by_con( obj_container p_con )
	{		
		if( null == _select_skill_mng ){
			return;
		}
		
		// Only friendly containers can clear the selection, and only when their own selected skill
		// is the same object as the global one.
		if( null == p_con || p_con.get_friend_ship() != e_friendship._e_friend ){
			return;
		}

		// p_con is dereferenced here; a null container has already returned above.
		var _z_char_skill = p_con.get_select_skill();
		if( is_same_sel_skill( _z_char_skill ) ){	
			Debug.Log( string.Format( "@@@@@@@@@@@@@@@@@@@@@@@@@ reset_skill_by_con {0}, {1} ", _z_char_skill.get_skill_id(), p_con.get_avatar_name() ) );
			reset_skill();
		}
	}
	//--------------------------------------------------------------
	public bool is_select_skill()
	{
		if( null != _select_skill_mng ){
				// _view_skill_info only adds a log line; the result is the same either way.
				if( _view_skill_info ){				
					Debug.Log( string.Format( "@@@@@@@@@@@@@@@@@@@@@@@@@ select skill_info {0}, {1}, {2} ", 
					_select_skill_mng.get_skill_id(), 
					_select_skill_mng.get_skill_name(), 
					_select_skill_mng._cid ) );
				}
			return true;
		}
		return false;
	}
	//--------------------------------------------------------------	
	public bool is_same_sel_skill( char_skill p_skill )
	{
		if( null == p_skill ){
			return false;
		}
		// Casting to object compares references only, so any overloaded equality on char_skill is
		// bypassed.
		if( (object)_select_skill_mng == (object)p_skill ){
			return true;
		}				
		return false;
	}
	//--------------------------------------------------------------	
	public void add_use_skill( char_skill p_skill )
	{
		// Sets the panel's update flag so it sees the list changed; the same skill can be added
		// twice.
		_save_pl_info._update_skill = true;
		_save_pl_info._lst_skill.Add( p_skill );
	}
	//--------------------------------------------------------------
	public void add_use_skill_for_test_skill( obj_container p_con )
	{
		// Remembers the container as the collection unit and empties the list. In preview mode it
		// adds the base skill and then the sub skill when each exists; outside preview mode the
		// list ends up empty.
		_con_collection = p_con;
		_save_pl_info._lst_skill.Clear();
		
			if( _save_pl_info._e_type == ui_panel_info.e_type._collection ||
				_save_pl_info._e_type == ui_panel_info.e_type._avatar_information){
				if( null != p_con._skill ){
					if( p_con._skill._base != null ){
						add_use_skill( p_con._skill._base );
					}
					if( p_con._skill._base_sub != null ){
						add_use_skill( p_con._skill._base_sub );
					}
				}
			}
	}
	//--------------------------------------------------------------
	public void add_container( obj_container p_con )
	{
		// Linear search, so each add costs time in proportion to the list length.
		if( _lst_create.Contains( p_con ) ){
			return;
		}
		_lst_create.Add( p_con );		
	}
	//--------------------------------------------------------------
	public void remove_container( obj_container p_con )
	{
		// Removes the first match and does nothing if the container is absent.
		_lst_create.Remove( p_con );
	}
	//--------------------------------------------------------------
	public void add_active_team_into_blackboard()
	{
		var _z_cur_ctrl = mgr_obj.singleton.get_self_control();
		if( null == _z_cur_ctrl ){
			return;
		}
		var _z_avatar_team = _z_cur_ctrl.get_active_avatar_team();
		if( null== _z_avatar_team ){
			return;
		}
		// Visits every team slot of the local controller's active team. Empty slots are skipped,
		// and add_container ignores units already present.
		for( var i=0; i < obj_avatar_team.get_number_of_team_slots(); ++i ){
			var _z_avatar_con = _z_avatar_team.get_avatar_container_from_team_slot( i );
			if( null == _z_avatar_con ){
				continue;
			}
			add_container( _z_avatar_con );
		}
	}	
	//--------------------------------------------------------------
	public void add_siege_leader_into_create( obj_container p_con )
	{

	}
	//--------------------------------------------------------------
	public void clear_all_container()
	{
		// Full teardown: stops framing, empties the created list, ends any running skill
		// production, resets and unlocks the lock, stops the fov tween and zoom query, stops the
		// distance coroutine, and clears battle state, the siege leader, all attack locks, the
		// input lock and the collection unit.
		_b_calc_fov = false;
		_lst_create.Clear();
		var _z_fov = mgr_loader.singleton._dh_cam;
		
		// When a unit holds the production, the camera's skill sequence is cleared and its
		// callback removed before the unit is told to finish.
		if( null != _prod_lock._con ){
			if( null != _z_fov ){
				_z_fov._prod_skill_cam.clear();
				_z_fov._prod_skill_cam.set_callback( null );
			}
			_prod_lock._con.finish_production_skill();
		}
		_prod_lock.reset();
		_prod_lock.unlock();
		if( null != _z_fov ){
			_z_fov._tw_fov.enabled = false;
			_z_fov._query_zoom = null;
		}
		stop_check_dist_from_siege_leader();
		clear_in_battle();
		_lst_check_dist.Clear();
		_siege_leader = null;
		release_atk_lock_all();
		mgr_input.singleton._prod_skill_lock = false;
		_con_collection = null;
	}

	//--------------------------------------------------------------
	public void set_calc_fov( bool p_val )
	{
		_b_calc_fov = p_val;
		
		Debug.Log( string.Format( "----------------------------------> set_calc_fov {0} ", p_val ) );
	}
	//--------------------------------------------------------------
	public void calc_bound_box_for_fov()
	{
		// Works only after set_calc_fov(true), and pauses while a skill production holds the input
		// lock.
		if( _b_calc_fov == false ){
			return;
		}
		if( mgr_input.singleton._prod_skill_lock ){
			return;
		}
		// Seeding with infinities makes the first position counted become both corners.
		_v_min.Set( Mathf.Infinity, Mathf.Infinity, Mathf.Infinity );
		_v_max.Set( Mathf.NegativeInfinity, Mathf.NegativeInfinity, Mathf.NegativeInfinity );
		_lst_fov.Clear();
		// With a selection and leader framing on, only the selected unit is framed; otherwise all
		// created units are.
		var _z_sel = mgr_input.singleton._con_seleted;
		if( null != _z_sel ){			
			if( _b_fov_leader ){
				_lst_fov.Add( _z_sel );
			}else{
				_lst_fov.AddRange( _lst_create );
			}
		}else{
			_lst_fov.AddRange( _lst_create );
		}	
		var _z_calc = false;
		foreach( var _z_con in _lst_fov ){
			if( null == _z_con ){
				continue;
			}
			if( _z_con.is_dead() ){
				continue;
			}
			if( _z_con.transform.gameObject.activeSelf == false ){
				continue;
			}
			
			// Units more than _siege_calc_dist from the selected unit are dropped; the selected
			// unit itself always counts if it is alive and active.
			if( null != _z_sel && _z_con != _z_sel ){
				var _dist = _z_con.get_pos() - _z_sel.get_pos();
				var _dn = _dist.magnitude;
				if( _dn > _siege_calc_dist ){
					continue;
				}
			}
			_z_calc = true;
			var _pos = _z_con.get_pos();			
			if( _v_min.x > _pos.x ){
				_v_min.x = _pos.x;
			}
			if( _v_min.y > _pos.y ){
				_v_min.y = _pos.y;
			}
			if( _v_min.z > _pos.z ){
				_v_min.z = _pos.z;
			}
			if( _v_max.x < _pos.x ){
				_v_max.x = _pos.x;
			}
			if( _v_max.y < _pos.y ){
				_v_max.y = _pos.y;
			}
			if( _v_max.z < _pos.z ){
				_v_max.z = _pos.z;
			}			
		}

		// When no unit qualifies, the camera is left untouched.
		if( _z_calc == false ){
			return;
		}

		var _v_mid = Vector3.one;
		Debug.DrawLine( _v_min, _v_max, Color.blue );
		var _v_dir = _v_max - _v_min;
		var _mag = _v_dir.magnitude;
		_v_dir.Normalize();
		// Equals (min+max)/2: min (0,0,0) and max (4,0,2) give a length of about 4.47 and a mid of
		// (2,0,1). For a single unit the direction is zero, Normalize leaves it zero, and mid is
		// that unit's position.
		_v_mid = _v_min + (_v_dir * (_mag * 0.5f));

		var _z_do_fov_calc = false;
		// Example: with an old size of 10, a new size of 10.3 gives false and keeps 10; a new size
		// of 10.6 gives true and saves 10.6.
		if( Mathf.Abs( _mag - _old_size_fov ) >= _threshold_size_fov ) {
			_z_do_fov_calc = true;
			_old_size_fov = _mag;
		}
		_mag += _mag * _size_rate;
		var _z_fov = mgr_loader.singleton._dh_cam;
		if( null != _z_fov ){
				// The centre is flattened to height 0 before it goes to the camera.
				_v_mid.y = 0.0f;
				_z_fov.calc_fov( _v_mid, _mag, _z_do_fov_calc, _min_fov, _max_fov );
		}
	}
	//---------------------------------
	public void request_cam_skill_prod( obj_container p_owner, char_skill p_skill )
	{
		// Returns early with no owner, with a production id of 0 or less, with no camera, or when
		// the lock is already held. The arrive callback is cleared before the lock check.
		if( null == p_owner ){
			return;
		}
		if( p_skill.get_production() <= 0 ){
			return;
		}
		var _z_fov = mgr_loader.singleton._dh_cam;
		if( null == _z_fov ){
			return;
		}
		_z_fov._cb_arrive = null;
		var _z_lock = _prod_lock;
		if( true == _z_lock.is_lock() ){
			return;
		}
		var db = mgr_loader.singleton._db_scene;
		if( null != db ){
		}
		_lst_prod_skill.Clear();		
		// Each living character records its starting pose here; finish_pd_skill restores it.
		var _z_ret = mgr_obj.singleton.get_list_char_no_dead( ref _lst_prod_skill );
		if( _z_ret ){
			foreach( var _z_con in _lst_prod_skill ){		
				if( null == _z_con ){
					continue;
				}
				//초기자세 획득
				_z_con.begin_pd_skill_info();
			}
		}

		// 생산 멈춰두고 스킬 시전 들어가자
		_z_lock.lock_production( p_owner );
		// 기본 비율 정보 저장
		_z_fov.save_info_prod_skill();
		// 파장 처리 true는 UI처리만한다.
		_z_fov._b_prod_skill = true;	
		// The owner's game object is passed along with a zero position and identity rotation.
		_pd_skill = mgr_obj.singleton.create_pd_skill( p_skill.get_production(), Vector3.zero, Quaternion.identity, p_owner.transform.gameObject );
		_pd_skill.transform.gameObject.SetActive( true );
		if( null != _z_fov._prod_skill_cam && null != _pd_skill ){		
			_z_fov._prod_skill_cam.build_pd_skill( _pd_skill );
			// The owner's waiting_production_skill is registered as the camera sequence's callback
			// before the sequence begins.
			_z_fov._prod_skill_cam.set_callback( p_owner.waiting_production_skill );
			_z_fov._prod_skill_cam.request_begin( 1.0f );
		}		
		// This input lock also pauses calc_bound_box_for_fov until the production ends.
		mgr_input.singleton._prod_skill_lock = true;
		// 필살기 관련
		_t_cur_pd_skill = 0.0f;
		// Cancels any pending delayed finish, so an earlier request_finish_pd_skill cannot end
		// this new production.
		_b_release_pd_skill = false;
	}	
	//--------------------------------------------------------------
	public void finish_pd_skill()
	{
		// Runs only while the lock is held. It restores the captured poses, unlocks with the
		// expire time, drops the target, destroys the effect object, and clears the arrive
		// callback and the input lock.
		var _z_lock = singleton._prod_lock;
		if( _z_lock.is_lock() == false ){
			return;
		}
		var db = mgr_loader.singleton._db_scene;
		if( null != db ){
		}
		foreach( var _z_con in singleton._lst_prod_skill ){		
			if( _z_con == null ){
				continue;
			}
			//원래자세 복귀
			_z_con.end_pd_skill_info();
		}
		// Unlocks with the same container that took the lock.
		_z_lock.unlock_production( _z_lock._con, singleton._t_prod_skill_expire, null );
		singleton._prod_skill_target = null;
		if( null != singleton._pd_skill ){
			MonoBehaviour.DestroyObject( singleton._pd_skill.transform.gameObject );
		}
		singleton._pd_skill = null;
		var _z_fov = mgr_loader.singleton._dh_cam;
		if(	null != _z_fov ){
			_z_fov._cb_arrive = null;
		}
		mgr_input.singleton._prod_skill_lock = false;
	}
	//--------------------------------------------------------------
	public void force_finish_pd_skill()
	{
		// Immediate teardown: clears the camera sequence and flag, tells the locking unit to
		// finish, and resets the lock. Unlike finish_pd_skill, it does not walk _lst_prod_skill or
		// touch _pd_skill.
		var _z_fov = mgr_loader.singleton._dh_cam;
		var _z_lock = _prod_lock;
		
		if( null != _z_fov ){
			_z_fov._cb_arrive = null;
			_z_fov._prod_skill_cam.clear();
			_z_fov._prod_skill_cam.set_callback( null );
			_z_fov._b_prod_skill = false;
		}
		if( null != _z_lock._con ){		
			_z_lock._con.finish_production_skill();
		}
		_z_lock.reset();
		_t_cur_pd_skill = 0.0f;
		_b_release_pd_skill = false;
		mgr_input.singleton._prod_skill_lock = false;
	}
	//--------------------------------------------------------------
	public void request_finish_pd_skill()
	{
		// Arms the delayed finish; calling it again restarts the wait from zero.
		_b_release_pd_skill = true;
		_t_cur_pd_skill = 0.0f;
	}
	//--------------------------------------------------------------
	public void release_pd_skill()
	{		
		if( _b_release_pd_skill == false ){
			return;
		}
		// Frame times add up, and finish_pd_skill runs on the first frame where the total exceeds
		// _t_hold_pd_skill (2 s by default).
		_t_cur_pd_skill += Time.deltaTime;
		if( _t_cur_pd_skill > _t_hold_pd_skill ){			
			finish_pd_skill();
			_t_cur_pd_skill = 0.0f;
			_b_release_pd_skill = false;
		}		
	}

	//----------------------------------
	public void set_siege_leader( obj_container p_con )
	{
		_siege_leader = p_con;
	}

	//--------------------
	public void set_in_battle( bool p_val )
	{
		// Leaving battle starts the exit hold; entering battle cancels it.
		_b_in_battle = p_val;
		if( p_val == false ){
			request_hold_exit_battle();
		}
		else{
			_b_hold_exit_battle = false;
			_t_cur_exit_battle = 0.0f;			
		}
	}

	//--------------------
	public bool is_siege_in_battle()
	{
		return _b_in_battle;
	}

	public void clear_in_battle()
	{
		// Drops battle state without starting an exit hold.
		_b_hold_exit_battle = false;
		_t_cur_exit_battle = 0.0f;
		_b_in_battle = false;
	}
	//--------------------
	public void request_hold_exit_battle()
	{
		_b_hold_exit_battle = true;
		_t_cur_exit_battle = 0.0f;
	}

	//-----------------------------------------
	public void start_check_dist_from_siege_leader()
	{
		// Started by name so that StopCoroutine with the same string can stop it; each call starts
		// another running instance.
		_lst_check_dist.Clear();
		StartCoroutine( "check_dist_from_siege_leader" );
	}
	//--------------------------------------------------------------
	public void stop_check_dist_from_siege_leader()
	{
		// Stopping by name ends every instance started under that name on this component.
		_lst_check_dist.Clear();
		StopCoroutine( "check_dist_from_siege_leader" );		
	}
	//--------------------------------------------------------------
	public void request_check_dist_from_siege_leader()
	{
		// Only arms the timer; process_check_dist_from_siege_leader starts the coroutine after
		// _t_siege_dist_expire.
		_b_siege_dist_leader = true;
	}
	//--------------------------------------------------------------
	public void process_check_dist_from_siege_leader()
	{
		if( _b_siege_dist_leader == false ){
			return;
		}
		// Called from Update every frame; the flag clears before the start, so one request gives
		// one start.
		_t_siege_dist_cur += Time.deltaTime;
		if( _t_siege_dist_cur > _t_siege_dist_expire ){
			_t_siege_dist_cur = 0.0f;
			_b_siege_dist_leader = false;
			start_check_dist_from_siege_leader();
		}
	}
	//--------------------------------------------------------------
	public IEnumerator check_dist_from_siege_leader()
	{
		bool _z_calc = true;
		while( true ){
			// Each pass, when out of battle and with a unit selected, it refills the list with
			// living active-team members and asks every member except the selected one to follow
			// if calc_dist says it is out of place.
			if( true == _z_calc && false == _b_in_battle && null != mgr_input.singleton._con_seleted ){	// 전투 중이면 발끝 거리만 갖고 비교 하지 말자 그냥 스킬 쓰는데로 놔두자
				_lst_check_dist.Clear();
				var _z_ctrl = mgr_obj.singleton.get_self_control();
				if( null != _z_ctrl ){
					var _z_avatar_team = _z_ctrl.get_active_avatar_team();
					if( null != _z_avatar_team ){
						_z_avatar_team.get_team_members_no_dead( ref _lst_check_dist );
					}
				}			
				foreach( var _z_con in _lst_check_dist ){	
					if( null == _z_con ){
						continue;
					}
					if( _z_con == mgr_input.singleton._con_seleted ){
						continue;
					}
					if( calc_dist( _z_con ) ){
						mgr_input.singleton.request_follow_leader( _z_con );
					}
				}
			}
			// Yielding 0 resumes on the next frame, so the loop runs once per frame until it is
			// stopped.
			yield return 0;
		}
	}

	//--------------------------------------------------------------
	private bool calc_dist( obj_container p_con )
	{
		var _z_sel = mgr_input.singleton._con_seleted;

		if( null == _z_sel ){
			return false;
		}

		// Example: with an epsilon of 0.1, an error of -0.3 gives magnitude 0.3 and returns true;
		// an error of 0.05 returns false.
		var _pos_error = mgr_input.singleton.calc_dist_pos_data_leader( p_con );
		if( Mathf.Abs( _pos_error ) < _eps_keep_dist ){
			return false;
		}
		
		return true;
	}

	//--------------------------------------------------------------
	public void release_fov_leader()
	{
		if( _b_release_fov_leader == false ){
			return;
		}
		// The leader framing ends on the first frame after _t_hold_fov_leader (2 s) has passed
		// since the last request; the view then frames every created unit again.
		_t_cur_fov_leader += Time.deltaTime;
		if( _t_cur_fov_leader > _t_hold_fov_leader ){
			_b_fov_leader = false;
			clear_release_fov_leader();
		}
	}

	//------------------------------
	public void clear_release_fov_leader()
	{
		// Stops the timer without changing _b_fov_leader; request_fov_leader(false) clears that
		// itself.
		_t_cur_fov_leader = 0.0f;
		_b_release_fov_leader = false;
	}	
	//------------------------------
	public void request_fov_leader( bool p_val )
	{
		// true frames the selected unit alone and starts the hold that releases it; false
		// releases it at once.
		_b_fov_leader = p_val;
		if( p_val ){
			_t_cur_fov_leader = 0.0f;
			_b_release_fov_leader = true;
		}else{
			clear_release_fov_leader();
		}
	}
	//------------------------------
	public atk_lock get_atk_lock( int p_cid )
	{
		// Returns null for a unit that has never requested a lock or was cleared by
		// release_atk_lock_all.
		if( _dic_atk_lock.ContainsKey( p_cid ) ){
			return _dic_atk_lock[ p_cid ];
		}
		return null;
	}
	//------------------------------
	public atk_lock request_atk_lock( obj_container p_requestor, obj_container p_target )
	{
		// Before taking a new target, any target already held for this requester releases it and
		// the entry is reset; the first request for a unit creates its entry.
		atk_lock _z_al = null;
		if( _dic_atk_lock.ContainsKey( p_requestor.get_cid() ) ){
			_z_al = _dic_atk_lock[ p_requestor.get_cid() ];
			if( null != _z_al._con ){
				_z_al._con.release_lock( p_requestor );				
				_z_al.reset();
			}
		}else{
			_z_al = new atk_lock();
			_dic_atk_lock.Add( p_requestor.get_cid(), _z_al );
		}
		var _z_ret = p_target.request_lock( p_requestor );

		// When the target refuses, null is returned, but the requester keeps its now-empty entry
		// in the dictionary.
		if( null == _z_ret ){
			return null;
		}
		_z_al._con = p_target;
		return _z_al;
	}
	//------------------------------
	public void release_atk_lock( obj_container p_con )
	{
		// Releases this requester's hold on its target and resets the entry; the entry itself
		// stays in the dictionary.
		if( _dic_atk_lock.ContainsKey( p_con.get_cid() ) ){
			var _z_cur_al = _dic_atk_lock[ p_con.get_cid() ];
			if( null != _z_cur_al._con ){
				_z_cur_al._con.release_lock( p_con );
			}			
			_z_cur_al.reset();
		}
	}
	//------------------------------
	public void release_atk_lock_all()
	{
		// Each target releases all of its locks, then the dictionary is emptied after the loop so
		// the collection is not changed while it is being enumerated.
		foreach( var _atk_lock in _dic_atk_lock.Values ){
			if( null != _atk_lock._con ){
				_atk_lock._con.release_lock_all();
			}			
			_atk_lock.reset();
		}
		_dic_atk_lock.Clear();
	}
	//-----------------------------
	public void change_near_far()
	{
		if( null == mgr_loader.singleton._dh_cam ){
			return;
		}
		// Applies the stored near and far planes; return_near_far hands restoring them to the
		// camera.
		mgr_loader.singleton._dh_cam.change_near_far( _cam_near, _cam_far );
	}
	//-----------------------------
	public void return_near_far()
	{
		if( null == mgr_loader.singleton._dh_cam ){
			return;
		}
		mgr_loader.singleton._dh_cam.return_near_far();
	}
	//-----------------------------
	public void request_pd_critical( obj_container p_owner )
	{
		// Follows the same steps as request_cam_skill_prod, but spawns the effect from
		// _pf_pd_critical at the camera target's world position with no parent, and does not
		// capture character poses.
		if( null == _pf_pd_critical ){
			return;
		}
		if( null == p_owner ){
			return;
		}
		var _z_fov = mgr_loader.singleton._dh_cam;
		if( null == _z_fov ){
			return;
		}
		_z_fov._cb_arrive = null;
		var _z_lock = _prod_lock;
		if( true == _z_lock.is_lock() ){
			return;
		}
		if( null == _z_fov._target ){
			return;
		}
		// If the prefab lacks an obj_pd_skill component, it returns here before taking the lock.
		_pd_skill = create_pd_skill( _z_fov._target.position, Quaternion.identity, null );
		if( null == _pd_skill ){
			return;
		}
		_pd_skill.transform.gameObject.SetActive( true );
		// 생산 멈춰두고 스킬 시전 들어가자
		_z_lock.lock_production( p_owner );
		// 기본 비율 정보 저장
		_z_fov.save_info_prod_skill();
		// 파장 처리 true는 UI처리만한다.
		_z_fov._b_prod_skill = true;
		if( null != _z_fov._prod_skill_cam && null != _pd_skill ){		
			_z_fov._prod_skill_cam.build_pd_skill( _pd_skill );
			_z_fov._prod_skill_cam.set_callback( p_owner.waiting_production_skill );
			_z_fov._prod_skill_cam.request_begin( 1.0f );
		}		
		mgr_input.singleton._prod_skill_lock = true;
		// 필살기 관련
		_t_cur_pd_skill = 0.0f;
		_b_release_pd_skill = false;
	}
	//-----------------------------
	public obj_pd_skill create_pd_skill( Vector3 p_v_pos, Quaternion p_q_rot, GameObject p_parent )
	{
		// Callers must make sure _pf_pd_critical is set, as request_pd_critical does; the "as"
		// cast yields null if the clone is not a GameObject.
		var _z_go = Instantiate( _pf_pd_critical ) as GameObject;
		if( null == _z_go ){
			return null;
		}
		if( null != p_parent ){
			var _xf = _z_go.transform;
			// The parent is set first so that the following position and rotation are relative to
			// it; without a parent they are world values.
			_xf.parent = p_parent.transform;
			_xf.localPosition = p_v_pos;
			_xf.localRotation = p_q_rot;			
		}
		else{
			_z_go.transform.rotation = p_q_rot;
			_z_go.transform.position = p_v_pos;
		}
		// Null when the prefab has no obj_pd_skill component.
		var _z_pd = _z_go.GetComponent<obj_pd_skill>();
		return _z_pd;
	}
	//--------------------------------------------------------------
	public void save_main_avatar()
	{
		var _z_ctrl = mgr_obj.singleton.get_self_control();
		if( null == _z_ctrl ){
			return;
		}
		var _z_avatar = _z_ctrl._delegate_avater;
		if( null == _z_avatar ){
			return;
		}
		Debug.Log( string.Format( "----------> save_main_avatar {0} ", _z_avatar.get_avatar_name() ) );
		// Stores the table id of the controller's delegate avatar; nothing is written when there
		// is no controller or avatar.
		PlayerPrefs.SetInt( "MAIN_CHAR_AVATAR", _z_avatar.get_avatar_table_id() );
	}

	//--------------------------------------------------------------
    public int get_camera_type() { return _camera_type; }
    public void set_camera_type( int p_type ) { _camera_type = p_type; }

	//--------------------------------------------------------------
	public bool is_preview()
	{
		// Preview means the same two panel types that select_skill and
		// add_use_skill_for_test_skill check.
		var _z_ui = singleton._save_pl_info;
		if( null != _z_ui ){
			if( _z_ui._e_type == ui_panel_info.e_type._collection ||
				_z_ui._e_type == ui_panel_info.e_type._avatar_information ){
				return true;
			}
		}
		return false;
	}
	//--------------------------------------------------------------
	public bool is_preveiw_con( obj_container p_val )
	{
		// Linear search of the enemies that preview_create_npc has added.
		return _lst_con_preview.Contains( p_val );
	}
	//--
	//--------------------------------------------------------------
	public void reset_preview_flag()
	{
		// Resets only the flags; reset_preview also empties both lists.
		_preview_friend = e_friendship._e_enemy;
		_b_preview_atk = false;
	}
	//--------------------------------------------------------------
	public void reset_preview()
	{	
		_lst_preview_info.Clear();
		_lst_con_preview.Clear();
		_preview_friend = e_friendship._e_enemy;
		_b_preview_atk = false;
	}
	//--------------------------------------------------------------
	public void replace_preview_avatar( int p_ava )
	{
		// Rebuilds the spawn list: first the collection unit's group and slot with the new avatar
		// id as a friend, then one entry per preview enemy that has enemy data, all invincible.
		var db = mgr_loader.singleton._db_scene;
		if( null == db ){
			return;		
		}

		_lst_preview_info.Clear();

		el_preview_info _z_pi = null;
		// 캐릭터 생성 정보 처리
		var _c_main = singleton._con_collection;
		if( null != _c_main ){
			_z_pi = new el_preview_info();
			_z_pi._ava = p_ava;
			_z_pi._group = _c_main._respawn_group;		
			_z_pi._slot = _c_main._respawn_slot;
			_z_pi._e_friend = e_friendship._e_friend;
			_z_pi._invincibility = true;
			_lst_preview_info.Add( _z_pi );
		}
		
		var _lst_preview_con = singleton._lst_con_preview;
		// With no preview enemies it returns here, so the quest avatars and preview state are not
		// cleared on this path.
		if( _lst_preview_con.Count <= 0 ){
			return;
		}
		else{
			for( var i=0; i<_lst_preview_con.Count; ++i ){
				var _con = _lst_preview_con[ i ];
				if( null != _con ){
					var _enemy = _con.get_enemy_data();
					if( null == _enemy ){
						continue;
					}
					
					_z_pi = new el_preview_info();					
					// 적의 장착 스킬과, 몬스터가 가지고 있는 스킬이 다를 수 있다 그래서 e_id 로 처리한다
					_z_pi._ava = _enemy.info_id; 
					_z_pi._group = _con._respawn_group;
					_z_pi._slot = _con._respawn_slot;
					_z_pi._e_friend = e_friendship._e_enemy;
					_z_pi._invincibility = true;
					_lst_preview_info.Add( _z_pi );
				}					
			}
		}

		// Clears the quest avatars, then the preview list and flags, so enemies can be recreated
		// from _lst_preview_info.
		mgr_quest.singleton.clear_all_avatar();

		_lst_con_preview.Clear();
		_preview_friend = e_friendship._e_enemy;
		_b_preview_atk = false;
		
		var _ui = mgr_gui.singleton._pl_hud_top_left;
		if( null == _ui ){
			return;
		}
	}	
	//--------------------------------------------------------------
	public void preview_create_npc( el_preview_info p_info )
	{
		
		obj_container _con = null;
		// Enemies are created by id; friends are created by avatar, with enemy data from the first
		// matching _lst_change_enemy_skill entry, or null when none matches.
		if( p_info._e_friend == e_friendship._e_enemy ){
			_con = mgr_quest.singleton.create_char( p_info._ava, p_info._e_friend, p_info._group, p_info._slot, null );
		}
		else{
			info_enemy _d_enemy = null;
			for( var i=0; i<singleton._lst_change_enemy_skill.Count; ++i ){
				var _cj = singleton._lst_change_enemy_skill[ i ];
				if( _cj._info_ava == p_info._ava ){
					_d_enemy = table_enemy.singleton.find_enemy( _cj._info_enemy );
					break;
				}
			}
			_con = mgr_quest.singleton.create_char_by_avatar( p_info._ava, p_info._e_friend, p_info._group, p_info._slot, null, _d_enemy );
		}

		// Friends that have skills refill the preview skill list. Enemies are appended to the
		// preview list, and bosses are enlarged.
		if( null == _con ){ return; }
		_con.set_invincibility( p_info._invincibility );
		if( _con.get_friend_ship() == e_friendship._e_friend ){
			if( null != _con._skill ){
				// 치장에서 스킬 정보 셋팅
				singleton.add_use_skill_for_test_skill( _con );
			}
		}
		//------------------- skill
		_con.rebuild_buff();
		if( _con.get_friend_ship() == e_friendship._e_enemy ){
			singleton._lst_con_preview.Add( _con );

			if( _con.is_boss() ){
				_con.set_expand_boss_size();
			}
		}
	}	
	//-----------------------------------
	public void add_save_packet( save_packet p_val )
	{
		// A duplicate type keeps the packet that was stored first.
		if( _dic_save_packet.ContainsKey( p_val._e_type ) ){
			return;
		}
		_dic_save_packet.Add( p_val._e_type, p_val );
	}
	//-----------------------------------
	public void remove_save_packet( e_save_packet p_val )
	{
		// Removing an absent type does nothing.
		if( false == _dic_save_packet.ContainsKey( p_val ) ){
			return;
		}
		_dic_save_packet.Remove( p_val );
	}
	//-----------------------------------
	public void request_resend_save_packet()
	{
		// Packets stay stored after resending, and the order follows the dictionary's enumeration,
		// which is not guaranteed.
		foreach( var _save in _dic_save_packet.Values ){
			_save.resend();
		}
	}

};
/*=======================================================================================
	end of file
=========================================================================================*/
public class el_preview_info
{
	/// <summary>
	/// Holds an avatar id for friend entries and an enemy info id for enemy entries.
	/// </summary>
	public int _ava = 0;
	public e_friendship _e_friend;
	public int _group = 0;
	public int _slot = 0;
	public bool _invincibility = false;
}	
//---------------------------
[System.Serializable] public class el_change_enemy_skill
{
	/// <summary>
	/// Avatar id matched against el_preview_info._ava, paired with the enemy table id used for that
	/// avatar's data.
	/// </summary>
	public int _info_ava = 0;
	public int _info_enemy = 0;
}
