/*
 * Holds one fighter: its loaded model, its server record and table data, and its teams, weapon,
 * buffs, skills, movement and skill camera. Update drives the per-frame steps once the load
 * coroutine has set _b_load: finishing the start, swapping the weapon, respawning, and the
 * selection timer. Most other members check a component (_avatar, _move, _skill, _condition,
 * _stat, _agro or _attack_lock) for null and then forward to it. Level, exp, enchant, transcend
 * and equipment queries read _st_avatar_in_user_info, with _char supplying table values and a
 * fallback exp. Buffs are kept in four MultiDictionary indexes written together on add; most adds
 * and removes then rebuild stats for that buff's durability.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Per-character MonoBehaviour that owns one fighter: the loaded avatar model, its server record
/// (FenteRio.st_avatar), team membership, equipped weapon, buffs, skills, movement and skill-camera
/// state. Most members forward to a component and quietly do nothing, or return a neutral value,
/// while that component is null.
/// </summary>
public class obj_container : MonoBehaviour
{
	// object
	public Transform _tf_obj = null;	
	/// <summary>
	/// Slot number kept for other code to read; nothing in this class reads it.
	/// </summary>
	public int _slot = -1;
	/// <summary>
	/// Set as the last step of load_avatar and cleared by unload_avatar. Until it is true, Update
	/// skips the start, weapon-swap, respawn and per-frame steps.
	/// </summary>
	public bool _b_load = false;
	/// <summary>
	/// Guards the one-time start block in Update. unload_avatar resets it, so after a reload that
	/// block runs again and the model is shown once more.
	/// </summary>
	public bool _b_start = false;
	/// <summary>
	/// Set in the same Update that runs the start block, one frame or more after load_avatar ends.
	/// is_loaded reports it, and set_change_avatar_layer waits for it before touching the skin.
	/// </summary>
	public bool _b_finish_load = false;
	/// <summary>
	/// Table-backed character data: cid, level, enchant level, fallback exp, and the enemy flag.
	/// Most name, grade and stat getters below read it through get_storage_char.
	/// </summary>
	public storage_char _char = new storage_char();
	/// <summary>
	/// When true, load_avatar creates the 2D and 3D character info widgets for this avatar.
	/// set_main_default turns it off; it has to run before the load to take effect.
	/// </summary>
	public bool _b_ui_char = true;
	/// <summary>
	/// Remembers the HUD info setting even while no avatar exists. The start block in Update
	/// applies it to the model once loading is done.
	/// </summary>
	public bool _b_view_hud_char_info = false;
	/// <summary>
	/// Raised when a level calculation finds a level higher than the stored one. Nothing in this
	/// class clears it, so whoever reads it has to reset it.
	/// </summary>
	public bool _b_lv_up = false;
	// component	
	public obj_avatar _avatar = null;
	public obj_collision _obj_col = null;
	/// <summary>
	/// Taken from the avatar during load_avatar. Until then set_self and set_invincibility keep
	/// their values in local fields, and load_avatar copies those onto the condition.
	/// </summary>
	public obj_condition _condition = null;
	/// <summary>
	/// Supplies the radius used by get_radius, get_pos_beaten and get_radius_with_scale; these
	/// return or use 0 when it is null.
	/// </summary>
	public CharacterController _controller = null;
	public obj_move _move = null;
	public obj_avoid _avoid = null;
	public obj_sensor _sensor = null;
	public obj_parts _parts = null;
	public obj_skill _skill = null;
	public obj_agro _agro = null;
	public obj_stat _stat = null;
	public obj_para _para = new obj_para();
	/// <summary>
	/// Server record for this avatar. When it is null, exp and level fall back to _char, and many
	/// getters return 0, -1 or "0".
	/// </summary>
	public FenteRio.st_avatar _st_avatar_in_user_info = null;



	// layer
	public int _layer = -1;
	/// <summary>
	/// Layer to force onto the skin. -1 means leave it alone; any other value is applied
	/// recursively to the skin after loading, or at once by set_change_avatar_layer.
	/// </summary>
	public int _skin_layer = -1;

	public GameObject _mark_player = null;
	public GameObject _sel_player = null;
	public GameObject _sel_enemy = null;
	/// <summary>
	/// Caller callbacks saved by request_move_dt and the request_move_dt_by_path overloads. The
	/// query_move_* handlers each call their callback at most once and then clear it.
	/// </summary>
	public query_empty _query_start = null;
	public query_arrive _query_stop = null;
	public query_arrive_with_con _query_stop_con = null;
	public query_skill _query_skill = null;
	/// <summary>
	/// Skill index passed to the _query_skill callback when query_move_skill fires.
	/// </summary>
	public int _sel_skill_idx = -1;

	public obj_control _ctl_target = null;

	public int _cur_weapon = default(int);
	/// <summary>
	/// Weapon item shown on the model. change_weapon sets it and raises _b_change_weapon, and the
	/// next loaded Update swaps the model parts to match.
	/// </summary>
	public char_item _cur_weapon_item = null;
	/// <summary>
	/// Pending weapon swap. Update consumes it only after loading; load_avatar raises it again so a
	/// weapon picked before the load goes onto the new model.
	/// </summary>
	public bool _b_change_weapon = false;

	public obj_control _ctl_owner = null;

    /// <summary>
    /// Inspector toggle kept for other code; this class does not read it.
    /// </summary>
    public bool _b_test_ai = false;

    /// <summary>
    /// Transform given to the transform overload of request_move_dt_by_path. Movement goes to its
    /// position at the moment of the call.
    /// </summary>
    public UnityEngine.Transform _tf_target = null;

	/// <summary>
	/// is_self and set_active read this field. set_self writes here only while _condition is null;
	/// once a condition exists, the value goes to the condition instead.
	/// </summary>
	bool _b_self = false;

	/// <summary>
	/// Friendship as set by set_friend. is_enemy compares it between containers, and set_dead uses
	/// it to choose which selection marks to hide.
	/// </summary>
	public e_friendship _e_frinedship;

	/// <summary>
	/// Written on every set_leader call and copied to the condition when one exists.
	/// is_party_leader reads only this field.
	/// </summary>
	bool _b_leader = false;
	/// <summary>
	/// Invincibility recorded while no condition exists. load_avatar passes it to set_invincibility
	/// once the avatar's condition is in place.
	/// </summary>
	public bool _b_invincibility = false;

	/// <summary>
	/// Target that was current before the last set_target or set_force_target. return_pre_target
	/// restores it.
	/// </summary>
	public obj_container _pre_target = null;
	/// <summary>
	/// When set on a loaded container, the next Update calls unload_avatar and destroys the whole
	/// game object. unload_avatar itself returns at once while this flag is set.
	/// </summary>
	public bool _b_self_destroy = false;
	/// <summary>
	/// Raised at the start of load_avatar and cleared only by unload_avatar. While it is set,
	/// start_load_avatar and another load_avatar return at once, so a failed load needs an unload
	/// before a retry.
	/// </summary>
	public bool _b_loading = false;
	/// <summary>
	/// Tells unload_avatar that the running load was started by start_load_avatar and can be
	/// stopped through the stored IEnumerator.
	/// </summary>
	public bool _b_loading_with_start_load_avatar = false;
	public ulong sort_value1 = 0;
	public ulong sort_value2 = 0;

	public int _team_id = -1;
	/// <summary>
	/// Slot used to place this avatar for the lobby camera. add_team_info maps the team slot
	/// through the scene's hero position table, and swap_team_info__server_data exchanges it
	/// between two containers.
	/// </summary>
	public int _lobby_camera_slot_id = -1;

	public void set_team_index_for_panel_team(int p_team_index)
	{
		_team_index_for_panel_team = p_team_index;
	}

	public int get_team_index_for_panel_team()
	{
		return _team_index_for_panel_team;
	}

	/// <summary>
	/// Every team this avatar belongs to. add_team_info refuses a second entry with the same team
	/// id, so each id appears at most once.
	/// </summary>
	public List<avatar_team_info> _team_info = new List<avatar_team_info>();
	int _team_index_for_panel_team = -1;


	public int _enemy_some_info = -1;

	#region MonoBehaviour
	/// <summary>
	/// Caches the object's starting layer so return_layer can restore it after set_change_layer or
	/// set_friend. It also hands the attack lock its owner.
	/// </summary>
	void Start()
	{		
		_layer = gameObject.layer;

		if(null != _attack_lock)
		{
			_attack_lock.set_owner(this);
		}
	}	
	/// <summary>
	/// Runs in a fixed order each frame: self-destroy, the one-time start after loading, a pending
	/// weapon swap, a pending respawn, then the manual-selection timer, test hooks and queued size
	/// change, and last the skill camera HUD refresh.
	/// </summary>
	void Update()
	{	
		

		// Self-destroy waits until a load has finished, so a container that is still loading keeps
		// its object.
		if(_b_load && _b_self_destroy)
		{
			unload_avatar();
			DestroyObject(gameObject);
			return;
		}

		// First frame after load_avatar sets _b_load. The model was left inactive during loading
		// and is shown here, the HUD setting and the AI state queued in _load_next_ai_state are
		// applied, and rim alpha starts at zero.
		if(_b_load
		 && _b_load
		 && !_b_start)
		{
			_avatar.gameObject.SetActive(true);
			view_hud_char_info(_b_view_hud_char_info);
			change_state_ai(_load_next_ai_state);
			_b_start = true;
			_b_finish_load = true;
			set_rim_alpha(0f);
		}
		
		// A weapon change queued by change_weapon or load_avatar is applied here on the main loop.
		// The current animation state id is then passed back to change_state with the new parts in
		// place.
		if(_b_load
		   && _b_change_weapon)
		{
			if(_cur_weapon_item != null)
			{
				_parts.chang_parts(_cur_weapon_item);		
			}
			if(_parts != null)			
			{
				_parts.change_base_weapon_skin();
			}
			change_state(get_cur_state_id());
			_b_change_weapon = false;
		}
		
		if(_b_load)
		{
			// request_respawn only raises a flag. The respawn AI state is entered here once a
			// model is loaded, and the flag is consumed.
			if(_b_respawn)
			{
				change_state_ai(StateID.ai_respawn);
				_b_respawn = false;
			}

			// The selection timer, test hooks and size change wait for _b_finish_load, which the
			// start block above sets in this same frame.
			if(_b_finish_load)
			{
				process_auto_manual_sel();
				process_test();

				if(_b_add_size)
				{
					// A size queued by set_scale_add is applied once, because calc_scale_add
					// clears _b_add_size.
					calc_scale_add(_add_size);
				}
			}
		}

		// Runs whether or not a model is loaded; process_dm_camera returns unless the skill camera
		// is on.
		process_dm_camera();
	}
	#endregion

    /// <summary>
    /// 장착무기가 존재하는지 체크한다.
    /// </summary>
    /// <returns><c>true</c>, if equip weapon was caned, <c>false</c> otherwise.</returns>
    public bool can_equip_weapon()
    {
		// Reads the weapon type from the avatar table, not from the equipped item. With no table
		// info the avatar counts as unable to equip.
		info_avatar info_char = this.get_info_avatar();
		if (info_char == null)
		{
			return false;
		}

        return info_char.info_weapon_type != ZENVOVIA.e_weapon.NONE;
    }

	#region pause
	public bool _b_pause_animation = false;
	public bool _b_pause_state = false;
	/// <summary>
	/// When set, is_in_state_pause reports paused whatever _b_pause_state holds, so pause_state and
	/// resume_state cannot release it.
	/// </summary>
	public bool _b_force_pause_state = false;
    
	/// <summary>
	/// Pause the state.
	/// </summary>
	public void pause_state()
	{
		_b_pause_state = true;
	}
	
	
	/// <summary>
	/// Resumes the state.
	/// </summary>
	public void resume_state()
	{
		_b_pause_state = false;
	}
	
	/// <summary>
	/// Freezes the model and every tracked trigger skill, then pauses the state. The guard at the
	/// top keeps a second pause from running twice.
	/// </summary>
	public void pause_animation()
	{		
		if(_b_pause_animation)	// 이미 정지한 상태에선 skip
			return;
		
		if(null == _avatar)
			return;
		
		_avatar.pause_animation();
		
		// create_trigger_skill adds whatever the skill component returns, which may be null, so
		// each entry is checked before use.
		foreach (trigger_skill cur_trigger_instance in _trigger_skill_list) 
		{
			if (null == cur_trigger_instance)
				continue;
			
            cur_trigger_instance.set_pause_skill(true);
		}
		
		pause_state();
		_b_pause_animation = true;
	}
	
	
	/// <summary>
	/// Undoes pause_animation. It needs a prior pause and a model; the state resumes last, after
	/// the animation and the triggers.
	/// </summary>
	public void resume_animation()
	{
		if(!_b_pause_animation)
            return;
		
		if(null == _avatar)
			return;
		
		_avatar.resume_animation();
		
		
		foreach (trigger_skill cur_trigger_instance in _trigger_skill_list) 
		{
			if (null == cur_trigger_instance)
				continue;
			
            cur_trigger_instance.set_pause_skill(false);
		}
		_b_pause_animation = false;

		resume_state();
	}
	
	public bool is_in_state_pause()
	{
		// The forced flag wins over the ordinary one; resume_state clears only the ordinary flag.
		if(_b_force_pause_state)
			return true;
		
		return _b_pause_state;
	}


    #endregion pause
	#region MonoBehaviour
	void LateUpdate()
	{		
	}
	
	/// <summary>
	/// Stops the load coroutine started under its name and releases the weapon item. An item with
	/// an empty db id has its id handed back to the inventory's id generator; items with a db id
	/// are left as they are.
	/// </summary>
	void OnDestroy()
	{
		StopCoroutine("load_avatar");

		if (_cur_weapon_item != null)
		{
			if (string.IsNullOrEmpty((_cur_weapon_item.get_db_id())))
			{
				if (mgr_inven.singleton != null)
				{
					mgr_inven.singleton._gen_id_item.return_id(_cur_weapon_item.get_id());
				}
			}

			_cur_weapon_item = null;
		}
		
		// Clears the parts component's base-skin flag, as unload_avatar does, so the flag is off
		// when this container goes away.
		if(null != _parts)
		{
			_parts._b_base_item_skin = false;
		}
	}
	#endregion

	#region ICharacter Interface
	public void set_main_default()
	{
		// Only stops load_avatar from creating the 2D and 3D info widgets, so it must run before
		// the load begins.
		_b_ui_char = false;
	}

	/// <summary>
	/// Stores the IEnumerator so stop_load_avatar can stop this exact run. The object is activated
	/// first because Unity cannot start a coroutine on an inactive game object.
	/// </summary>
	public void start_load_avatar()
	{
		if (_b_loading)
			return;
		_b_loading_with_start_load_avatar = true;
		_coroutine__load_avatar = load_avatar();
		set_active(true);
		StartCoroutine(_coroutine__load_avatar);
	}

	/// <summary>
	/// Stops only a run started through start_load_avatar. The stored reference is cleared so a
	/// second call does nothing.
	/// </summary>
	private void stop_load_avatar()
	{
		if (_coroutine__load_avatar != null)
		{
			StopCoroutine(_coroutine__load_avatar);
			_coroutine__load_avatar = null;
		}
	}

	/// <summary>
	/// Coroutine that builds the model. It waits for mgr_obj's async load of the table's avatar
	/// resource, instantiates it under this object, copies pending flags onto its condition, and
	/// builds both state machines. It then sets up the optional UI, level, visibility, layer,
	/// weapon and scale. Setting _b_load at the end lets Update finish the start on a later frame.
	/// The yields spread the work over several frames.
	/// </summary>
	public IEnumerator load_avatar()
	{
		if(_b_loading)
			yield break;
		
		_b_loading = true;
		
		if(null == mgr_obj.singleton)
			yield break;
		
		// An old model is destroyed first, so a reload replaces it instead of adding a second one.
		if(null != _avatar)
		{
			DestroyObject(_avatar.gameObject);
			_avatar = null;
		}
		
		// Destroy takes effect at the end of the frame, so yielding here lets the old model go
		// before the new one is requested.
		yield return 0;
		
		
		info_avatar info_char = _char.get_data();
		if(null == info_char)
			yield break;
		
		yield return 0;
		
		// A negative resource id means the table has no model for this avatar, and loading stops
		// with _b_load still false.
		if(info_char.info_res_avatar < 0)
			yield break;

        _async_info = mgr_obj.singleton.load_async_res(info_char.info_res_avatar);
		if(null == _async_info)
			yield break;
		
		// Polls once per frame until mgr_obj marks the request complete.
		while(!_async_info._b_complete)
			yield return 0;
		
		// A completed request that produced no object is logged with the cid and table id, and
		// then released.
		if(null == _async_info._obj)
		{
			UnityEngine.Debug.Log(string.Format("error #################### load_avatar {0}, {1}", get_cid(), info_char.info_id));
			mgr_obj.singleton.remove_async_res(_async_info);
			yield break;
		}
		
		// create_avatar places the model at the origin with no rotation, under this container's
		// object.
		_avatar = mgr_obj.singleton.create_avatar(_async_info._obj, Vector3.zero, Quaternion.identity, gameObject);
		if(null == _avatar)
		{
			_b_load = true;
            UnityEngine.Debug.Log(string.Format("error #################### load_avatar {0}, {1}", get_cid(), info_char.info_id));
            UnityEngine.Debug.Break();
			yield break;
		}
		// The block-UI flag and the values saved while no condition existed are copied onto the
		// new condition here. set_friend also moves enemies onto the enemy layer.
		_avatar._b_block_ui = _block_ui;
		_condition = _avatar._condition;
		
		set_invincibility(_b_invincibility);
		set_self(_b_self);
		set_friend(_e_frinedship);
		set_leader(_b_leader);
		
		// Back-reference that lets the avatar reach its container.
		_avatar._con_owner = this;
		
		// Both state machines are built before any state change; the start block in Update calls
		// change_state_ai on them.
		_avatar._state.make_fsm(_avatar);
		_avatar._state_ai.make_fsm(_avatar);
		
		
		// A respawning avatar starts with dissolve at 1.0; any other avatar starts at 0.0.
		if(_b_respawn)
		{
			_avatar.set_dissolve(1.0f);
		}
		else
		{
			_avatar.set_dissolve(0.0f);
		}
		
		// The model stays hidden until the start block in Update shows it.
		_avatar.gameObject.SetActive(false);
		
		yield return 0;
		
		// Replaces the wings mesh with the table's wings resource.
		_avatar.chang_replace_mesh(info_char.info_res_wings);
		
		// The dissolve timer is primed with the dissolve component's full duration when there is
		// one.
		if(_avatar._dissolve != null)
		_avatar._t_dissolve = _avatar._dissolve.duration;
		
		
		// The 3D and 2D info widgets are created with the storage data and hidden at once.
		// View_hud_char_info and the set_active calls decide their visibility later.
		if(_b_ui_char)
		{
            ui_char_info_3d ui_info3d = _avatar.create_ui_info_3d();
			if(null != ui_info3d)
			{
				ui_info3d.set_info(_char);
				ui_info3d.view_main_char_info(true);
				active_ui_info_3d(false);
			}

			ui_char_info ui_info = _avatar.create_ui_info();
			if(null != ui_info)
			{
				ui_info.set_info(_char);
				active_ui_info(false);
			}
		}
		
		yield return 0;
		
		
		// Computes the level from exp without the record-based level-up check. Without a server
		// record a rise still raises _b_lv_up.
		calc_level(false);

		
		// set_active runs again now that a model exists, so its UI, materials and mover follow the
		// dead flag. A dead avatar ends inactive.
		if(_b_dead)
		{
			set_active(false);
		}
		else
		{
			set_active(true);
		}

		// Applies a skin layer requested before the model existed.
		if(_skin_layer > -1 
			&& null != _avatar)
		{
			GameObject obj_skin = _avatar.get_skin();
			if(null != obj_skin)
			{
				mgr_obj.singleton.set_layer_recursively(obj_skin, _skin_layer);
			}
		}

		// When a weapon was picked before loading, a copy of that same item already in the parts
		// slot is removed. The swap is queued on both branches, so Update attaches the weapon to
		// the new model.
		if(null != _cur_weapon_item && _parts != null)
		{
			char_item pre_parts = _parts.get_parts_item(_cur_weapon_item.get_equip_type());

            if (pre_parts == null)
            {
				_b_change_weapon = true;
			}
            else
            {
                if (pre_parts == _cur_weapon_item)
                { 
                    _parts.remove_parts(_cur_weapon_item);
                }

				_b_change_weapon = true;
            }
			
		}
		
		
		// Releases the async request. _async_info._obj is not null here, because the null case
		// returned earlier.
		if(null != _async_info._obj)
		{
			mgr_obj.singleton.remove_async_res(_async_info);
		}
		
		// Lets the skill component preload its resources now that the model exists.
		if(null != _skill)
		{
			_skill.build_pre_load();
		}

		if(_avatar != null
			&& mgr_obj.singleton._b_change_mtl)

		{
			_avatar.request_game_mtl();
		}

		// Enemies copy the storage base-skill flag onto the animation component.
		if(_char._b_enemy)
			_avatar._anim._b_enemy_base_skill = _char._b_base_skill;

		// A start animation set by set_start_anim plays at once, looped, at speed 1 with no blend.
		if(_b_start_anim)
		{
			play_ani_imm(_e_start_anim, _start_anim_idx, WrapMode.Loop, 1.0f, 0.0f);
		}
		
		// Scales from the base size captured on the first scale call, by the table's avatar size.
		set_scale(info_char.info_avatar_size);

		// Set last, so Update never sees a half-built avatar as loaded.
		_b_load = true;

		_avatar.set_portrait_state__load_complete();
	}
	
	
	/// <summary>
	/// Stops a running load, destroys the model and its UI, and clears every load flag so
	/// start_load_avatar can run again. It then takes the weapon off the parts and deactivates the
	/// object. While _b_self_destroy is set it does nothing at all.
	/// </summary>
	public void unload_avatar()
	{
		if(_b_self_destroy)
			return;
		
		// A run started by start_load_avatar is stopped through its stored IEnumerator; otherwise
		// the string form of StopCoroutine is used.
		if(_b_loading_with_start_load_avatar)
		{
			stop_load_avatar();
		}
		else if(_b_loading)
		{
			StopCoroutine("load_avatar");
		}

		if(null != _avatar)
		{
			_avatar.destroy_ui_info();
			DestroyObject(_avatar.gameObject);
		}

		
		_avatar = null;
		_b_load = false;
		_b_loading = false;
		_b_loading_with_start_load_avatar = false;
		_b_finish_load = false;
		_b_start = false;
		_b_change_weapon = false;
		
		// The manual-selection hold is cleared so it does not carry over into the next load.
		set_auto_manual_sel(false);
		

		if(_cur_weapon_item != null && null != _parts)
		{
			_parts.remove_parts(_cur_weapon_item);
		}
		
		if(null != _parts)
		{
			_parts._b_base_item_skin = false;
		}

		// set_active(false) also clears agro, skills and attack locks and asks for the waiting AI
		// state.
		set_active(false);
	}

	string get_container_info_for_error_report()
	{
		// Builds the text that error and log messages use to identify this container; only the cid
		// goes into it.
		int cid = this._char._cid;
		return cid.ToString();
	}
	#endregion

	#region Storage
	
	public void set_start_state( StateID p_stateid)
	{
		_start_state_id = p_stateid;
	}
	
	/// <summary>
	/// True only once Update has run the start block, which is later than the end of load_avatar.
	/// </summary>
	public bool is_loaded()
	{
		return _b_finish_load;
	}

	StateID _start_state_id = StateID.ai_waiting;
	/// <summary>
	/// AI state entered on the first Update after a load; set_load_next_ai_state changes it.
	/// </summary>
	public StateID _load_next_ai_state = StateID.ai_waiting;

	// 서버 데이터 쓰기
	public void set_st_avatar_in_user_info(FenteRio.st_avatar p_st_avatar)
	{
		// The enchant step is copied into storage as well. build_stat_base reads _lvl_enchant from
		// storage, so stats then agree with the record.
		_st_avatar_in_user_info = p_st_avatar;
		_char._lvl_enchant    = (int)p_st_avatar._enchant_step;
	}
	
	// 서버 데이터 읽기
	public FenteRio.st_avatar get_st_avatar_in_user_info()
	{
		if (_st_avatar_in_user_info == null)
		{
			return null;
		}
		return _st_avatar_in_user_info;
	}

	
	public static int get_max_number_of_equip_slot()
	{
		// The number of equip slots is fixed at 1.
		return 1;
	}

	public void initial_calc_server_related_data()
	{
		// Adding zero exp recomputes the level from the record and rebuilds buffs without changing
		// the exp.
		calc_level__with_add_exp(0);
	}
	// 서버 데이터 읽기 끝
	#region Attribute - Avatar
	public string get_avatar_db_id()
	{
		// Returns "0" when there is no server record. Team server data and the guild list lookup
		// then use that value.
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if(st_avatar != null)
		{
			return st_avatar._id;
		}
		else
		{
			return "0";
		}
	}

	public int get_avatar_level()
	{
		return _char._lvl_char;
	}

	public bool is_max_level_in_current_transcend_step()
	{
		// Reaching the current step's cap counts as max, and so does passing it.
		int max_lv = get_avatar_max_level_in_current_transcend_step();
		int cur_lv = get_avatar_level();
		return max_lv <= cur_lv;
	}

	public bool greater_than_or_equal_to_initial_max_level()
	{
		int cur_lvl = get_avatar_level();
		int init_max_lvl = get_avatar_initial_max_level();
		return cur_lvl >= init_max_lvl;
	}
	
	/// <summary>
	/// Uses equality with the absolute transcend cap, so a level above that cap does not count.
	/// </summary>
	public bool is_full_levelup()
	{
		int cur_level = this.get_avatar_level();
		int max_level = this.get_avatar_max_trancend_level();
		return cur_level == max_level;
	}

	/// <summary>
	/// Step 0, or -1 when there is no record, uses the table's base max level. For step n, it reads
	/// the transcend row for the avatar's transcend type and step n. A step past the last row uses
	/// the highest row. Example: step 2 with no row 2 returns the highest row's info_level_max.
	/// </summary>
	public int get_avatar_max_level_in_current_transcend_step()
	{
		info_avatar info_avatar__this = get_info_avatar();
		int transcend_step = get_avatar_transcend_step();
		
		if (transcend_step <= 0)
		{
			return info_avatar__this.info_max_level;
		}
		
		info_avatar_transcend info_avatar_transcend__next 
			= table_avatar_transcend.singleton.get_info_avatar_transcend(info_avatar__this.info_transcend_type, transcend_step);
		if (info_avatar_transcend__next == null)
		{
			info_avatar_transcend__next = table_avatar_transcend.singleton.get_highest_info_avatar_transcend_in_this_trancend_type(info_avatar__this.info_transcend_type);
		}
		return info_avatar_transcend__next.info_level_max;
	}
	
	/// <summary>
	/// calc_level runs first so the level matches the stored exp. Without a record the ratio is 0.
	/// </summary>
	public float get_avatar_exp_ratio()
	{
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if(st_avatar != null)
		{
			calc_level(false);
			int current_level = get_avatar_level();
			int current_exp = (int)get_avatar_exp();
			float exp_ratio = calc_exp_ratio(current_level, current_exp, _char.get_exp_type());
			return exp_ratio;
		}
		else
		{
			return 0f;
		}
	}

	public int get_max_exp_in_current_level()
	{
		// Returns 0 when the table has no entry for the current level.
		int current_level = get_avatar_level();
		int max_exp = 0;
		bool success_to_get_info = table_avatar.singleton.get_max_exp_in_level(current_level, ref max_exp);
		return max_exp;
	}
    
	/// <summary>
	/// Calcs the exp ratio. (다음 레벨 까지 남은 경험치 비율)
	/// </summary>
	/// <returns>The exp ratio.</returns>
	public float calc_exp_ratio(int p_current_level, int p_current_exp, int p_exp_type)
	{
        // At the absolute max level the bar is full. Otherwise the ratio is the exp past this
        // level's minimum over the width of the level's band. Example: min 100, max 300 and exp
        // 250 give (250 - 100) / (300 - 100) = 0.75.
        if (p_current_level == get_avatar_max_trancend_level())
			return 1f;

		// 다음 레벨 계산.
		int next_level = p_current_level + 1;
		
		// 현재의 경험치를 나타내는 것이지, 다음 레벨의 경험치를 의미 하는 건 아님을 주의!.
		int current_exp = p_current_exp;
		
		// Both bounds come from the current level's row. If either lookup fails the result is 0,
		// not a partial ratio.
		int low_exp = 0;
		int high_exp = 0;
		
		bool success_to_get_info = table_avatar.singleton.get_min_exp_in_level(p_current_level, ref low_exp);
		if (!success_to_get_info)
		{
			return 0f;
		}
		
		success_to_get_info = table_avatar.singleton.get_max_exp_in_level(p_current_level, ref high_exp);
		if (!success_to_get_info)
		{
			return 0f;
		}
		
		// 구간을 가져온다.
		int upper = high_exp - low_exp;
		
		// 현재 경험치
		int lower = current_exp - low_exp;
		
		return ((float)lower / (float)upper);
	}
	
	/// <summary>
	/// The server record stores exp unsigned; with no record this returns 0.
	/// </summary>
	public uint get_avatar_exp()
	{
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if(st_avatar != null)
		{
			return st_avatar._exp;
		}
		else
		{
			return 0u;
		}
	}

	public int get_avatar_enchant_step()
	{
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if(st_avatar != null)
		{
			return (int)st_avatar._enchant_step;
		}
		// No record reads as enchant step 0.
		return 0;
	}

	public bool is_full_enchanted()
	{
		int max_step = this.get_avatar_max_enchant_step();
		int curr_step = this.get_avatar_enchant_step();
		// Uses equality with the storage max step; a step above it does not count.
		return curr_step == max_step;
	}

	/// <summary>
	/// Writes the step to both the server record and storage, then rebuilds buffs so stats include
	/// it. Without a record it logs and changes nothing. Without storage it changes nothing, not
	/// even the record.
	/// </summary>
	public void set_avatar_enchant_step(uint p_enchant_step)
	{
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if (st_avatar == null)
		{
			log_reporter.ReportError("st avatar in user info is null.");
			return;
		}
		storage_char avatar_storage = get_storage_char();
		if (avatar_storage == null)
		{
			return;
		}
		st_avatar._enchant_step = p_enchant_step;
		avatar_storage.set_enchant((int)p_enchant_step);
		this.rebuild_buff();
	}

	public int get_avatar_transcend_step()
	{
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if(st_avatar != null)
		{
			return (int)st_avatar._transcend_step;
		}
		// -1 signals no server record, which get_avatar_max_level_in_current_transcend_step treats
		// like step 0.
		return -1;
	}

	public bool is_full_transcended()
	{
		// True once the current step's cap has reached the absolute cap, so no further step can
		// raise it.
		int max_level_of_current_transcented_step = this.get_avatar_max_level_in_current_transcend_step();
		int max_level_of_absolute_value = this.get_avatar_max_trancend_level();
		return max_level_of_absolute_value <= max_level_of_current_transcented_step;
	}

	public void set_avatar_transcend_step(uint p_transcend_step)
	{
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if (st_avatar != null)
		{
			// Only the record changes; caps computed later read the new step, and no buff rebuild
			// follows here.
			st_avatar._transcend_step = p_transcend_step;
		}
	}

	public void set_avatar_enchant_point(uint p_enchant_point)
	{
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if (st_avatar != null)
		{
			// Only the record's enchant point changes; nothing is rebuilt.
			st_avatar._enchant_point = p_enchant_point;
		}
	}

	public bool has_equiped_enchant_item(int p_index)
	{
		// A socket counts as filled when its cid is nonzero. A missing record, socket block or
		// socket list reads as empty.
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if (st_avatar != null)
		{
			if (st_avatar._st_avatar_sock != null)
			{
				if (st_avatar._st_avatar_sock._list != null)
				{
					uint sock_cid = st_avatar._st_avatar_sock._list[p_index];
					if (0U == sock_cid)
						return false;
					else
						return true;
				}
			}
		}
		return false;
	}

	public info_avatar_enchant_material get_info_avatar_enchant_material()
	{
		// Material row for the next enchant, found by the storage enchant id and the current
		// enchant step.
		int ava_table_cid = this.get_enchant_id();
		int current_enchancment_step = this.get_avatar_enchant_step();
		info_avatar_enchant_material enchancment_material_info 
			= table_avatar.singleton.find_avatar_enchant_material_info(ava_table_cid, current_enchancment_step);
		return enchancment_material_info;
	}

	public bool has_all_enchant_material()
	{
		// Walks the material row's consume ids. A zero id needs nothing in that socket; any other
		// id needs a nonzero socket cid at the same index. Example: ids [5, 0, 7] with sockets [3,
		// 0, 0] fail at index 2. A missing record, socket list or row gives false.
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if (st_avatar != null)
		{
			if (st_avatar._st_avatar_sock != null)
			{
				if (st_avatar._st_avatar_sock._list != null)
				{
					bool return_val = true;
					info_avatar_enchant_material enchancment_material_info = this.get_info_avatar_enchant_material();
					if (enchancment_material_info == null)
					{
						return false;
					}
					for (int equip_index = 0; equip_index < enchancment_material_info.info_consume_item_id.Length; ++equip_index)
					{
						int item_index = enchancment_material_info.info_consume_item_id[equip_index];
						if (item_index == 0)
							continue;

						if (st_avatar._st_avatar_sock._list[equip_index] == 0U)
						{
							return_val = false;
							break;
						}
					}
					return return_val;
				}
			}
		}

		return false;
	}

	// 아이템 정보 읽기
	private FenteRio.st_equips get_st_equips()
	{
		// Logs and returns null when the record is missing. It logs but still returns the null
		// field when the record has no equips, so callers check the result.
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if (st_avatar == null)
		{
			log_reporter.ReportError("st avatar in container is null");
			return null;
		}

		if (st_avatar._st_equips == null)
		{
			log_reporter.ReportError("st equips is null");
		}

		return st_avatar._st_equips;
	}
	// 무기 정보 씨트 읽기
	
	public void get_equip_weapon_and_slot_item(out char_item p_weapon_item, List<char_item> p_slot_item_list)
	{
		// The out value is reset and the list emptied first, so an early return leaves both empty.
		p_weapon_item = null;
		
		p_slot_item_list.Clear();
		
		FenteRio.st_equips st_equips = get_st_equips();
		if (st_equips == null)
		{
			return;
		}
		// Inventory lookups here use the account id from server data, which is empty when no
		// server data is set.
		string p_user_account_id = get_user_account_id();
		if (st_equips._weapon_st_item != null)
		{
			p_weapon_item = mgr_inven.singleton.find_item(p_user_account_id, st_equips._weapon_st_item._id);
		}
	}
	public int get_weapon_table_id()
	{
		// Reads the weapon id from the avatar table, not from the equipped item.
		info_avatar info_char = this.get_info_avatar();
		int info_char_weapon_table_id = info_char.info_weapon;
		return info_char_weapon_table_id;
	}

	public bool has_weapon()
	{
		// Only a real equipped weapon counts; a missing one or a default weapon gives false.
		char_item weapon_item = this.get_equip_weapon();
		if (weapon_item == null)
			return false;

		return !weapon_item.is_default_weapon();
	}
	public char_item get_equip_weapon()
	{
		FenteRio.st_equips st_equips = get_st_equips();
		// This lookup uses the aid, whereas get_equip_weapon_and_slot_item uses the account id.
		string account_id = get_user_aid();
		// get_st_equips can return null, so that is checked first.
		if (st_equips != null && st_equips._weapon_st_item != null)
		{
			return mgr_inven.singleton.find_item(account_id, st_equips._weapon_st_item._id);
		}
		return null;
	}
	// 무기 정보 씨트 읽기 끝
	// 서버 데이터 읽기 끝

	public DateTime get_avatar_acquire_time()
	{
		// DateTime.MinValue stands for a missing record and comes with a logged error.
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if (st_avatar == null)
		{
			log_reporter.ReportError("st avatar in container is null");
			return DateTime.MinValue;
		}
		return st_avatar._insert_date;
	}
	
	public int calc_expected_transmit_exp()
	{
		// Finds the exp row that holds the current exp and adds the avatar's own transmit bonus to
		// its transmit exp. Returns 0 when the exp matches no row.
		int my_current_exp = (int)this.get_avatar_exp();
		info_avatar_exp info_avatar_exp__my_current 
			= table_avatar.singleton.find_avatar_exp__current(my_current_exp);
		if (info_avatar_exp__my_current == null)
		{
			return 0;
		}

		int added_per_item = this.get_info_avatar().info_exp_transmit;
		return info_avatar_exp__my_current.info_transmit_exp + added_per_item;
	}
	
	public bool is_transcend_available(int p_expected_trancend_step_increasement)
	{
		// Each further step adds the common table's level-max weight. Example: cap 60, weight 10
		// and +1 step give 70, which is available only if 70 is below the absolute cap.
		int trancend_level_max_weight = (int)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_TRANSCEND_LEVELMAX_WEIGHT);
		int trancend_level_max
			= this.get_avatar_max_level_in_current_transcend_step()
				+ trancend_level_max_weight * p_expected_trancend_step_increasement;
		int absolute_maximum_transcendable_level = this.get_avatar_max_trancend_level();
		return trancend_level_max < absolute_maximum_transcendable_level;
	}

	public int get_max_expected_level(int p_expected_trancend_step_increasement)
	{
		// Same sum, clamped to the absolute cap. Example: cap 60, weight 10, +3 steps and absolute
		// cap 80 give min(90, 80) = 80.
		int trancend_level_max_weight = (int)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_TRANSCEND_LEVELMAX_WEIGHT);
		int trancend_level_max = this.get_avatar_max_level_in_current_transcend_step() 
			+ trancend_level_max_weight * p_expected_trancend_step_increasement;
		trancend_level_max = Mathf.Min(trancend_level_max, this.get_avatar_max_trancend_level());
		return trancend_level_max;
	}

	public int get_current_soul()
	{
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if (st_avatar == null)
			return 0;

		// Soul is stored unsigned; with no record this returns 0.
		return (int)st_avatar._soul;
	}

	public void set_current_soul(int p_soul)
	{
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if (st_avatar != null)
		{
			// Negative values wrap when cast to uint, so callers pass counts of zero or more.
			st_avatar._soul = (uint)p_soul;
		}
	}

	storage_char get_storage_char()
	{
		// Shared null guard for _char. It logs once, and the getters below return their neutral
		// default instead.
		if (_char == null)
		{
			log_reporter.ReportError("storage char in obj container is null.");
			return null;
		}
		return _char;
	}

	/// <summary>
	/// The getters from here through get_set_id share one shape: read the value from storage, or
	/// return a neutral default (0, an empty string, NONE or ALL) when storage is missing.
	/// </summary>
	public int get_avatar_table_id()
	{
		int table_id = 0;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			table_id = avatar_storage.get_table_id();
		}
		return table_id;
	}

	public int get_enchant_id()
	{
		int enchant_id = 0;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			enchant_id = avatar_storage.get_enchant_id();
		}
		return enchant_id;
	}

	public string get_avatar_name()
	{
		string name = string.Empty;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			name = avatar_storage.get_name();
		}
		return name;
	}

	public string get_avatar_prefix_name()
	{
		string prefix_name = string.Empty;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			prefix_name = avatar_storage.get_prefix_name();
		}
		return prefix_name;
	}

	public string get_avatar_full_name()
	{
		string full_name = string.Empty;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			full_name = avatar_storage.get_full_name();
		}
		return full_name;
	}

	public ZENVOVIA.e_class get_avatar_class()
	{
		ZENVOVIA.e_class character_class = ZENVOVIA.e_class.NONE;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			character_class = avatar_storage.get_class();
		}
		return character_class;
	}

	public int get_avatar_grade()
	{
		int grade = 0;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			grade = avatar_storage.get_grade();
		}
		return grade;
	}

	public bool is_full_grade()
	{
		// Compares with the grade constant by equality.
		return this.get_avatar_grade() == Constant.Logic._max_grade;
	}

	public ZENVOVIA.e_elem get_avatar_element_main()
	{
		ZENVOVIA.e_elem element = ZENVOVIA.e_elem.ALL;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			element = avatar_storage.get_element();
		}
		return element;
	}
	public bool get_avatar_element_sub(out ZENVOVIA.e_elem p_e_element)
	{
		// Reads the first AF_SUB_ELEMENT buff. It counts only when that buff is UNLIMITED and
		// keyed as a sub element, and then its value_a is cast to the element. Any false return
		// leaves p_e_element at ALL.
		p_e_element = ZENVOVIA.e_elem.ALL;
		List<obj_buff> lst_sub_element 
			= this.find_buff_list(ZENVOVIA.e_buff.AF_SUB_ELEMENT);
		if (null == lst_sub_element)
		{
			return false;
		}
		if( 0 >= lst_sub_element.Count)
		{
			return false;
		}
		obj_buff buff_sub_element = lst_sub_element[0];
		info_buff info_buff__sub_element
			= buff_sub_element._info_buff;
		if (	info_buff__sub_element.info_durable_type
			 != ZENVOVIA.e_buff_durable.UNLIMITED)
		{
			log_reporter.ReportError(string.Format("get avatar sub element faild. info durable type is not unlimited. buff id = {0}."
			                                       , info_buff__sub_element.info_id));
			return false;
		}
		if (info_buff__sub_element.info_key != ZENVOVIA.e_buff.AF_SUB_ELEMENT)
		{
			log_reporter.ReportError(string.Format("get avatar sub element faild. info key is not sub element. buff id = {0}."
			                                       , info_buff__sub_element.info_id));
			return false;
		}
		p_e_element 
			= (ZENVOVIA.e_elem)info_buff__sub_element.info_value_a;
		return true;
	}

	public int get_avatar_defensive_power()
	{
		int defensive_power = 0;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			defensive_power = avatar_storage.get_defensive_power();
		}
		return defensive_power;
	}

	public int get_avatar_attack_power()
	{
		int attack_power = 0;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			attack_power = avatar_storage.get_attack_power();
		}
		return attack_power;
	}

	public int get_avatar_hp()
	{
		int attack_power = 0;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			attack_power = avatar_storage.get_hp();
		}
		return attack_power;
	}

	public int get_avatar_initial_max_level()
	{
		int max_level = 0;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			max_level = avatar_storage.get_max_level();
		}
		return max_level;
	}

	public int get_avatar_max_soul()
	{
		int max_soul = 0;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			max_soul = avatar_storage.get_max_soul();
		}
		return max_soul;
	}

	public int get_avatar_max_trancend_level()
	{
		// Absolute level cap: the highest transcend row for the avatar's transcend type, or the
		// table's base max when the type has no rows.
		int result = 0;
		info_avatar info_char_in_table_avatar = get_info_avatar();
		info_avatar_transcend info_avatar_transcend__to_get_trancend_level 
			= table_avatar_transcend.singleton.get_highest_info_avatar_transcend_in_this_trancend_type(info_char_in_table_avatar.info_transcend_type);
		if (info_avatar_transcend__to_get_trancend_level == null)
		{
			result = info_char_in_table_avatar.info_max_level;
		}
		else
		{
			result = info_avatar_transcend__to_get_trancend_level.info_level_max;
		}
		return result;
	}

	public ZENVOVIA.e_figure_view_type get_avatar_figure_view()
	{
		ZENVOVIA.e_figure_view_type figure = ZENVOVIA.e_figure_view_type.NONE;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			figure = avatar_storage.get_figure_view();
		}
		return figure;
	}

	public int get_avatar_figure_mode_scene_id()
	{
		int scene_id = 0;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			scene_id = avatar_storage.get_figure_mode_scene_id();
		}
		return scene_id;
	}

	public int get_exp_type()
	{
		int exp_type = 0;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			exp_type = avatar_storage.get_exp_type();
		}
		return exp_type; 
	}

	public int get_avatar_max_enchant_step()
	{
		int max_enchant_step = 0;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			max_enchant_step = avatar_storage.get_max_enchant_step();
		}
		return max_enchant_step;
	}

	public ZENVOVIA.e_weapon get_weapon_type()
	{
		ZENVOVIA.e_weapon weapon_type = ZENVOVIA.e_weapon.NONE;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			weapon_type = avatar_storage.get_weapon_type();
		}
		return weapon_type;
	}

	public int get_set_id()
	{
		int set_id = 0;
		storage_char avatar_storage = this.get_storage_char();
		if (avatar_storage != null)
		{
			set_id = avatar_storage.get_set_id();
		}
		return set_id;
	}

	public bool is_belong_to_any_team()
	{
		// True when at least one team entry exists.
		return this._team_info.Count == 0 ? false : true;
	}

	public bool is_in_personal_siege_defense_team(int p_except_index)
	{
		// Any team id at or above the siege base counts, except the id passed in p_except_index.
		// Null entries are skipped. Unlike avatar_team_info.is_personal_siege_defense_team, there
		// is no upper bound here.
		for (int index = 0; index < this._team_info.Count; index++)
		{
			avatar_team_info team_info = this._team_info[index];
			if (team_info == null)
				continue;
			if (team_info._team_id == p_except_index)
				continue;
			if (Constant.Logic._team_index__personal_siege_defense_team <= team_info._team_id)
				return true;
		}

		return false;
	}

	public bool can_be_selected_for_material()
	{
		// Refuses delegate avatars, avatars in the guild avatar list (matched by db id), and
		// members of the dungeon, pvp defense, personal siege defense, team pvp defense or
		// crusader teams. An avatar in no team is selectable.
		if (is_delegate_avatar())
		{
			return false;
		}

		if ((FenteRio.web.singleton._user_info._st_guild_avatar_list != null) 
			&& (0 <= FenteRio.web.singleton._user_info._st_guild_avatar_list.Count))
		{
			// List.Find gives null when no guild entry matches this db id; null guild entries are
			// skipped inside the predicate.
			FenteRio.st_guild_avatar return_val = FenteRio.web.singleton._user_info._st_guild_avatar_list.Find(p_obj => 
			{
				if (p_obj == null)
				{
					return false;
				}
				return 0 == String.Compare(p_obj._id, get_avatar_db_id());
			}
			               );

			if (return_val != null)
			{
				return false;
			}
		}
		
		if (_team_info == null || _team_info.Count <= 0)
			return true;

		for (int index = 0; index < this._team_info.Count; index++)
		{
            avatar_team_info team_info = this._team_info[index];
			if (team_info == null)
				continue;
            if (team_info._team_id == Constant.Logic._team_index__normal_dungeon 
                || team_info._team_id == Constant.Logic._team_index__pvp_defense_team)
                return false;
            if (team_info.is_personal_siege_defense_team())
                return false;
            if (team_info.is_team_pvp_defense_team())
                return false;
			if (team_info._team_id == Constant.Logic._team_index__crusader_my_team)
				return false;
		}
		
		return true;
	}

	/// <summary>
	/// 하나라도 속해있는지 검사한다.
	/// </summary>
	/// <returns><c>true</c>, if belong to this team was ised, <c>false</c> otherwise.</returns>
	/// <param name="p_team_index">P team index.</param>
	public bool is_belong_to_this_team(int p_team_index)
	{
		// Membership means some entry carries this team id; the slot is not checked.
		avatar_team_info team_info = find_team_info(p_team_index);
		if (team_info != null)
		{
			return true;
		}
		return false;
	}

	public bool is_belong_to_active_team()
	{
		// Checks membership in whatever team the local player's control has active right now.
		obj_control ctrl_my_actor = mgr_obj.singleton.get_self_control();
		obj_avatar_team current_active_team = ctrl_my_actor.get_active_avatar_team();
		return is_belong_to_this_team(current_active_team.get_team_index());
	}

	public avatar_team_info find_team_info(int p_team_index)
	{
		// First entry with the team id, or null when none match.
		avatar_team_info return_val = _team_info.Find(p_avatar_team_info => 
		{
			return p_avatar_team_info._team_id == p_team_index;
		});
		return return_val;
	}
	
	void add_team_info_in_server_data(int p_team_index, int p_team_slot_index)
	{
		// Single mode keeps no server team data, so only the local list changes.
		if (mgr_network.singleton._b_single)
			return;

		obj_avatar_team obj_avatar_team__to_register 
			= mgr_avatar_team.singleton.get_avatar_team(p_team_index);
		if (obj_avatar_team__to_register == null)
		{
			return;
		}
		
		string account_id = get_avatar_db_id();
		// Server team data is keyed by slot and stores this avatar's db id, so the db id must be
		// known before registering.
		obj_avatar_team__to_register.get_server_data().add_team_data(account_id, p_team_slot_index);
	}

	void delete_team_info_in_server_data(int p_team_index, int p_team_slot_index)
	{
		if (mgr_network.singleton._b_single)
			return;

		obj_avatar_team obj_avatar_team__to_unregister 
			= mgr_avatar_team.singleton.get_avatar_team(p_team_index);
		if (obj_avatar_team__to_unregister == null)
		{
			return;
		}

		// Removal is by slot index alone.
		obj_avatar_team__to_unregister.get_server_data().delete_team_data(p_team_slot_index);
	}
	
	void swap_team_info_in_st_avatar(int p_from_team_index, int p_from_team_slot_index
	                               , int p_to_team_index, int p_to_team_slot_index)
	{
		if (mgr_network.singleton._b_single)
			return;

		obj_avatar_team from = mgr_avatar_team.singleton.get_avatar_team(p_from_team_index);
		obj_avatar_team to = mgr_avatar_team.singleton.get_avatar_team(p_to_team_index);
		if (from == null || to == null)
		{
			return;
		}
		// Swaps the server slot entries between the two team objects, which may be the same team.
		util_server_data_team.swap_team_data(from.get_server_data(), p_from_team_slot_index
		                                     , to.get_server_data(), p_to_team_slot_index);
	}
    /// <summary>
    /// 팀에 등록합니다. 중복을 검사 합니다.
    /// 같은 팀에 다른 container가 같은 슬롯 id를 가졌더라도 덮어 씌우지 않습니다.
    /// </summary>
    ///<example>
    ///    con_hero.add_team_info(Constant.Logic._team_index__normal_dungeon, 0);
    ///</example>
    public void add_team_info(int p_team_index, int p_team_slot_index)
	{
		// A duplicate team id is logged and ignored, keeping the first slot.
		avatar_team_info team_info = find_team_info(p_team_index);
		if (team_info != null)
		{
			log_reporter.ReportLog(
				string.Format(
					"obj_container::add_team_info() - This container has been belong to team already. container = {0}"
					, get_container_info_for_error_report()));
			return;
		}
		
		team_info = new avatar_team_info(p_team_index, p_team_slot_index);

		//  월드 상 고유 순서  //
		_lobby_camera_slot_id = p_team_slot_index;

		// The lobby camera slot starts as the team slot. In scenes with a db_scene it is remapped
		// to that scene's hero position for the slot; the lobby has no db_scene.
		db_scene current_db_scene = mgr_loader.singleton._db_scene;

		if(current_db_scene != null)  // 로비 씬에서는 db_scene 이 null
		{
			_lobby_camera_slot_id = current_db_scene.get_hero_pos_inx(p_team_slot_index);
		}
		else
		{
			_lobby_camera_slot_id = p_team_slot_index;
		}
		
		// The local list is updated first, then the server copy.
		_team_info.Add(team_info);
		add_team_info_in_server_data(p_team_index, p_team_slot_index);
	}

    public void delete_team_info__personal_siege_defense_team()
    {
        // Only the first siege defense entry is handed to mgr_avatar_team for unregistration. This
        // method does not edit _team_info directly.
        for (int index = 0; index < this._team_info.Count; index++)
        {
            avatar_team_info team_info = this._team_info[index];
			if (team_info == null)
				continue;
			
            if (team_info.is_personal_siege_defense_team())
            {
				mgr_avatar_team.singleton.unregister_avater_container_from_team(team_info._team_id, team_info._team_slot_id);
                break;
            }
        }
    }

	/// <summary>
	/// Deletes the team info.
	/// </summary>
	/// <example>
	/// con_hero.delete_team_info(Constant.Logic._team_index__normal_dungeon);
	/// </example>
	/// <param name="p_team_index">P team index.</param>
	public void delete_team_info(int p_team_index)
	{
		// An avatar not in the team is logged as an error. Otherwise the entry is removed locally
		// and its slot is cleared in server data.
		avatar_team_info team_info = find_team_info(p_team_index);
		if (team_info == null)
		{
			log_reporter.ReportError(
				string.Format(
					"obj_container::delete_team_info() - This container has not been belong to team. container = {0}, team index = {1}"
					, get_container_info_for_error_report(), p_team_index));
			return;
		}
		_team_info.Remove(team_info);
		delete_team_info_in_server_data(p_team_index, team_info._team_slot_id);
	}
	
	/// <summary>
	/// Swaps the team info.
	/// </summary>
	/// <param name="p_team_index">P team index.</param>
	/// <param name="p_obj_container_other">P obj_container_other.</param>
	public void swap_team_info__server_data(int p_team_index, obj_container p_obj_container_other)
	{
		// Both containers must already be in the team; if either is missing, the error is logged
		// and neither changes.
		avatar_team_info team_info__this = this.find_team_info(p_team_index);
		if (team_info__this == null)
		{
			log_reporter.ReportError(
				string.Format(
					"obj_container::change_slot_in_same_team() - This container has not been belong to team. container = {0}, team index = {1}"
					, get_container_info_for_error_report(), p_team_index));
			return;
		}
		
		avatar_team_info team_info__other = p_obj_container_other.find_team_info(p_team_index);
		if (team_info__other == null)
		{
			log_reporter.ReportError(
				string.Format(
					"obj_container::change_slot_in_same_team() - This container has not been belong to team. container = {0}, team index = {1}"
					, get_container_info_for_error_report(), p_team_index));
			return;
		}
		
		// Slots and lobby camera slots are exchanged on both sides, then the server data is
		// swapped using the old slot ids. Example: this avatar in slot 0 and the other in slot 2
		// end in slots 2 and 0, and server slots 0 and 2 are swapped.
		int team_slot_id__this = team_info__this._team_slot_id;
		int team_slot_id__other = team_info__other._team_slot_id;

		p_obj_container_other._lobby_camera_slot_id = team_slot_id__this;
		_lobby_camera_slot_id = team_slot_id__other;

		team_info__this._team_slot_id = team_info__other._team_slot_id;
		team_info__other._team_slot_id = team_slot_id__this;	
		
		swap_team_info_in_st_avatar(p_team_index, team_slot_id__this
		                            , p_team_index, team_slot_id__other);
	}

	/// <summary>
	/// Gets the team slot id.
	/// </summary>
	/// <returns>The team slot identifier.</returns>
	/// <param name="p_team_index">P team index.</param>
	public int get_team_slot_id(int p_team_index)
	{
		// Returns -1 and logs an error when the avatar is not in the team; find_team_slot_id
		// returns -1 without logging.
		avatar_team_info team_info = find_team_info(p_team_index);
		if (team_info == null)
		{
			log_reporter.ReportError(
				string.Format(
					"obj_container::delete_team_info() - This container has not been belong to team. container = {0}, team index = {1}"
					, get_container_info_for_error_report(), p_team_index));
			return -1;
		}
		return team_info._team_slot_id;
	}
    
	public int find_team_slot_id(int p_team_index)
	{
		avatar_team_info team_info = find_team_info(p_team_index);
		if (team_info == null)
		{
			return -1;
		}
		return team_info._team_slot_id;
	}

	/// <summary>
	/// Index of the entry get_team_id reads: the first team joined.
	/// </summary>
	const int _z_team_array_index = 0;

	public int get_team_id()
	{
		// The list indexer throws on an empty list, so callers must know the avatar is in a team.
		avatar_team_info team_info = this._team_info[_z_team_array_index];
		if (team_info == null)
		{
			log_reporter.ReportError(
				string.Format(
					"obj_container::delete_team_info() - This container has not been belong to team. container = {0}, _z_team_array_index = {1}"
					, get_container_info_for_error_report(), _z_team_array_index));
			return -1;
		}
		return team_info._team_id;
	}
	#endregion

	#region Logic
	/// <summary>
	/// Equips into socket 0 of the server record, marks the new item equipped and the displaced
	/// item unequipped, swaps the model weapon for weapon items, and rebuilds buffs. Unlike
	/// equip_item, the displaced item stays in the inventory.
	/// </summary>
	public bool equip_weapon__not_remove_prev_weapon(string p_item_to_equip_db_id)
	{
		char_item current_weapon_item = this.get_equip_weapon();
		// Equipping the item already worn returns success without doing anything.
		if (current_weapon_item != null
		    && string.Compare(current_weapon_item.get_db_id(), p_item_to_equip_db_id) == 0)
		{
			return true;
		}
		
		string account_id = get_user_aid();
		char_item item_to_equip = mgr_inven.singleton.find_item(account_id, p_item_to_equip_db_id);
		if (item_to_equip == null)
		{
			log_reporter.ReportError(string.Format("There is no item in inven. db id = {0}, player_id = {1}"
			                                       , p_item_to_equip_db_id, account_id));
			return false;
		}

		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		FenteRio.st_item st_item = item_to_equip.get_st_item();
		uint socket_index = 0;
		// Returns the db id of the item that was displaced, empty when the slot held nothing. A
		// displaced item must exist in the inventory, or this method fails after the new item is
		// already flagged as equipped.
		string prev_item_to_remove_db_id = st_avatar.equip_item(st_item, socket_index);
		
		// The new item is marked equipped before the displaced item is looked up.
		item_to_equip.set_equipped(true);
		
		if (!string.IsNullOrEmpty(prev_item_to_remove_db_id))
		{
			current_weapon_item = mgr_inven.singleton.find_item(account_id, prev_item_to_remove_db_id);
			if (current_weapon_item == null)
			{
				log_reporter.ReportError(string.Format("There is no item in inven. db id = {0}", prev_item_to_remove_db_id));
				return false;
			}
			current_weapon_item.set_equipped(false);
		}
		
		// Only weapon items change the model; socket items affect buffs alone.
		if (item_to_equip.get_equip_type() == ZENVOVIA.e_item_equip.WEAPON)
		{
			this.change_weapon(item_to_equip);
		}

		this.rebuild_buff();

		return true;
	}

	public bool equip_item(string p_item_to_equip_db_id, uint p_socket_index)
	{
		// Same flow as equip_weapon__not_remove_prev_weapon with a chosen socket. The difference
		// is that the displaced item is also removed from the inventory at the end.
		char_item current_weapon_item = this.get_equip_weapon();
		if (current_weapon_item != null
		    && string.Compare(current_weapon_item.get_db_id(), p_item_to_equip_db_id) == 0)
		{
			return true;
		}
		
		string account_id = get_user_aid();
		char_item item_to_equip = mgr_inven.singleton.find_item(account_id, p_item_to_equip_db_id);
		if (item_to_equip == null)
		{
			log_reporter.ReportError(string.Format("There is no item in inven. db id = {0}, player_id = {1}"
			                                       , p_item_to_equip_db_id, account_id));
			return false;
		}

		// The server record decides which db id, if any, was displaced from the socket.
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		FenteRio.st_item st_item = item_to_equip.get_st_item();
		string prev_item_to_remove_db_id = st_avatar.equip_item(st_item, p_socket_index);

		item_to_equip.set_equipped(true);

		// An empty socket has no previous item ("") to unequip.
		if (!string.IsNullOrEmpty(prev_item_to_remove_db_id))
		{
			current_weapon_item = mgr_inven.singleton.find_item(account_id, prev_item_to_remove_db_id);
			if (current_weapon_item == null)
			{
				log_reporter.ReportError(string.Format("There is no item in inven. db id = {0}", prev_item_to_remove_db_id));
				return false;
			}
			current_weapon_item.set_equipped(false);
		}

		if (item_to_equip.get_equip_type() == ZENVOVIA.e_item_equip.WEAPON)
		{
			this.change_weapon(item_to_equip);
		}

		this.rebuild_buff();

		// The displaced item leaves the inventory only after buffs are rebuilt from the new
		// equipment.
		if (!string.IsNullOrEmpty(prev_item_to_remove_db_id))
		{
			mgr_inven.singleton.remove_item(account_id, prev_item_to_remove_db_id);
		}

		return true;
	}

	public bool is_wearable_slot(char_item p_char_item_to_equip)
	{
		// An item is wearable only if its grade does not exceed the avatar's, it is a weapon or
		// socket item, a weapon matches the avatar's weapon type, and its wearable class equals
		// the avatar's class.
		if (this.get_avatar_grade() < p_char_item_to_equip.get_grade())
			return false;

		if (p_char_item_to_equip.get_equip_type() != ZENVOVIA.e_item_equip.WEAPON
			&& p_char_item_to_equip.get_equip_type() != ZENVOVIA.e_item_equip.SOCKET)
			return false;

        if (p_char_item_to_equip.get_equip_type() == ZENVOVIA.e_item_equip.WEAPON)
        {
            info_item info_item__weapon_to_equip = p_char_item_to_equip.get_item();
            if (info_item__weapon_to_equip.info_type != get_weapon_type())
            {
                return false;
            }
        }

		if (false == this.is_match_wearble_class(p_char_item_to_equip))
		{
			return false;
		}

		return true;
	}

	public bool is_match_wearble_class(char_item p_char_item_to_equip)
	{
		// Needs an exact class match; no class counts as wildcard here.
		if (this.get_avatar_class() != p_char_item_to_equip.get_wearable_class())
		{
			return false;
		}
		return true;
	}
	#endregion

	#region Helper - Avatar
	public List<SkinnedMeshRenderer> get_active_skinned_mesh_renderer()
	{
		// Checks only direct children of the skin that are active in the hierarchy, and only each
		// child's own SkinnedMeshRenderer, not those of deeper descendants.
		List<SkinnedMeshRenderer> skinned_mesh_renderer_list = new List<SkinnedMeshRenderer>();
		
		GameObject skin_object = this._avatar.get_skin();
		if (null == skin_object)
		{
			log_reporter.ReportError("avatar skin is null.");
			return null;
		}
		
		SkinnedMeshRenderer skinned_mesh_renderer = null;
		int children_count = skin_object.transform.childCount;
		for (int i = 0; i < children_count; ++i)
		{
			Transform child = skin_object.transform.GetChild(i);
			if (false == child.gameObject.activeInHierarchy)
				continue;
			
			skinned_mesh_renderer = 
				(SkinnedMeshRenderer)child.gameObject.GetComponent(typeof(SkinnedMeshRenderer));
			if (null != skinned_mesh_renderer)
			{
				skinned_mesh_renderer_list.Add(skinned_mesh_renderer);
			}
		}
		
		if (null == skinned_mesh_renderer_list)
		{
			log_reporter.ReportError("There is no SkinnedMeshRenderer in avatar skin children.");
			return null;
		}
		
		return skinned_mesh_renderer_list;
	}
	#endregion
	#region Helper - Material Rollback Like A Billy Joel

	/// <summary>
	/// Material holders under the beaten object. They are gathered on first temp-material use and
	/// cleared on rollback, so the next use scans again.
	/// </summary>
	List<HasMaterialObj> _has_material_obj__list = new List<HasMaterialObj>();
	private List< Material > _orig_dummy_item_material_list = new List< Material >();
	private List< Material > _material_list_for_dummy_item = new List< Material >();
	void get_has_material_objects_and_dummy_item_material()
	{
		// Gathers holders from the avatar's obj_beaten object, filling the list only when it is
		// empty so repeated calls add no duplicates.
		obj_beaten obj_beaten__from_con = this._avatar.get_obj_beaten();
		if (null == obj_beaten__from_con)
		{
			log_reporter.ReportError("obj beaten is null.");
			return;
		}
		
		GameObject gobj_char = obj_beaten__from_con.gameObject;
		
        if (_has_material_obj__list.Count <= 0)
        {
			HasMaterialObj.get_has_material_obj_list_by_gameobject(gobj_char, ref _has_material_obj__list);
        }
	}
	#endregion
	#region Material Rollback Helper
	public void set_temp_material(Material p_default_material, Material p_temp_material)
	{
		// A second call while the swap is active returns early, so the holders are not swapped
		// twice.
		if (this.is_using_temp_material())
		{
			return;
		}
		
		if(null != _avatar)
		{
			// The avatar's damage add colour is restored before the swap.
			_avatar.return_orig_add_color_dm();
		}

		if (_has_material_obj__list.Count <= 0)
		{
			get_has_material_objects_and_dummy_item_material();
		}
		
		// If no holders were found, nothing is swapped and the temp flag stays false.
		if (_has_material_obj__list.Count <= 0)
		{
			return;
		}
		
		foreach (HasMaterialObj cur_has_material in _has_material_obj__list) 
		{
			cur_has_material.set_temp_material__char(p_default_material, p_temp_material);	
		}
		
		_is_using_temp_material = true;
	}
	
	public void set_temp_material_blending_value(float p_blending_value)
	{
		// Logs a warning and does nothing when no holders are listed.
		if (_has_material_obj__list.Count <= 0)
		{
			log_reporter.ReportWarning("_has_material_obj__list.Count <= 0.");
			return;
		}
		
		foreach (HasMaterialObj cur_has_material in _has_material_obj__list) 
		{
			cur_has_material.set_temp_material_blending_value(p_blending_value);	
		}
	}
	
	public void rollback_material_to_orig()
	{
		// Restores every holder and empties the list. The flag is cleared even when the list was
		// already empty.
		if (!this.is_using_temp_material()) 
		{
			return;
		}

		bool is_got_orig_material_from_hashtable = true;
		if (_has_material_obj__list.Count <= 0)
		{
			is_got_orig_material_from_hashtable = false;
		}
		
		
		if (is_got_orig_material_from_hashtable)
		{		
			foreach (HasMaterialObj cur_has_material_obj in _has_material_obj__list) 
			{
				cur_has_material_obj.roll_back_to_orig_material();		
			}

			_has_material_obj__list.Clear();
		}
		
		
		_is_using_temp_material = false;
	}
	
	bool _is_using_temp_material = false;
	
	public bool is_using_temp_material()
	{
		return _is_using_temp_material;
	}
	#endregion

	#region Animation
	/// <summary>
	/// Last animation asked for through the first play_ani overload or play_ani_rand;
	/// is_playing_ani compares with this. The blended play_ani overload and play_ani_imm leave it
	/// unchanged.
	/// </summary>
	private e_anim _cur_anim;
	public int _loop_anicount = 0;
	public bool play_ani(e_anim p_anim, int p_idx, WrapMode p_mode, float p_speed = 1.0f)
	{
		if(null == _avatar)
			return false;

		_cur_anim = p_anim;		
		return _avatar.play_ani(p_anim, p_idx, p_mode, p_speed);
	}

	/// <summary>
	/// Async load request kept across the yields of load_avatar.
	/// </summary>
	private load_async_info _async_info = null;
	/// <summary>
	/// Source of account ids, skill levels and delegate state. When it is null these give empty
	/// ids, level 1 and not a delegate.
	/// </summary>
	private util_server_data_avatar _avatar_server_data = null;
	public bool play_ani(e_anim p_anim, int p_idx, WrapMode p_mode, float p_speed, float p_blend)
	{
		if(null == _avatar)
			return false;

		return _avatar.play_ani(p_anim, p_idx, p_mode, p_speed, p_blend);
	}

	public void play_ani_rand(e_anim p_anim, WrapMode p_mode, float p_speed, float p_blend)
	{
		if(null == _avatar)
			return;
		
		_cur_anim = p_anim;		

		_avatar.play_ani_rand(p_anim, p_mode, p_speed, p_blend);
	}
	
	
	public bool play_ani_imm(e_anim p_anim, int p_idx, WrapMode p_mode, float p_speed, float p_blend = 0.0f)
	{
		if(null == _avatar)
			return false;
		
		
		return _avatar.play_ani_imm(p_anim, p_idx, p_mode, p_speed, p_blend);
	}
	public bool is_finish()
	{
		// With no model this reports finished, so callers waiting on an animation move on.
		if(null == _avatar)
			return true;
		
		return _avatar.is_finish();
	}

	public bool is_playing_ani(e_anim p_anim)
	{
		// Compares with the recorded request, not with what the model is playing now.
		if(_cur_anim == p_anim)
			return true;

		return false;
	}

	public void change_anim(int p_index)
	{
		if(null == _avatar)
			return;

		_avatar.change_anim(p_index);
	}
	#endregion

 	#region Location - Pos
	
	// 캐릭터 컨드롤러 , 캐릭터 컨트롤러에서 담당하는 객체이므로 가져다 쓰도록 한다.
	public CharacterController get_char_ctrl()
	{
		return _controller;
	}

	public void set_tf(Transform p_tf)
	{
		if(null == p_tf)
            return;
        		
		// Copies world position and rotation only; scale is left alone.
		_tf_obj.position = p_tf.position;
		_tf_obj.rotation = p_tf.rotation;
	}

	public float get_radius()
	{
		if(null != _controller)
		{
			return (_controller.radius);
		}

		return 0f;
	}

	public Vector3 get_pos()
	{
		// Falls back to the container's own transform when no object transform was set.
		if(_tf_obj != null)
		{
			return _tf_obj.position;
		}
		else
		{
			return gameObject.transform.position;
		}
	}
	
	public Transform get_tf()
	{
		if(_tf_obj != null)
		{
			return _tf_obj;
		}
		else
		{
			return gameObject.transform;
		}
	}

	public Vector3 get_pos_beaten()
	{
		// Without a beaten transform, the point is the body position lifted by the controller
		// radius. Example: y 0 with radius 0.5 gives y 0.5.
		if(null != _avatar && null != _avatar._tf_beaten)
		{
			return _avatar.get_pos_beaten();
		}
		else
		{
			Vector3 v = _tf_obj.position;
			v.y += get_radius();
			return v;
		}
	}

	public Transform get_beaten()
	{
		if(null != _avatar && null != _avatar._tf_beaten)
		{
			return _avatar.get_beaten();
		}
		else
		{
			return _tf_obj;
		}
	}

	public Transform get_beaten_start()
	{
		if(null == _avatar)
			return null;

		return _avatar._tf_beaten_s;
	}

	public Transform get_tf_ava_top()
	{
		if(null == _avatar)
			return null;

		// A model without a top marker uses the beaten start transform.
		if(null == _avatar._tf_ava_top)
		{
			return _avatar._tf_beaten_s;
		}

		return _avatar._tf_ava_top;
	}

	public Transform get_beaten_end()
	{
		if(null == _avatar)
			return null;
		
		return _avatar._tf_beaten_e;
	}
	#endregion

	#region move
	public void stop_move()
	{
		if(null == _move)
			return;

		_move.stop_move();
	}

	public bool is_moving()
	{
		if(null == _move)
			return false;

		return _move.is_moving();
	}

	public void reset_move()
	{
		if (null == _move)
			return ;

		_move.reset();
	}

	public void reset_move_query()
	{
		if (null == _move)
			return ;

		_move.reset_query();
	}

	public bool dont_move()
	{
		// Without a sensor the avatar counts as free to move.
		if(null == _sensor)
			return false;

		return _sensor._b_dont_move;
	}

	public void request_rotate(Vector3 p_next_dir)
	{
		if(null == _move)
			return;
		
		_move.request_rotate(p_next_dir);
	}

	public void request_rotate(Vector3 p_next_dir, query_empty p_cb)
	{
		if(null == _move)
			return;
		
		_move.request_rotate(p_next_dir, p_cb);
	}

	public void request_move_dt(Vector3 p_target, float p_time, 
	                            query_empty p_query_start, query_skill p_query_skill)
	{
		// Callbacks are saved before the _move check. With bUseMove false, the call goes to
		// query_move_skill, which puts the avatar in stand and fires p_query_skill with
		// _sel_skill_idx.
		_query_skill = p_query_skill;
		_query_start = p_query_start;
		if(null == _move)
			return;

		// 이동 중에 사용할 수 있는지 체크한다.
		bool bUseMove = false;

		if(!bUseMove)
		{
			query_move_skill();
			return;
		}
		
        // 중간에 중지될 것이므로 System.Object 에 의한 stop 이 필요하지 않다.
		_move._query_start = new query_empty(query_move_start);
        _move._query_skill = new query_empty(query_move_skill);
		_move.request_move_dt(p_target, p_time);
	}

    // 벡터를 직접 넣어 주어야 한다.
	public void request_move_dt_by_path( query_empty p_query_start, query_arrive p_query_stop, Vector3 p_v_target)
	{
		// The container's own handlers go on _move, so the state switches to run and stand and
		// then forwards to the caller callbacks saved here.
		_query_stop = p_query_stop;
		_query_start = p_query_start;
		if(null == _move)
			return;
		
		_move._query_start = new query_empty(query_move_start);
		_move._query_stop = new query_arrive(query_move_stop);
		_move.request_move_dt_by_path(p_v_target);
	}

    // transform 에서 direction 정보를 계산해 준다.
	public void request_move_dt_by_path( query_empty p_query_start, query_arrive_with_con p_query_stop, Transform p_tf_target)
	{
		// A null transform returns before anything is saved. The stop callback used here also
		// receives this container.
		if(null == p_tf_target)
			return;
		
		_query_stop_con = p_query_stop;
		_query_start = p_query_start;
		if(null == _move)
			return;
		
		_move._query_start = new query_empty(query_move_start);
		_move._query_stop = new query_arrive(query_move_stop);

        _tf_target = p_tf_target;

		_move.request_move_dt_by_path(p_tf_target.position);
	}

	public Vector3 get_target_pos()
	{
		// Without a mover, the current position stands in for the target.
		if(null == _move)
			return _tf_obj.position;
		
		return _move._v_target;
	}
	

	void query_move_start()
	{
		// Enters run and fires the caller's start callback once, then clears it so a later move
		// starts clean.
		if(null != _avatar)
		{
			_avatar.change_state(StateID.run);
		}

		if(null != _query_start)
		{
			_query_start();
			_query_start = null;
		}
	}

    // 이동이 끝났음을 알린다.
	void query_move_stop ( e_event_move p_evt, Vector3 p_v_target)
	{
		// Returns the avatar to stand, then fires whichever stop callbacks are set, each once.
		if(null != _avatar)
		{
			_avatar.change_state(StateID.stand);
		}

		if(null != _query_stop)        // 애니메이터도 제어함
		{
			_query_stop(p_evt, p_v_target);
			_query_stop = null;	
		}

		if(null != _query_stop_con)     // 애니메이터는 제어 안함
		{
			_query_stop_con(this, p_evt, p_v_target);
			_query_stop_con = null;	
		}
	}

    // 스킬을 사용함
	void query_move_skill ()
	{
		// Returns the avatar to stand and fires the skill callback once with this container and
		// the selected index.
		if(null != _avatar)
		{
			_avatar.change_state(StateID.stand);
		}
		
		if(null != _query_skill)
		{
			_query_skill(this, _sel_skill_idx);
			_query_skill = null;	
		}
	}
	

	public void set_transform(Transform p_tf)
	{
		if(null == p_tf)
            return;
		
		_tf_obj.position = p_tf.position;
		_tf_obj.rotation = p_tf.rotation;
	}

	public void set_position(Vector3 p_pos)
	{
		// Moves only the object transform, not the rotation.
		_tf_obj.position = p_pos;
	}


	void set_beat_skin_localrotation(Quaternion p_rot)
	{
		if (null == _avatar)
		{
			log_reporter.ReportError("_avatar is null");
		}
		_avatar.set_beaten_skin_localrotation(p_rot);
	}

	Quaternion get_beat_skin_localrotation()
	{
		return _avatar.get_beaten_skin_localrotation();
	}

	public void rotate_portrait(float p_degree)
	{
		// Yaw is applied in local space after the current rotation, so two turns of 30 give 60
		// about Y.
		Quaternion rot_val = Quaternion.Euler(0f, p_degree, 0f);
		Quaternion next_rot = get_beat_skin_localrotation() * rot_val;
		set_beat_skin_localrotation(next_rot);
	}

	public Quaternion get_rotation()
	{
		return _tf_obj.rotation;
	}

	public void set_rotation(Quaternion p_rotation)
	{
		_tf_obj.rotation = p_rotation;
	}

	public void set_portrait_initail_rotate()
	{
		// Resets the beaten skin's local rotation to identity.
		set_beat_skin_localrotation(Quaternion.identity);
	}
	#endregion

	#region knock
	public void request_knockback(Vector3 p_target, float p_time, query_empty p_query_knockback)
	{
		// The knockback callback is stored on _move before the request, so it is in place when the
		// knockback reports back.
		if(null == _move)
			return;
		
		
		_move._query_knockback = p_query_knockback;
		_move.request_knockback(p_target, p_time);
	}
	#endregion
	#region mover
	public void set_dir_next(Vector3 p_v_dir)
	{
		if(null == _move)
			return;
		
		_move._dir_next = p_v_dir;
	}

	public void force_lookat(Vector3 p_v_dir)
	{
		if(null == _move)
			return;
		
		_move.force_lookat(p_v_dir);
	}


	public void set_move_speed(float p_val)
	{
		if(null == _move)
			return;
		
		// Sets the base run speed; the rate below is a separate multiplier.
		_move._run_speed = p_val;
	}

	public void set_move_speed_rate(float p_val)
	{
		if(null == _move)
			return;
		
		_move._run_speed_rate = p_val;
	}

	public float get_move_speed_rate()
	{
		// Without a mover the rate reads as 1.0, normal speed.
		if(null == _move)
			return 1.0f;
		
		return _move._run_speed_rate;
	}

	public void set_move(bool p_b_val)
	{
		if(null == _move)
			return;
		
		_move._b_moving = p_b_val;
	}

	public void set_move_active(bool p_b_val)
	{
		if(null == _move)
			return;
		
		_move.set_active(p_b_val);
	}

	public void process_next_path()
	{
		if(null == _move)
			return;
		
		_move.process_next_path();
	}

	public Vector3 get_dir()
	{
		// Without a mover, the object's forward vector stands in for the next direction.
		if(null == _move)
			return gameObject.transform.forward;
		
		return _move._dir_next;
	}

	public bool is_rotate()
	{
		if(null == _move)
			return false;
		
		return _move.m_b_rotate;
	}

	#endregion
	
	#region Beaten
	public void request_beaten(Vector3 p_v_amount, float p_time)
	{
		if(null == _avatar)
			return;
		
		_avatar.request_beaten(p_v_amount, p_time);
	}
	#endregion
	
	#region FSM
	public void change_state(StateID p_id)
	{
		if(null == _avatar)
			return;
		
		_avatar.change_state(p_id);
	}
	
	public StateID get_cur_state_id()
	{
		if(null == _avatar)
			return StateID.NullStateID;

		return _avatar.get_cur_state_id();
	}

	public StateID get_cur_ai_state_id()
	{
		if(null == _avatar)
			return StateID.NullStateID;
		
		return _avatar.get_cur_ai_state_id();
	}

	public StateID get_prev_ai_state_id()
	{
		if(null == _avatar)
			return StateID.NullStateID;
		
		return _avatar.get_prev_ai_state_id();
	}

	public void set_load_next_ai_state(StateID p_id)
	{
		// Read only by the first Update after a load.
		_load_next_ai_state = p_id;
	}

	public void change_state_ai(StateID p_id)
	{
		if(null == _avatar)
			return;
		
		_avatar.change_state_ai(p_id);
	}

	// OBJ_STATE read from the current AI state: fighting, tracing a target, waiting, moving on command.
	public bool is_object_state(OBJ_STATE p_state)
	{
		// AI states not listed match no OBJ_STATE. Example: ai_keep_dist asked about BATTLE gives
		// true, and ai_dead gives false for every state.
		switch(get_cur_ai_state_id())
		{
		case StateID.ai_targeting:
		case StateID.ai_keep_dist:
		case StateID.ai_lock_target:
		case StateID.ai_use_skill:		return OBJ_STATE.BATTLE == p_state;
		case StateID.ai_tracking:		return OBJ_STATE.TRACE == p_state;
		case StateID.ai_waiting:		return OBJ_STATE.STAND_BY == p_state;
		case StateID.ai_control_moving:	return OBJ_STATE.MOVE == p_state;
		}
		return false;
	}
	#endregion
	
	#region skill
	public void add_all_base_skill()
	{
		if(null == _skill)
			return;

		_skill.add_all_base_skill();
	}

	public void add_all_base_skill_by_storage()
	{
		if(null == _skill)
			return;
		
		_skill.add_all_base_skill_by_storage();
	}
	public void add_base_skill()
	{
		if(null == _skill)
			return;

		_skill.add_base_skill();
	}

	//currupt skill called when used
	public void apply_skill(char_skill p_skill)
	{
		if(null == _skill)
			return;
		
		_skill._apply_skill = p_skill;
	}

    // fixed skill called when selected by auto
	public void apply_sel_skill()
	{
		if(null == _skill)
			return;
		
		// Uses the skill chosen by automatic selection as the skill to apply.
		_skill._apply_skill = _skill._select_skill;
	}


	public storage_skill get_apply_skill_info()
	{
		// Null when there is no skill component or no skill chosen to apply.
		if(null == _skill       
		   || _skill._apply_skill == null)
			return null;
		
		return _skill._apply_skill._info;
	}

	public char_skill get_apply_skill()
	{
		if(null == _skill)
			return null;
		
		return _skill._apply_skill;
	}

	
	public int get_ani_apply_skill(e_skill_ani p_ain)
	{
		if(null == _skill)
			return -1;

		return _skill.get_ani_apply_skill(p_ain);
	}

    /// <summary>
    /// Pairs a team id with a slot inside that team. swap_team_info__server_data edits
    /// _team_slot_id in place.
    /// </summary>
    public class avatar_team_info
    {
		public int _team_id;
		public int _team_slot_id;
        public avatar_team_info(int p_team_id, int p_team_slod_id)
        {
            _team_id = p_team_id;
            _team_slot_id = p_team_slod_id;
        }

		/// <summary>
		/// Team pvp defense teams take consecutive ids from the base, one per allowed defense team.
		/// Example: base B with a maximum of 3 matches B, B+1 and B+2.
		/// </summary>
		public bool is_team_pvp_defense_team()
		{
			for (int number_of_team_count = 0; number_of_team_count < 
				Constant.Logic._team_pvp__max_number_of_defense_team; number_of_team_count++)
			{
				if (_team_id == Constant.Logic._team_index__team_pvp_defense_team +
				    number_of_team_count)
				{
					return true;
				}
			}
			return false;			
		}

        public bool is_personal_siege_defense_team()
        {
            // Personal siege defense ids run from the base through the 99 ids after it.
            if (Constant.Logic._team_index__personal_siege_defense_team <= _team_id
                && _team_id < Constant.Logic._team_index__personal_siege_defense_team + 100)
            {
                return true;
            }
            return false;
        }
    }

	// active skill
	public int get_ani_active_skill(e_skill_ani p_ain)
	{
		if(null == _skill)
			return -1;
		
		return _skill.get_ani_active_skill(p_ain);
	}
	
	/// <summary>
	/// Triggers are tracked for pausing only while the scene skill effect switch is on.
	/// remove_trigger_skill checks the same switch, so adding and removing stay paired.
	/// </summary>
	public trigger_skill create_trigger_skill(int p_idx)
	{
		if(null == _skill)
			return null;
		
		
		trigger_skill next_trigger_skill = _skill.create_trigger_skill(this, p_idx);

		if(Constant.OnWorking._scene_skill_effect)
		_trigger_skill_list.Add(next_trigger_skill);
		return next_trigger_skill;
		
	}

	public trigger_skill create_trigger_by_apply_skill()
	{
		if(null == _skill)
			return null;
		
		// The trigger is built for the current condition target.
		trigger_skill next_trigger_skill = _skill.create_trigger_by_apply_skill(this, get_target());
		if(Constant.OnWorking._scene_skill_effect)
		_trigger_skill_list.Add(next_trigger_skill);
		
		return next_trigger_skill;
	}
	
	
	public bool select_skill(obj_container p_target)
	{		
		if(null == _skill)
			return false;
		
		return _skill.select_skill(p_target);
	}

	public char_skill get_select_skill()
	{
		if(null == _skill)
			return null;
		
		return _skill._select_skill;
	}
	
	public bool check_skill_target()
	{
		if(null == _skill)
			return false;
		
		return _skill.check_skill_target();
	}
	
	public bool check_skill_ai()
	{
		if(null == _skill)
			return false;

		return _skill.check_skill_ai();
	}

	public void apply_skill_ai(bool p_select)
	{
		if(null == _skill)
			return;
		
		_skill.apply_skill_ai(p_select);
	}

	public bool check_select_skill()
	{
		if(null == _skill)
			return false;

		return _skill.check_select_skill();
	}

	public void set_select_skill(char_skill p_skill)
	{
		if(null == _skill)
			return;
		_skill.set_select_skill(p_skill);
	}
	
	public bool tracking_selected_skill(obj_container p_target)
	{
		if(null == _skill)
			return false;

		return _skill.tracking_selected_skill(p_target);
	}
	public void apply_skill()
	{
		if(null == _skill)
			return;

		_skill.apply_skill();
	}
	public void apply_after_check_skill()
	{

	}
	
	public void apply_skill(int p_id, obj_container p_target, StateID p_nex_state)
	{
		// Forces the target without asking for an attack lock, selects and applies the skill,
		// stops movement and enters the use-skill AI state. An unknown skill id logs the start
		// line and returns.
		if(null == _skill)
			return;

		UnityEngine.Debug.Log(string.Format("start #################### apply_skill {0}, {1}", p_id, p_nex_state));
		char_skill skill_ = _skill.get_skill(p_id);
		if(skill_ == null)
			return;

		UnityEngine.Debug.Log(string.Format("end #################### apply_skill {0}, {1}", p_id, p_nex_state));
		set_force_target(p_target);

		set_select_skill(skill_);
		apply_sel_skill();
		stop_move();
		change_state_ai(StateID.ai_use_skill);
	}

	public void set_manual_skill(char_skill p_skill)
	{
		if(null == _skill)
			return;

		_skill.set_manual_skill(p_skill);
	}

	public char_skill get_manual_skill()
	{
		if(null == _skill)
			return null;
		
		return _skill.get_manual_skill();
	}

	public void set_auto_skill(bool p_val)
	{
		if(null == _skill)
			return;
		
		_skill.set_auto_skill(p_val);
	}

	public bool is_auto_skill()
	{
		if(null == _skill)
			return false;
		
		return _skill._b_auto_skill;
	}

	public void set_owner_structure(obj_control p_owner)
	{
		
	}

	public bool is_self()
	{
		return _b_self;
	}

	public void set_self(bool p_val)
	{
		// Before loading writes the local field; after loading writes the condition.
		if(null == _condition)
		{
			_b_self = p_val;
			return;
		}

		_condition._b_self = p_val;
	}

	public void set_owner(obj_control p_owner)
	{
		_ctl_owner = p_owner;
	}

	public bool is_party_leader()
	{
		return _b_leader;
	}

	public bool is_delegate_avatar()
	{
		// No server data means not a delegate.
		if (_avatar_server_data == null)
		{
			return false;
		}
		return _avatar_server_data.is_delegate_avatar(get_avatar_db_id());
	}

	public void set_leader(bool p_val)
	{
		// The local field is always written; the condition gets it too when one exists.
		_b_leader = p_val;
		if(null == _condition)
		{
			return;
		}

		_condition._b_leader = p_val;
	}
	#endregion
	#region Condition
	
	public obj_container get_target()
	{
		// Null before a model is loaded.
		if(null == _condition)
			return null;
			
		return _condition._con_target;
	}

	public void set_target(obj_container p_val)
	{
		// A non-null target must first win an attack lock from mgr_blackboard; a refused lock is
		// logged and leaves the target unchanged. Clearing releases this container's lock. The
		// previous target is kept for return_pre_target.
		if (p_val != null)
		{
			atk_lock atk_lock__requested = mgr_blackboard.singleton.request_atk_lock(this, p_val);
			if (atk_lock__requested == null)
			{
				UnityEngine.Debug.Log(string.Format("############### set_target {0}, lock false {1}", get_cid(), p_val.get_cid()));
				return;
			}
		}
		else
		{
			mgr_blackboard.singleton.release_atk_lock(this);
		}
		
		if(null == _condition)
			return;

		_pre_target = _condition._con_target;

		_condition._con_target = p_val;
	}

	public void set_force_target(obj_container p_val)
	{
		// Sets the target without the lock request that set_target makes.
		if(null == _condition)
			return;
		
		_pre_target = _condition._con_target;
		
		_condition._con_target = p_val;
	}
	
	public void return_pre_target()
	{
		// A dead previous target clears the target instead; with no previous target nothing
		// changes.
		if(null == _condition)
			return;
		
		if(_pre_target != null)
		{
			if(_pre_target.is_dead())
			{
				_condition._con_target = null;
			}
			else
			{
				_condition._con_target = _pre_target;
			}
		}
	}
	
	public obj_container get_caster()
	{
		if(null == _condition)
			return null;

		return _condition._con_caster;
	}
	
	public void set_caster(obj_container p_val)
	{
		if(null == _condition)
			return;

		_condition._con_caster = p_val;
	}

	public bool is_enemy(obj_container p_con_oth)
	{
		// Any difference in friendship counts as enemy, not only friend against enemy.
		if(_e_frinedship != p_con_oth.get_friend_ship())
			return true;
		return false;
	}
	
	// life
	
	public e_friendship get_friend_ship()
	{
		return _e_frinedship;
	}
	public bool is_dead()
	{
		return _b_dead;
	}
	
	public float get_keep_dist()
	{		
		if(null == _condition)
			return 0.0f;
		
		return _condition._keep_dist;
	}

	public float get_time_keep_dist()
	{
		if(null == _condition)
			return 0.0f;

		return _condition._t_keep_dist;
	}

	public float get_time_expire_keep_dist()
	{
		if(null == _condition)
			return 0.0f;
		
		return _condition._t_expire_keep_dist;
	}

	public float get_time_expire_rot_skill()
	{
		if(null == _condition)
			return 0.0f;
		
		return _condition._t_rot_skill;
	}



	public float get_limit_battle_area()
	{
		// Defaults without a condition: battle area 5, move and keep-distance tolerances 1.
		if(null == _condition)
			return 5.0f;

		return _condition._limit_battle_area;

	}

	public float get_esp_move()
	{
		if(null == _condition)
			return 1.0f;

		return _condition._eps_move;
	}

	public float get_esp_keep_dist()
	{
		if(null == _condition)
			return 1.0f;
		
		return _condition._eps_keep_dist;
	}
	public bool is_use_skill()
	{
		if(null == _condition)
			return false;

		return _condition._b_use_skill;
	}

	public bool is_control_by_user()
	{
		if(null == _condition)
		{
			return false;
		}
		return _condition.is_control_by_user();
	}
	public void set_use_skill(bool p_val)
	{
		if(null == _condition)
			return;

		_condition._b_use_skill = p_val;
	}

	public void set_friend(e_friendship p_val)
	{
		// Only becoming an enemy changes the layer. Turning back into a friend keeps the enemy
		// layer until return_layer runs.
		if(p_val == e_friendship._e_enemy)
		{
			gameObject.layer = LayerMask.NameToLayer("layer_enemy");
		}

		_e_frinedship = p_val;
		if(null == _condition)
			return;
		
		_condition._e_frinedship = p_val;
	}
	
	#endregion
	#region Target
    // 타겟이 이미지를 제어함
	public Transform get_target_camera()
	{
		// Without a model the object transform stands in for the camera target.
		if(null == _avatar)
			return _tf_obj;

		return _avatar._target_cam;
	}
	#endregion

	#region Agro
	public void calc_agro_info(int p_cid, float p_val)
	{
		if(null == _agro)
			return;
		
		_agro.calc_agro_info(p_cid, p_val);
	}

	public void calc_agro_info(int p_cid, float p_val, bool p_full)
	{
		if(null == _agro)
			return;
		
		_agro.calc_agro_info(p_cid, p_val, p_full);
	}

	public void reset_agro_info()
	{
		if(null == _agro)
			return;
		
		_agro.reset_agro_info();
	}

	
	public int get_agro_target()
	{
		// Sorts the agro entries, then returns the cid of the top one; -1 without an agro
		// component.
		if(null == _agro)
			return -1;
		
		_agro.sort_agro_info();		
		agro_info info_agro = _agro.get_top_agro_info();
		
		return info_agro._cid;
	}

	public agro_info get_top_agro_info()
	{
        if (null == _agro)
            return null;

		_agro.sort_agro_info();		
		
		return _agro.get_top_agro_info();
	}

	public void remove_agro_info(int p_cid)
	{
		if(null == _agro)
			return;
		
		_agro.remove_agro_info(p_cid);
	}
	#endregion

	#region Dummy

	public obj_item get_dummy_item(int p_ref)
	{
		if(null == _avatar)
			return null;
		
		return _avatar.get_dummy_item(p_ref);
	}


	public void clear_all_dummy_item()
	{
		// Destroys attached objects but keeps the dummy entries, so the dummies can take new
		// attachments.
		if(_avatar == null)
			return;

		for(int i = 0; i < _avatar._lst_dummy.Count; i++)
		{
			obj_item item = _avatar._lst_dummy[i];
			if(item != null)
				if(item._attach != null)
				{
					DestroyObject(item._attach);
					item._attach = null;
				}
		}
	}

	public List< Material > get_dummy_item_material_list()
	{
		if(null == _avatar)
			return null;
		
		return _avatar.get_dummy_item_material_list();
	}

	public void set_dummy_item_material_list(List< Material > p_material_list)
	{
		if(null == _avatar)
			return;
		
		_avatar.set_dummy_item_material_list(p_material_list);
	}

	public GameObject get_skin()
	{
		if(null == _avatar)
			return null;
		
		return _avatar.get_skin();
	}
	#endregion
	#region Portrait
	public void set_portrait(bool p_val)
	{
		// The transform and field of view come from the preview camera listed for the storage's
		// preview camera type.
		if(null == _avatar)
			return;

		_avatar.set_portrait(p_val);
		_avatar.set_portrait_tf(get_preview_portrait_tf());	
		_avatar.set_portrait_fov(get_preview_fov());
	}

	public void set_portrait(bool p_val, GameObject p_rt_game_object, RenderTexture p_rt)
	{
		if(null == _avatar)
			return;
		
		_avatar.set_portrait(p_val, p_rt_game_object, p_rt);
		_avatar.set_portrait_tf(get_preview_portrait_tf());	
		_avatar.set_portrait_fov(get_preview_fov());
	}

	public void set_portrait_localpos(Vector3 p_pos)
	{
		if(null == _avatar)
			return;
		
		_avatar.set_portrait_localpos(p_pos);
	}


	public void set_portrait_with_camera(bool p_val, RenderTexture p_cam)
	{
		if(null == _avatar)
			return;

		_avatar.set_portrait(p_val);
		_avatar.set_portrait_tf(get_preview_portrait_tf());	
		_avatar.set_portrait_fov(get_preview_fov());
		_avatar.set_portrait_camera(p_cam);
	}

	public void set_portrait_color(Color p_color)
	{
		if(null == _avatar)
			return;
		
		_avatar.set_portrait_color(p_color);
	}
	
	public GameObject get_portrait_gameobject()
	{
		if(null == _avatar)
			return null;
		
		return _avatar.get_portrait_gameobject();
	}

	public Transform get_portrait_tf()
	{
		if(null == _avatar)
			return null;
		
		return _avatar.get_portrait_tf();
	}


	public GameObject get_preview_portrait()
	{
		// The type indexes _lst_preview_cam_type. An empty list or a type past the end gives null,
		// and get_preview_fov gives 20.
		int type = _char.get_preview_cam_type();
		if(_lst_preview_cam_type.Count == 0
		   || _lst_preview_cam_type.Count <= type)
			return null;

		return _lst_preview_cam_type[type];
	}

	public Transform get_preview_portrait_tf()
	{
		int type = _char.get_preview_cam_type();
		if(_lst_preview_cam_type.Count == 0
		   || _lst_preview_cam_type.Count <= type)
			return null;
		
		return _lst_preview_cam_type[type].transform;
	}


	public float get_preview_fov()
	{
		int type = _char.get_preview_cam_type();
		if(_lst_preview_cam_type.Count == 0
		   || _lst_preview_cam_type.Count <= type)
			return 20f;
		
		return _lst_preview_cam_type[type].GetComponent<Camera>().fov;
	}
	#endregion

	#region change layer
	
	public void set_change_avatar_layer(int p_layer)
	{
		// Stored even without a model, so load_avatar applies it later; with a model it waits
		// until the start block has run.
		_skin_layer = p_layer;

		if(null == _avatar)
			return;

		if(!is_loaded())
		{
			return;
		}

		if(_skin_layer > -1)
		{
			GameObject obj_skin = _avatar.get_skin();
			if(null != obj_skin)
			{
				mgr_obj.singleton.set_layer_recursively(obj_skin, _skin_layer);
			}
		}
	}
	
	public void set_change_layer(int p_layer)
	{
		// Unity layers run from 0 to 31; values outside are ignored.
		if(p_layer < 0 
		   || p_layer > 31)
			return;

		if(gameObject.layer != p_layer)
			gameObject.layer = p_layer;
	}

	public void return_layer()
	{
		// Restores the layer cached in Start. Before Start runs _layer is -1 and nothing changes.
		if(_layer < 0 
		   || _layer > 31)
			return;

		if(gameObject.layer != _layer)
			gameObject.layer = _layer;
	}
	#endregion
	#region Dissolve
	public void request_dissolve(query_empty p_query)
	{
		if(null == _avatar)
			return;

		_avatar.request_dissolve(p_query);
	}

	public void set_dissolve(float p_val)
	{
		if(null == _avatar)
			return;
		
		_avatar.set_dissolve(p_val);
	}

	public void request_dissolve_respawn()
	{
		if(null == _avatar)
			return;

		_avatar.request_dissolve_respawn();
	}
	#endregion
	#region Disapear
	public void request_disapear(bool p_val, float p_t_val, query_empty p_query)
	{
		if(null == _avatar)
			return;
		
		// Disappearing hides the UI and dummies before the avatar fades; reappearing shows them
		// before the fade back.
		if(p_val)
		{
			active_ui_info(false);
			set_active_all_dummy(false);
		}
		else
		{
			active_ui_info(true);
			set_active_all_dummy(true);
		}

		_avatar.request_disapear(p_val, p_t_val, p_query);
	}
	
	public void request_matcolor(Color p_color, float p_time, query_empty p_query = null)
	{
		if(null == _avatar)
			return;

		_avatar.request_matcolor(p_color, p_time, p_query);
	}
	#endregion
	#region Stat
	// 캐릭터의 lv
	public int get_cid()
	{
		return _char._cid;
	}

	public int get_id_slot()
	{
		return _char._id_slot;
	}
	
	public void calc_buff()
	{
	}

	// 스탯에 대한 영역을 다시 잡아 준다.
	public void force_max_hp(int p_max, int p_hp)
	{
		if(null == _stat)
			return;
		
		_stat.force_max_hp(p_max, p_hp);
	}
	/// <summary>
	/// Current HP and result max HP both take p_hp, then the HP bar is refreshed from the ratio.
	/// </summary>
	public void set_init_hp(int p_hp)
	{
		if(null == _stat)
			return;
		
		_stat._hp = p_hp;

        _stat._stat_result._hp_max = p_hp;

		if(null != _avatar)
		{
			float f_val = _stat.calc_hp_ratio();			
			_avatar.request_ui_info_hp(f_val);
		}
	}
	public void set_hp(int p_hp)
	{
		if(null == _stat)
			return;
		
		// _stat applies the value, and the bar is refreshed only when a model exists.
		_stat.set_hp(p_hp);

		if(null != _avatar)
		{
			float f_val = _stat.calc_hp_ratio();			
			_avatar.request_ui_info_hp(f_val);
		}
	}

	public float get_hp_ratio()
	{
		if(null == _stat)
			return 0;
		
		return _stat.calc_hp_ratio();
	}

	public int calc_damage(int p_damage)
	{       
		// Invincible targets take nothing and get their current HP back. An enemy in a hidden-type
		// panel adds the damage to the panel's running total; when the panel's _b_value is on, the
		// hit is sent to the server instead and HP is returned unchanged. Otherwise _stat applies
		// the damage and the bar updates.
		if (null == _stat)
			return 0;
		
		
		if(null != _condition)
		{
			if(_condition._b_invincibility)
				return _stat._hp;
		}

		info_enemy enemy_data = get_enemy_data();
		if(enemy_data != null)
		{
			ui_panel_info pl_info = mgr_blackboard.singleton._save_pl_info;
			if(pl_info != null && pl_info._e_type == ui_panel_info.e_type._hidden)
			{
				if(pl_info._b_value)
				{
					FenteRio.web.singleton.send_dungeon_attack_req((uint)p_damage);
					pl_info._value_2 += p_damage;
					return _stat._hp;
				}

				pl_info._value_2 += p_damage;
			}
		}
		
		int return_damage = _stat.calc_damage(p_damage);
		request_ui_info_hp();
		return return_damage;
	}

	public void request_ui_info_hp()
	{
		if(_avatar != null)
		{
			// Needs _stat to be set whenever a model exists.
			float val = _stat.calc_hp_ratio();
			_avatar.request_ui_info_hp(val);
		}
	}

	#endregion
	#region character info
	public void reset_info()
	{
		// Returns the container to a fresh living state. It leaves the skill camera, rebuilds
		// stats and buffs, clears targets and conditions, revives, restores the layer, activates,
		// refreshes the HP bar, and restores dissolve, rim and colours.
		if(is_dm_camera())
		{
			callback_change_skill_cam(false);
		}

		_b_first_apply_skill = false;
		// Stats and buffs are rebuilt before the HP bar refresh, so the bar uses the new maximum.
		build_stat_base();		
		rebuild_buff();

		_manual_target = null;
		_last_hitter = null;

		if(_condition != null)
		{
			_condition.reset_all();	
		}

		set_dead(false);		
		return_layer();
		set_active(true);

		if(_avatar != null)
		{
			float val = _stat.calc_hp_ratio();
			_avatar.request_ui_info_hp(val);
		}

		set_dissolve(0f);
		clear_target();
		return_rim_color();

		if(null != _avatar)
		{
			_avatar.request_alpha_reest(0.1f, null);
			_avatar.return_orig_color();
		}
	}

	public void reset_info(bool p_vis)
	{
		// The same reset as reset_info, except visibility follows p_vis, including the model's
		// info UI.
		if(is_dm_camera())
		{
			callback_change_skill_cam(false);
		}

		_b_first_apply_skill = false;
		build_stat_base();		
		rebuild_buff();
		
		_manual_target = null;
		_last_hitter = null;
		
		if(_condition != null)
		{
			_condition.reset_all();	
		}
		
		set_dead(false);		
		return_layer();
		set_active(p_vis);
		
		if(_avatar != null)
		{
			float val = _stat.calc_hp_ratio();
			_avatar.request_ui_info_hp(val);
			_avatar.active_ui_info(p_vis);
		}
		
		set_dissolve(0f);
		clear_target();
		return_rim_color();
		if(null != _avatar)
		{
			_avatar.request_alpha_reest(0.1f, null);
			_avatar.return_orig_color();
		}
	}
	
	#endregion
	
	#region character info
	public info_avatar get_info_avatar()
	{
		if(null == _char)
			return null;

		if(null == _char._info)
			return null;
		
		return _char._info;
	}

	public ZENVOVIA.e_elem get_element()
	{
		if(null == _char)
			return ZENVOVIA.e_elem.ALL;
		
		if(null == _char._info)
			return ZENVOVIA.e_elem.ALL;
		
		return _char._info.info_element;
	}

	public int get_lvl()
	{
		// Without storage the level reads as 1.
		if(null == _char)
			return 1;

		return _char._lvl_char;
	}

	public ZENVOVIA.e_atk get_atk_type()
	{
		if(null == _char)
			return ZENVOVIA.e_atk.ALL;

		return _char._info.info_attack_type;
	}

	public void set_active(bool p_val)
	{
		// Besides activating the object, it clears agro, every skill and all attack locks, turns
		// the shadow on, and asks for the waiting AI state. The player mark follows only for the
		// self avatar.
		if(null != gameObject)
		{
			gameObject.SetActive(p_val);
		}
		if(null != _avatar)
		{
			_avatar.active_ui_info(p_val);
			_avatar.reset_material();
		}

		if(null != _move)
		{
			_move.set_active(p_val);
		}		

		if(_b_self)
		{
			active_mark(p_val);
		}
		
        if (null != _agro)
        {
			_agro.clear();
        }

		if(null != _skill)
		{
			_skill.clear_all_skill();
		}
		
		if(p_val)
		{
			set_active_all_dummy(true);
		}

		if(null != _attack_lock)
		{
			_attack_lock.release_lock_all();
		}
		
		set_shadow(true);

		change_state_ai(StateID.ai_waiting);
	}

	public void set_active_finish(bool p_val)
	{
		// Same as set_active, except the AI state is left alone.
		if(null != gameObject)
		{
			gameObject.SetActive(p_val);
		}
		if(null != _avatar)
		{
			_avatar.active_ui_info(p_val);
			_avatar.reset_material();
		}
		
		if(null != _move)
		{
			_move.set_active(p_val);
		}		
		
		if(_b_self)
		{
			active_mark(p_val);
		}
		
		if(null != _agro)
		{
			_agro.clear();
		}
		
		if(null != _skill)
		{
			_skill.clear_all_skill();
		}
		
		if(p_val)
		{
			set_active_all_dummy(true);
		}

		if(null != _attack_lock)
		{
			_attack_lock.release_lock_all();
		}
		
		set_shadow(true);
	}
	
	public void active_ui_info(bool p_val)
	{
		if(null != _avatar)
		{
			_avatar.active_ui_info(p_val);
		}
	}
	public void active_ui_info_2d(bool p_val)
	{
		if(null != _avatar)
		{
			_avatar.active_ui_info_2d(p_val);
		}
	}
	public void active_ui_info_3d(bool p_val)
	{
		if(null != _avatar)
		{
			_avatar.active_ui_info_3d(p_val);
		}
	}
	public void reset_material()
	{
		if(null != _avatar)
		{
			_avatar.reset_material();
		}
	}

	public void return_dissolve()
	{
		if(null != _avatar)
		{
			_avatar.return_dissolve();
		}
	}
	
	public void active_avoid(bool p_val)
	{
        // Avoidance and sensor are switched together.
        if (null != _avoid)
        {
			_avoid.set_active(p_val);
        }

        if (null != _sensor)
        {
			_sensor.set_active(p_val);
        }
	}

    
	public void active_sel_player_all(bool p_val)
	{
		// The selection ring and the player mark are both set to p_val.
		if(null == _sel_player)
			return ;
		
		_sel_player.SetActive(p_val);

		active_mark(p_val);
	}


	public bool is_active_sel()
	{
		return false;
	}
	#region player
	public void active_sel_player(bool p_val)
	{
		// Selection and player mark are opposite: a selected avatar hides its mark. Dead avatars
		// are left unchanged.
		if(null == _sel_player)
			return ;

		if(is_dead())
			return;

		_sel_player.SetActive(p_val);

		active_mark(!p_val);
	}
	
	
	public void active_sel_enemy(bool p_val)
	{
		if(null == _sel_enemy)
			return ;
		
		_sel_enemy.SetActive(p_val);
	}
	
	public void active_sel_player_only(bool p_val)
	{
		if(null == _sel_player)
			return ;
		
		_sel_player.SetActive(p_val);
	}

   	#endregion

	public void active_mark(bool p_val)
	{
		if(null == _mark_player)
			return ;
		
		_mark_player.SetActive(p_val);
	}

	public void view_hud_char_info(bool p_b_val)
	{
		// Stored for avatars not yet loaded; the start block in Update applies it.
		_b_view_hud_char_info = p_b_val;
		if(null != _avatar)
		{
			_avatar.view_hud_char_info(p_b_val);
		}
	}

	public void view_main_char_info_3d(bool p_b_val)
	{
		if(null != _avatar)
		{
			_avatar.view_main_char_info_3d(p_b_val);
		}
	}
	public bool is_view_char_info_3d()
	{
		// Visible means the grade widget of the 3D info is active.
		if(null != _avatar
		   && null != _avatar._ui_char_3d
		   && null != _avatar._ui_char_3d._ui_grade)
		{
			return _avatar._ui_char_3d._ui_grade.activeSelf;
		}

		return false;
	}

	public void do_levelup()
	{
        // Enemies never level. It raises the storage level by one and rebuilds buffs. The new
        // level goes to mgr_storage as the hero's level when the table id matches
        // mgr_obj._hero_index, otherwise as a friend's level.
        if (_char._b_enemy)
            return;
		
		int last_level = _char._lvl_char;
		int new_level = last_level + 1;
		_char._lvl_char = new_level;
		
		this.rebuild_buff();

		obj_control control = mgr_obj.singleton.get_self_control();

		if(get_info_avatar().info_id == mgr_obj.singleton._hero_index)
		{
			mgr_storage.singleton.set_hero_level(new_level);
		}
		else
		{
			mgr_storage.singleton.set_friend_level(get_info_avatar().info_id, new_level);
		}
	}

	public void calc_level(bool p_check_lv_up)
	{
		// Without a server record, the level comes from storage exp, any rise raises _b_lv_up, and
		// buffs are not rebuilt. With a record, the level comes from the record's exp,
		// p_check_lv_up decides the flag, and buffs are rebuilt.
		if(_char._b_enemy)
			return;

		int current_level = 0;

		// CHECK storage charater is existing
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();

        if(null == st_avatar)
        {			
			current_level = util_avatar_stat.calculate_level(_char._exp, _char.get_exp_type());
			
			// level up?
			if (_char._lvl_char < current_level)
			{
				_b_lv_up = true;
			}
			_char._lvl_char = current_level;

            return;
        }

        current_level = util_avatar_stat.calculate_level((int)st_avatar._exp, _char.get_exp_type());
        
        if (p_check_lv_up)
        {
            if(_char._lvl_char < current_level)
                _b_lv_up = true;
        }
        _char._lvl_char = current_level;

		rebuild_buff();
	}

	public void calc_level__with_add_exp(int p_exp)
	{
		// CHECK storage charater is existing
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		
		int current_level = 0;

		// Adds exp to the record, or to storage when there is none, recomputes the level and flags
		// a rise; buffs are rebuilt only in the record case. Example: record exp 900 plus 150
		// gives 1050, and the level is calculate_level(1050, exp type).
		if (null == st_avatar)
		{
			// 예외 처리. 실험실의 경우에는 서버 데이터가 없기 때문에 임시 변수로 가지고 있는다.
			_char._exp += p_exp;
			
			current_level = util_avatar_stat.calculate_level(_char._exp, _char.get_exp_type());

			// level up?
			if (_char._lvl_char < current_level)
			{
				_b_lv_up = true;
			}
			_char._lvl_char = current_level;
			
			return;
		}

		st_avatar._exp += (uint)p_exp;
		
		current_level = util_avatar_stat.calculate_level((int)st_avatar._exp, _char.get_exp_type());

		// level up?
		if (_char._lvl_char < current_level)
		{
			_b_lv_up = true;
		}
		_char._lvl_char = current_level;
		
		rebuild_buff();
	}
	
	
	public void calc_level_by_exp_absolute_value(int p_exp)
	{
		// CHECK storage charater is existing
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		// Sets the exp to exactly p_exp by zeroing the record first; with no record nothing
		// changes.
		if (st_avatar == null)
		{
			return;
		}
		
		st_avatar._exp = (uint)0;
		calc_level__with_add_exp(p_exp);
	}

	public void reset_ui_char_info()
	{
		if(null == _avatar)
			return;

		// Refreshes the model's info widgets from storage.
		_avatar.reset_ui_info(_char);
	}
	#endregion
	#region respawn

	public int get_idx_eff_respawn()
	{
		if(null == _avatar)
			return 0;

		return _avatar._eff_respawn;
	}

	/// <summary>
	/// One-shot callback: apply_callback clears it after calling, and apply_resurgent sets it to
	/// finish_resurgent.
	/// </summary>
	public query_empty _callback = null;

	public void set_callback(query_empty p_cb)
	{
		_callback = p_cb;
	}

	public void apply_callback()
	{
		if(null != _callback)
		{
			_callback();
		}
		
		_callback = null;
	}

	/// <summary>
	/// Consumed by Update, which enters ai_respawn. load_avatar also reads it to pick the starting
	/// dissolve.
	/// </summary>
	public bool _b_respawn = false;

	public void request_respawn()
	{
		_b_respawn = true;
	}
	#endregion

	#region damage calculator
	public int get_hp()
	{
		if(null == _stat)
			return 0;

		return _stat._hp;
	}

	public float get_hp_max()
	{
		if(null == _stat)
			return 0;
		
		return _stat.get_hp_max();
	}

	
	public float get_energy_max()
	{
        // Energy max is the active skill's cost; 0 when there is no active skill or no info.
        if (null == _skill)
            return 0f;

        if (_skill._active == null)
            return 0f;

        if (_skill._active._info == null)
            return 0f;

		return _skill._active._info.get_skill_cost();
	}

	public float get_current_energy()
	{
		if (null == _skill)
			return 0f;
		
		if (_skill._active == null)
			return 0f;

		return _skill._active._current_cost;
	}
	
	
	public int calc_hp_percent()
	{
		if(null == _stat)
			return 0;
		
		return (int)_stat.calc_hp_percent();
	}
	#endregion


	public ZENVOVIA.e_class get_class()
	{
		// Reads the class from the avatar table data; NONE when there is none.
		info_avatar info_avatar__mine = _char.get_data();
		if (info_avatar__mine == null)
		{
			return ZENVOVIA.e_class.NONE;
		}
		return info_avatar__mine.info_class;
	}

    
	public bool _b_active_manual_sel = false;                     // 마지막 사용시간을 체크한다.
	/// <summary>
	/// Seconds since the manual pick, advanced by process_auto_manual_sel and reset by
	/// set_auto_manual_sel.
	/// </summary>
	public float _t_auto_cur_manual_sel = 0.0f;
	public float _t_auto_hold_manual_sel = 10f;                  // 유지 시간     (유저가 마지막으로 선택 시간을 체크하기 위함)

	// 수동 선택시에만 대상을 유지한다.	
	public obj_container _manual_target = null;
	
	public void set_manual_target(obj_container p_con)
	{
		// Setting a target starts a new hold; clearing it stops the hold.
		if(null == p_con)
		{
			set_auto_manual_sel(false);
		}
		else
		{
			set_auto_manual_sel(true);
		}
		_manual_target = p_con;
	}

	public void process_auto_manual_sel()
	{
		// Only while auto skill is on. Once the hold time passes the manual target is dropped.
		// Example: with the default hold of 10 seconds at 60 frames per second, that is about 600
		// frames after the pick.
		if(!is_auto_skill())
			return;
		
		if(!_b_active_manual_sel) 
			return;

		_t_auto_cur_manual_sel += Time.deltaTime;
		if(_t_auto_cur_manual_sel > _t_auto_hold_manual_sel)
		{
			set_manual_target(null);
			set_auto_manual_sel(false);
		}
	}

	public void set_auto_manual_sel(bool p_b_val)
	{
        _b_active_manual_sel = p_b_val;
		_t_auto_cur_manual_sel = 0.0f;
	} 

	public obj_container get_manual_target()
	{
		return _manual_target;
	}

	public obj_container _last_hitter = null;
	public void set_last_hitter(obj_container p_con)
	{
		_last_hitter = p_con;
	}

	public obj_container get_last_hitter()
	{
		return _last_hitter;
	}

	public void reserved_resurgent()
	{
        // Takes the first AF_RESURGENT_RESERVED buff, applies the buff ids in its value_a and
        // value_b at its skill level, and removes it unless it is UNLIMITED.
        obj_buff find_buff
			= this.find_buff(ZENVOVIA.e_buff.AF_RESURGENT_RESERVED, 0);
		if (null != find_buff)
		{
			this.add_buff(find_buff._value_a, this, find_buff._skill_level );
			this.add_buff(find_buff._value_b, this, find_buff._skill_level );
			
			if (find_buff._info_buff.info_durable_type != ZENVOVIA.e_buff_durable.UNLIMITED)
			{
				this.remove_buff(find_buff);
			}
		}
	}


	public bool is_active()
	{
		return gameObject.activeSelf;
	}
	/// <summary>
	/// Trigger skills created through this container, kept so pause and resume reach them.
	/// </summary>
	private List< trigger_skill > _trigger_skill_list = new List< trigger_skill >();


	public void remove_trigger_skill(trigger_skill p_trigger_skill)
	{
		if(Constant.OnWorking._scene_skill_effect)
			_trigger_skill_list.Remove(p_trigger_skill);
	}

	public void set_selected_from(e_selected_from p_selected_from, bool p_select)
	{
		// Works like a set: adding twice keeps one entry, and removing a missing entry does
		// nothing.
		if (p_select)
		{
			if (!is_selected_from(p_selected_from))
				_selected_list.Add(p_selected_from);
		}
		else
		{
			if (is_selected_from(p_selected_from))
				_selected_list.Remove(p_selected_from);
		}
	}

	public bool is_selected_from(e_selected_from p_selected_from)
	{
		return _selected_list.Contains(p_selected_from);
	}

	public void clear_selected()
	{
		_selected_list.Clear();
	}

	private List< e_selected_from > _selected_list = new List< e_selected_from >();


	public void set_avatar_server_data(util_server_data_avatar p_avatar_server_data)
	{
		_avatar_server_data = p_avatar_server_data;
	}
	string get_user_account_id()
	{
		if (_avatar_server_data == null)
		{
			return string.Empty;
		}
		return _avatar_server_data.get_user_account_id();
	}
	public string get_user_aid()
	{
		if (_avatar_server_data == null)
		{
			return string.Empty;
		}
		return _avatar_server_data.get_user_aid();
	}
	private e_container_team_type _team_type;

	public void set_team_type(e_container_team_type p_team_type)
	{
		_team_type = p_team_type;
	}
	
	public int get_skill_level(int p_skill_table_index)
	{
		// Without server data every skill reads as level 1.
		if (_avatar_server_data == null)
		{
			return 1;
		}
		return _avatar_server_data.get_skill_level(p_skill_table_index);			
	}
	#region Buff Factory
	
	public int check_invincible(obj_container p_attacker)
	{
        // Decides whether an AF_INVINCIBLE buff blocks this attacker. value_a of 0 or less blocks
        // everyone. 1 to 5 blocks attackers of that element number. Above 5 blocks attackers
        // sharing this avatar's main element or its sub element.
        obj_buff find_buff = this.find_buff(ZENVOVIA.e_buff.AF_INVINCIBLE);
		if (null != find_buff)
		{
			bool target = false;
			if (0 < find_buff._value_a)
			{
				if (5 < find_buff._value_a)
				{
					if (p_attacker.get_element() == this.get_element())
					{
						target = true;
					}
					else
					{
						obj_buff buff_sub_element =  this.find_buff(ZENVOVIA.e_buff.AF_SUB_ELEMENT, 0);
						if (null != buff_sub_element)
						{
							if ((int)p_attacker.get_element() == buff_sub_element._value_a)
							{
								target = true;
							}
						}
					}
				}
				else
				{
					if ((int)p_attacker.get_element() == find_buff._value_a)
					{
						target = true;
					}
				}
			}
			else
			{
				target = true;
			}
			// For a blocked attacker, value_b picks the result: 0 returns 0, 1 returns the attack
			// type for physical attackers, 2 for magic ones. Any other case returns -1, meaning
			// not blocked. Example: value_a 3 and value_b 1 against a physical attacker of element
			// 3 return (int)PHYSIC.
			if (target)
			{
				if (find_buff._value_b == 0)
				{
					return 0;
				}
				else if (find_buff._value_b == 1 && p_attacker.get_atk_type() == ZENVOVIA.e_atk.PHYSIC)
				{
					return (int)p_attacker.get_atk_type();
				}
				else if (find_buff._value_b == 2 && p_attacker.get_atk_type() == ZENVOVIA.e_atk.MAGIC)
				{
					return (int)p_attacker.get_atk_type();
				}
			}
		}
		return -1;
	}
	
	public int check_ignore_skill_damage(obj_container p_attacker)
	{
        // Same element rule, except the 1-to-5 case compares this avatar's own element, not the
        // attacker's. The result is value_b itself, or -1 when the buff has no effect.
        obj_buff find_buff = this.find_buff(ZENVOVIA.e_buff.AF_IGNORE_SKILL_DAMAGE);
		if (null != find_buff)
		{
			bool target = false;
			if (0 < find_buff._value_a)
			{
				if (5 < find_buff._value_a)
				{
					if (this.get_element() == p_attacker.get_element())
					{
						target = true;
					}
				}
				else
				{
					if ((int)this.get_element() == find_buff._value_a)
					{
						target = true;
					}
				}
			}
			else
			{
				target = true;
			}
			if (target)
			{
				return find_buff._value_b;
			}
		}
		return -1;
	}

	public bool is_transcend_enable()
	{
		// Needs the maximum grade and a level at or above the current step's cap.
		bool grade = this.get_avatar_grade() >= Constant.Logic._max_grade;
		if( !grade )
		{
			return false;
		}

		int max = this.get_avatar_max_level_in_current_transcend_step();
		int curr = this.get_avatar_level();

		if (curr < max)
		{
			return false;
		}

		return true;
	}

	public bool has_equiptable_rune(int p_index)
	{
		// Builds a temporary slot description for the consume item at p_index in the next
		// enchant's material row and asks it whether this avatar may equip it. A missing row or an
		// index past the end gives false.
		int avatar_enchant_id = get_enchant_id();
		int current_enchant_step = get_avatar_enchant_step();
		info_avatar_enchant_material avatar_enchant 
			= table_avatar.singleton.find_avatar_enchant_material_info(avatar_enchant_id, current_enchant_step);
		if (avatar_enchant == null)
		{
			return false;
		}
		
		if (avatar_enchant.info_consume_item_id == null
		    || avatar_enchant.info_consume_item_id.Length <= p_index)
		{
			return false;
		}
		
		int consume_item_id = avatar_enchant.info_consume_item_id[p_index];
		
		util_item_slot_info item_slot_info__can_rune = new util_item_slot_info();
		item_slot_info__can_rune.set_data__info_consume_item_index(consume_item_id);
		item_slot_info__can_rune.set_equip_type(e_equip_type.manual_equip);
		item_slot_info__can_rune.set_owner(this);
		
		return item_slot_info__can_rune.is_able_to_equip_with_other_conditions(this);
	}

	// 기존 강화 가능 여부
	public bool is_able_to_enchant()
	{
		// True only while the enchant step is below the maximum and the next step has a material
		// row listing consume ids.
		bool is_able_enchnat = false;
		bool has_all_rune = false;
		if (this.get_avatar_enchant_step() < this.get_avatar_max_enchant_step())
		{
			bool has_all_enchant_match_user_grade = true;
			int avatar_enchant_id = get_enchant_id();
			int current_enchant_step = get_avatar_enchant_step();
			info_avatar_enchant_material avatar_enchant 
				= table_avatar.singleton.find_avatar_enchant_material_info(avatar_enchant_id, current_enchant_step);


			if (avatar_enchant == null)
			{
				return false;
			}
			
			if (avatar_enchant.info_consume_item_id == null)
			{
				return false;
			}
			
			for (int equip_index = 0; equip_index < avatar_enchant.info_consume_item_id.Length; ++equip_index)
			{
				int consume_item_id = avatar_enchant.info_consume_item_id[equip_index];
				if (consume_item_id == 0)
					continue;

				util_item_slot_info item_slot_info__can_rune = new util_item_slot_info();
				item_slot_info__can_rune.set_data__info_consume_item_index(consume_item_id);
				item_slot_info__can_rune.set_equip_type(e_equip_type.manual_equip);
                item_slot_info__can_rune.set_owner(this);
                item_slot_info__can_rune.set_slot_index(equip_index);
			}
			if (has_all_enchant_match_user_grade)
			{
				has_all_rune = true;
			}
		}
		is_able_enchnat = has_all_rune;
		return is_able_enchnat;
	}
	#endregion

	/// <summary>
	/// Dead flag read by is_dead; set_dead keeps the condition's copy in step.
	/// </summary>
	public bool _b_dead = false;
	#region Buff
	public obj_buff add_buff(ZENVOVIA.buff_target p_target)
	{
		// Creates or refreshes a buff from a target description. The order is: table lookup,
		// probability roll, immunity check for abnormal keys, then the stacking rules. Only after
		// those is a new buff object spawned at its start point, indexed and its durability layer
		// rebuilt.
		info_buff info_buff__used_to_create_buff = table_buff.singleton.find_buff(p_target._buff);
		if (info_buff__used_to_create_buff == null)
		{
			return null;
		}

		List<obj_buff> lst_buff = null;

		if(!info_buff__used_to_create_buff.is_enable_by_prob())
			return null;
		
		// 여기서는 다시 걸린 행동 계산은 없음.
		// IMMUNITY 는 buff 가 ABNORMAL 일 때만 확인 할 것
		obj_buff immunity = this.find_buff(ZENVOVIA.e_buff.AF_IMMUNITY, 0);
		if(null != immunity)
		{
			if (mgr_buff.singleton.is_abnormal(info_buff__used_to_create_buff.info_key))
			{
				if (this.success_immunity(info_buff__used_to_create_buff.info_key))
				{
					return null;
				}
			}
		}
		
		if(info_buff__used_to_create_buff.info_key == ZENVOVIA.e_buff.AF_ATTACK)
		{
			// 타격은 다시 _mdic_buff_duplex 에 포함 시키지 않는다.
		}
		else if (info_buff__used_to_create_buff.info_duplex > 0)
		{
			// A duplex group above 0 does not stack: a buff already in the same group is
			// recalculated at its own skill level and returned. Example: a second duplex-2 buff of
			// key K refreshes the first.
			lst_buff = _mdic_buff_duplex[info_buff__used_to_create_buff.info_key];
			foreach(obj_buff buff in lst_buff)
			{
				if(buff._info_buff.info_duplex == info_buff__used_to_create_buff.info_duplex)
				{
					buff.recalc_buff(info_buff__used_to_create_buff, buff._skill_level);
					return buff;
				}
			}		
		}
		else
		{
			// Without a duplex group, an existing buff of the same id is returned instead of a new
			// one. DURABLE and AFTERSHOCK buffs also restart their timer.
			obj_buff fined_buff = find_buff(p_target._buff);
			if(null != fined_buff)
			{
				if(info_buff__used_to_create_buff.info_durable_type == ZENVOVIA.e_buff_durable.DURABLE
				   || info_buff__used_to_create_buff.info_durable_type == ZENVOVIA.e_buff_durable.AFTERSHOCK)
				{
					fined_buff.reset_time();
				}
				
				return fined_buff;
			}
		}

		// The spawn point comes from the buff's start type; with no transform the buff spawns at
		// the origin.
		Transform target_tf = get_start_type(info_buff__used_to_create_buff.info_startbuff); 
		obj_buff next_buff = null;
		if(null != target_tf)
		{
			next_buff = mgr_obj.singleton.create_buff(info_buff__used_to_create_buff.info_res, 
			                                        target_tf.position,
			                                        Quaternion.identity,
			                                        this.gameObject);
		}
		else
		{
			next_buff = mgr_obj.singleton.create_buff(info_buff__used_to_create_buff.info_res, 
			                                        Vector3.zero,
			                                        Quaternion.identity,
			                                        this.gameObject);
		}
		
		
		if(null == next_buff)
			return null;
		
		// The start effect loads asynchronously under the new buff's object, scaled by this
		// container's local scale.
		mgr_obj.singleton.load_async_res(e_res_type._eff_buff, info_buff__used_to_create_buff.info_res_start, transform.localScale, Vector3.zero, Quaternion.identity, next_buff.gameObject);
		
		obj_container con_caster = mgr_obj.singleton.get_obj_by_cid(p_target._caster_cid);
		if(null != con_caster)
			next_buff._caster = con_caster;
		
		next_buff.set_buff(p_target, info_buff__used_to_create_buff, this);

		// Indexed by key, durability, id and push trigger; the removal methods take buffs out of
		// all four.
		_mdic_buff_duplex.Add(info_buff__used_to_create_buff.info_key, next_buff);		
		_mdic_buff.Add(info_buff__used_to_create_buff.info_durable_type, next_buff);
		_mdic_buff_id.Add(p_target._buff, next_buff);
		_mdic_buff_push.Add(p_target._e_push, next_buff);
		
		build_buff_by_info(info_buff__used_to_create_buff);
		
		return next_buff;

	}

	public obj_buff add_buff(int p_buff_id, obj_container p_caster, int p_skill_level)
	{
		// The same rules for a buff id with a known caster and skill level. Ids of 0 or below are
		// ignored. Buffs added here are indexed by key, durability and id but not by push trigger.
		if (0 >= p_buff_id)
		{
			return null;
		}

		info_buff info_buff__used_to_create_buff = table_buff.singleton.find_buff(p_buff_id);
		if (info_buff__used_to_create_buff == null)
		{
			UnityEngine.Debug.Log(string.Format("[{0}] ---------> add_buff : {1} buff is not found."
			                                    , get_avatar_table_id(), p_buff_id));
			return null;
		}

		List<obj_buff> lst_buff = null;

		if(!info_buff__used_to_create_buff.is_enable_by_prob())
			return null;

		// 여기서는 다시 걸린 행동 계산은 없음.
		// IMMUNITY 는 buff 가 ABNORMAL 일 때만 확인 할 것
		obj_buff immunity = this.find_buff(ZENVOVIA.e_buff.AF_IMMUNITY, 0);
        if (null != immunity)
        {
			if(mgr_buff.singleton.is_abnormal(info_buff__used_to_create_buff.info_key))
            {
				if (this.success_immunity(info_buff__used_to_create_buff.info_key))
                {
                    return null;
                }
            }
		}

        if(info_buff__used_to_create_buff.info_key == ZENVOVIA.e_buff.AF_ATTACK)
        {
            // 타격은 다시 _mdic_buff_duplex 에 포함 시키지 않는다.
        }
        else if (info_buff__used_to_create_buff.info_duplex > 0)
        {
            lst_buff = _mdic_buff_duplex[info_buff__used_to_create_buff.info_key];
            foreach(obj_buff buff in lst_buff)
            {
				if(buff._info_buff.info_duplex == info_buff__used_to_create_buff.info_duplex)
                {
					buff.recalc_buff(info_buff__used_to_create_buff, buff._skill_level);
                    return buff;
                }
            }		
        }
        else
		{
            obj_buff fined_buff = find_buff(p_buff_id);
            if(null != fined_buff)
            {
				if(info_buff__used_to_create_buff.info_durable_type == ZENVOVIA.e_buff_durable.DURABLE
					|| info_buff__used_to_create_buff.info_durable_type == ZENVOVIA.e_buff_durable.AFTERSHOCK)
                {
                    fined_buff.reset_time();
                }
                
                return fined_buff;
            }
        }


		Transform target_tf = get_start_type(info_buff__used_to_create_buff.info_startbuff); 
		obj_buff next_buff = null;
		if(null != target_tf)
		{
			next_buff = mgr_obj.singleton.create_buff(info_buff__used_to_create_buff.info_res, 
			                                        target_tf.position,
			                                        Quaternion.identity,
			                                        this.gameObject);
		}
		else
		{
			next_buff = mgr_obj.singleton.create_buff(info_buff__used_to_create_buff.info_res, 
			                                        Vector3.zero,
			                                        Quaternion.identity,
			                                        this.gameObject);
		}
		
		
		if(null == next_buff)
			return null;

		mgr_obj.singleton.load_async_res(e_res_type._eff_buff, info_buff__used_to_create_buff.info_res_start, transform.localScale, Vector3.zero, Quaternion.identity, next_buff.gameObject);

         
		next_buff._caster = p_caster;
		next_buff.set_buff(info_buff__used_to_create_buff, this, p_skill_level);

        _mdic_buff_duplex.Add(info_buff__used_to_create_buff.info_key, next_buff);		
		_mdic_buff.Add(info_buff__used_to_create_buff.info_durable_type, next_buff);
		_mdic_buff_id.Add(p_buff_id, next_buff);

		UnityEngine.Debug.Log(string.Format("[{0}][{1}] ---------> add_buff {2}, {3} : success."
											, get_avatar_table_id(), get_cid()
		                                    , info_buff__used_to_create_buff.info_id
		                                    , info_buff__used_to_create_buff.info_durable_type));
		
		build_buff_by_info(info_buff__used_to_create_buff);

		return next_buff;
	}

	public obj_buff find_buff(int p_buff_id)
	{
		// Looks through the id's bucket for a matching id; null when none match.
		List<obj_buff> lst_buff = _mdic_buff_id[p_buff_id];
		foreach(obj_buff buff in lst_buff)
		{
			if(buff.get_id() == p_buff_id)
				return buff;
		}

		return null;
	}

	public obj_buff find_buff(ZENVOVIA.e_buff_durable p_durable, int p_id)
	{
		// Looks through one durability group for the id.
		List<obj_buff> lst_buff = null;

        lst_buff = _mdic_buff[p_durable];
		foreach(obj_buff buff in lst_buff)
		{
			if(buff.get_id() == p_id)
				return buff;
		}
		
		return null;
	}

	public obj_buff find_buff(ZENVOVIA.e_buff_push p_push, int p_id)
	{
		List<obj_buff> lst_buff = null;
		
		// Looks through one push-trigger group for the id.
		lst_buff = _mdic_buff_push[p_push];
		foreach(obj_buff buff in lst_buff)
		{
			if(buff.get_id() == p_id)
				return buff;
		}
		
		return null;
	}

	
	public List<obj_buff> find_buff_list(ZENVOVIA.e_buff p_key)
	{
		return _mdic_buff_duplex[p_key];
	}

	public obj_buff find_buff(ZENVOVIA.e_buff p_key)
	{
		// First buff under the key, or null when there is none.
		List<obj_buff> lst_buff = _mdic_buff_duplex[p_key];

		if(lst_buff.Count > 0)
		{
			return lst_buff[0];
		}

		return null;
	}

	public obj_buff find_buff(ZENVOVIA.e_buff p_key, ZENVOVIA.e_buff_type p_buff_type)
	{
		// First buff under the key whose table type matches, such as a buff or debuff.
		List<obj_buff> lst_buff = _mdic_buff_duplex[p_key];
		
		foreach (obj_buff buff in lst_buff)
		{
			if (buff._info_buff.info_type == p_buff_type)
			{
				return buff;
			}
		}
		
		return null;
	}

	public obj_buff find_buff(ZENVOVIA.e_buff p_key, int p_idx)
	{
		List<obj_buff> lst_buff = _mdic_buff_duplex[p_key];
		
		// Entry p_idx under the key once the list has any entry.
		if(lst_buff.Count > 0)
		{
			return lst_buff[p_idx];
		}
		
		return null;
	}

	public obj_buff find_buff(ZENVOVIA.e_buff p_key, obj_container p_caster)
	{
		obj_buff ret_buff = null;

		// First buff under the key cast by exactly this container.
		List<obj_buff> lst_buff = _mdic_buff_duplex[p_key];
		foreach(obj_buff buff in lst_buff)
		{
			if(buff._caster == p_caster)
            {
				ret_buff = buff;
                break;
            }
		}

		return ret_buff;
	}

	public obj_buff find_buff_by_cid(ZENVOVIA.e_buff p_key, int p_cid)
	{
		obj_buff ret_buff = null;
		
		// Matches by caster cid, skipping buffs with no caster. It also empties _lst_del_buff.
		List<obj_buff> lst_buff = _mdic_buff_duplex[p_key];
		foreach(obj_buff buff in lst_buff)
		{
			if(buff._caster == null)
				continue;


			if(buff._caster.get_cid() == p_cid)
			{
				ret_buff = buff;
				break;
			}
		}

		_lst_del_buff.Clear();

		return ret_buff;
	}
	
	public bool is_exist_buff_key(ZENVOVIA.e_buff p_key)
	{
		List<obj_buff> lst_buff = _mdic_buff_duplex[p_key];

		if(lst_buff.Count > 0)
		{
			return true;
		}
		
		return false;
	}

	public void build_buff_item()
	{
		if (null == _parts)
			return;
	}


	public void build_stat_base()
	{
		if (null == _stat)
			return;

        // Base stats are cleared and rebuilt from the storage level and enchant level.
        _stat._stat_base.clear();
		// 레벨, 초월 수치가 변경 되면 따로 계산됨(경험치에 의해 변경되는 체력, 물리 공격력, 방어력, 전투력) 
		// ( 캐릭터 + 장비 스탯 ) + 펫 전투력
		_stat.build_stat_base(_char._lvl_char, _char._lvl_enchant);
	}

	public void build_stat_base(int lvl_char, int lvl_enchant)
	{
		if (null == _stat)
			return;
		
		// Same rebuild with the levels passed in, which need not match storage.
		_stat._stat_base.clear();
		// 레벨, 초월 수치가 변경 되면 따로 계산됨(경험치에 의해 변경되는 체력, 물리 공격력, 방어력, 전투력) 
		// ( 캐릭터 + 장비 스탯 ) + 펫 전투력
		_stat.build_stat_base(lvl_char, lvl_enchant);
	}

	// _stat_passive
	public void build_stat_passive()
	{
		if (null == _stat)
			return;
		// 추가 수치 
		// 인챈트 능력치 + 수치
		_stat.build_stat_passive();
	}

	
	
	public void build_buff_base()
	{
		if(null == _stat)
			return;
	}
	
	public void build_stat_result()
	{
		if (null == _stat)
			return;
		
		_stat.build_stat_result();
	}

	public void build_buff_result()
	{
		if (null == _stat)
			return;

		// Unlike build_stat_result, this also resets HP through _stat.
		_stat.build_stat_result();
		_stat.reset_hp();
	}

	public void build_buff_result_end()
	{
		if (null == _stat)
			return;
		
		_stat.build_stat_result_end();
	}

	public void build_buff_by_info(info_buff p_buff)
	{
		// Rebuilds only the stat layer for the buff's durability, then the combined result.
		// Example: removing a DURABLE buff reruns build_buff_durable and then build_stat_result.
		if(p_buff.info_durable_type == ZENVOVIA.e_buff_durable.UNLIMITED)
		{
			build_buff_unlimited();
		}
		else if(p_buff.info_durable_type == ZENVOVIA.e_buff_durable.DURABLE)
		{
			build_buff_durable();
		}
		else if(p_buff.info_durable_type == ZENVOVIA.e_buff_durable.NONE)
		{
			build_buff_none();
		}
		else if(p_buff.info_durable_type == ZENVOVIA.e_buff_durable.KEEP)
		{
			build_buff_keep();
		}
		else if(p_buff.info_durable_type == ZENVOVIA.e_buff_durable.AFTERSHOCK)
		{
			build_buff_after_shock();
		}

		build_stat_result();

		
	}

	public void remove_buff(obj_buff p_buff)
	{
		// The buff is stopped, taken out of all four indexes, and its durability layer rebuilt.
		p_buff.force_stop();
		
		if(null == p_buff)
			return;
		
		_mdic_buff.Remove(p_buff);
		_mdic_buff_duplex.Remove(p_buff);
		_mdic_buff_id.Remove(p_buff);
		_mdic_buff_push.Remove(p_buff);

		build_buff_by_info(p_buff._info_buff);
	}

	public void remove_buff(char_item p_item)
	{
		// Buffs from the item are gathered first and removed afterwards, so the indexes are not
		// changed while they are being enumerated.
		_lst_temp_buff.Clear();

		foreach(int key in _mdic_buff_id.Keys)
		{
			List<obj_buff> lst_buff_id = _mdic_buff_id[key];
			foreach(obj_buff buff in lst_buff_id)
			{
				if(buff._item == p_item)
					_lst_temp_buff.Add(buff);

			}
		}
		
		foreach(obj_buff buff in _lst_temp_buff)
		{	
			buff.force_stop();
			
			_mdic_buff_id.Remove(buff);
			_mdic_buff.Remove(buff);
			_mdic_buff_duplex.Remove(buff);
			_mdic_buff_push.Remove(buff);
			
			build_buff_by_info(buff._info_buff);
		}

		_lst_temp_buff.Clear();

	}

	public void remove_buff(int p_buff_id)
	{
		// Removes every buff with this id; the bucket is copied first because the removals change
		// it.
		_lst_temp_buff.Clear();
		List<obj_buff> lst_buff_id = _mdic_buff_id[p_buff_id];

		foreach(obj_buff h in lst_buff_id)
		{	
			_lst_temp_buff.Add(h);
		}

		foreach(obj_buff buff in _lst_temp_buff)
		{	
			buff.force_stop();

			_mdic_buff_id.Remove(buff);
			_mdic_buff.Remove(buff);
			_mdic_buff_duplex.Remove(buff);
			_mdic_buff_push.Remove(buff);
			
			build_buff_by_info(buff._info_buff);
		}
		
		_lst_temp_buff.Clear();
	}

	public void remove_inst_buff()
	{
		// Instant (NONE) buffs are stopped and removed without a stat rebuild; end_calc_buff uses
		// this after a calculation.
		_lst_temp_buff.Clear();
		
		
		List<obj_buff> lst_buff = _mdic_buff[ZENVOVIA.e_buff_durable.NONE];
		
		foreach(obj_buff h in lst_buff)
		{	
			_lst_temp_buff.Add(h);
		}
		
		foreach(obj_buff buff in _lst_temp_buff)
		{	
			buff.force_stop();
			
			_mdic_buff_id.Remove(buff);
			_mdic_buff.Remove(buff);
			_mdic_buff_duplex.Remove(buff);
			_mdic_buff_push.Remove(buff);
		}
		
		_lst_temp_buff.Clear();
	}
	
	public void remove_inst_buff(obj_container p_caster)
	{
		// Same as remove_inst_buff, limited to buffs cast by p_caster.
		_lst_temp_buff.Clear();
		
		
		List<obj_buff> lst_buff = _mdic_buff[ZENVOVIA.e_buff_durable.NONE];
		
		foreach(obj_buff buff in lst_buff)
		{	
			if(buff._caster == p_caster)
				_lst_temp_buff.Add(buff);
		}

		
		foreach(obj_buff buff in _lst_temp_buff)
		{	
			buff.force_stop();
			
			_mdic_buff_id.Remove(buff);
			_mdic_buff.Remove(buff);
			_mdic_buff_duplex.Remove(buff);
			_mdic_buff_push.Remove(buff);
		}
		
		_lst_temp_buff.Clear();
	}

	/// <summary>
	/// Four views of the same live buffs, each mapping a key to a list: push trigger, durability,
	/// buff key and buff id. Lookups enumerate the returned list directly.
	/// </summary>
	private MultiDictionary<ZENVOVIA.e_buff_push, obj_buff> _mdic_buff_push = new MultiDictionary<ZENVOVIA.e_buff_push, obj_buff>();
	private MultiDictionary<ZENVOVIA.e_buff_durable, obj_buff> _mdic_buff = new MultiDictionary<ZENVOVIA.e_buff_durable, obj_buff>();
	private MultiDictionary<ZENVOVIA.e_buff, obj_buff> _mdic_buff_duplex = new MultiDictionary<ZENVOVIA.e_buff, obj_buff>();
	private MultiDictionary<int, obj_buff> _mdic_buff_id = new MultiDictionary<int, obj_buff>();

	/// <summary>
	/// Scratch list shared by the removal methods, each of which clears it before and after use.
	/// </summary>
	List<obj_buff> _lst_temp_buff = new List<obj_buff>();
	private List<obj_buff> _lst_del_buff = new List<obj_buff>();
	public List<obj_buff> _lst_apply_buff = new List<obj_buff>();
	public void remove_buff_all()
	{
		// Destroys every buff object and empties all four indexes and both pending target queues,
		// without force_stop or any stat rebuild. rebuild_buff follows it with a full rebuild.
		_lst_temp_buff.Clear();

		foreach(int key in _mdic_buff_id.Keys)
		{
			List<obj_buff> lst_buff_id = _mdic_buff_id[key];
			foreach(obj_buff buff in lst_buff_id)
			{
				if(null == buff)
					continue;

				_lst_temp_buff.Add(buff);
			}
		}

		foreach(obj_buff buff in _lst_temp_buff)
		{
			if(null == buff)
				continue;

			DestroyObject(buff.gameObject);
		}

		_lst_temp_buff.Clear();

        _mdic_buff_target.Clear();
        _mdic_buff_target_inst.Clear();
		_mdic_buff.Clear();
		_mdic_buff_duplex.Clear();
		_mdic_buff_id.Clear();
		_mdic_buff_push.Clear();
	}

    public bool _b_first_apply_skill = false;                                      // 최초 사용 여부

	public void remove_debuff_all()
	{
		// Removes every buff whose table type is DEBUFF.
		remove_buff_all_by_type(ZENVOVIA.e_buff_type.DEBUFF);
	}

	public void remove_buff_all_by_type(ZENVOVIA.e_buff_type p_type)
	{
		// Matches on the table type; each match is stopped, unindexed and its durability layer
		// rebuilt.
		_lst_temp_buff.Clear();

		foreach(int key in _mdic_buff_id.Keys)
		{
			List<obj_buff> lst_buff_id = _mdic_buff_id[key];
			foreach(obj_buff buff in lst_buff_id)
			{
				if(buff._info_buff.info_type == p_type)
					_lst_temp_buff.Add(buff);
			}
		}

		foreach(obj_buff buff in _lst_temp_buff)
		{	
			buff.force_stop();
			
			_mdic_buff_id.Remove(buff);
			_mdic_buff.Remove(buff);
			_mdic_buff_duplex.Remove(buff);
			_mdic_buff_push.Remove(buff);
			
			build_buff_by_info(buff._info_buff);
		}
		
		_lst_temp_buff.Clear();
	}
	
	public void begin_calc_buff()
	{
		// Calculation bracket: begin rebuilds the result, and end drops instant buffs.
		build_stat_result();
	}
	
	public void end_calc_buff()
	{
		remove_inst_buff();
	}

	public void build_buff_base_item_net()
	{
		// Item buffs from server data. Each target of the equipped non-default weapon is stamped
		// with this cid and handed to add_buff_target; a weapon matching the table's weapon set
		// adds the set's targets too. Every socket item then adds its targets.
		FenteRio.st_avatar st_avatar = get_st_avatar_in_user_info();
		if (st_avatar == null)
			return;

		if (st_avatar._st_equips == null)
			return;

		FenteRio.st_equips st_equips = get_st_equips();
		if (st_equips == null)
			return;

		info_avatar info_char = table_avatar.singleton.find_avatar(get_avatar_table_id());
		char_item equip_item = null;
		string account_id = get_user_aid();

		if (st_equips._weapon_st_item != null)
		{
			equip_item = mgr_inven.singleton.find_item(account_id, st_equips._weapon_st_item._id);
			if (equip_item != null && !equip_item.is_default_weapon())
			{
				info_item info_weapon = equip_item.get_item();
				// A weapon without item info ends the whole build, sockets included.
				if (info_weapon == null)
					return;

				for (int i = 0; i < info_weapon._lst_target.Count; i++)
				{
					// The table's target objects are stamped in place with this cid;
					// add_buff_target then stores or applies a copy.
					info_weapon._lst_target[i]._caster_cid = get_cid();
					add_buff_target(info_weapon._lst_target[i]);
				}

				if (info_char != null && info_weapon.info_id == info_char.info_weapon_set)
				{
					info_weapon_set_buff weapon_set_buff = table_item.singleton.find_weapon_set_buff(info_char.info_weapon_set);
					if (weapon_set_buff != null)
					{
						for (int i = 0; i < weapon_set_buff._lst_target.Count; i++)
						{
							weapon_set_buff._lst_target[i]._caster_cid = get_cid();
							add_buff_target(weapon_set_buff._lst_target[i]);
						}
					}
				}
			}
		}

		if (st_equips._sock_item_id_lst != null)
		{
			foreach (string sock_item_id in st_equips._sock_item_id_lst)
			{
				equip_item = mgr_inven.singleton.find_item(account_id, sock_item_id);
				if (equip_item == null)
					continue;

				info_item info_sock = equip_item.get_item();
				if (info_sock == null)
					continue;

				for (int i = 0; i < info_sock._lst_target.Count; i++)
				{
					info_sock._lst_target[i]._caster_cid = get_cid();
					add_buff_target(info_sock._lst_target[i]);
				}
			}
		}
	}

	public void build_buff_base_item()
	{
		// Item buffs from the weapon the model shows, with no server lookups. It uses the same
		// weapon and weapon-set rules as the server version, and socket items are not included.
		info_avatar info_char = table_avatar.singleton.find_avatar(get_avatar_table_id());
		char_item weapon_item = null;
		weapon_item = _cur_weapon_item;

		if (weapon_item != null && !weapon_item.is_default_weapon())
		{
			info_item info_weapon = weapon_item.get_item();
			if (info_weapon != null)
			{
				for (int i = 0; i < info_weapon._lst_target.Count; i++)
				{
					info_weapon._lst_target[i]._caster_cid = get_cid();
					add_buff_target(info_weapon._lst_target[i]);
				}
			}

			if (info_char != null && info_weapon.info_id == info_char.info_weapon_set)
			{
				info_weapon_set_buff weapon_set_buff = table_item.singleton.find_weapon_set_buff(info_char.info_weapon_set);
				if (weapon_set_buff != null)
				{
					for (int i = 0; i < weapon_set_buff._lst_target.Count; i++)
					{
						weapon_set_buff._lst_target[i]._caster_cid = get_cid();
						add_buff_target(weapon_set_buff._lst_target[i]);
					}
				}
			}
		}
	}

	public void rebuild_buff()
	{
		// Full rebuild order: drop every buff, rebuild base stats, add item buffs (from server
		// data only for the self avatar online, otherwise from the model's weapon), add skill
		// buffs, then compute the result and reset HP.
		remove_buff_all();
		build_stat_base();

		if (!mgr_network.singleton._b_single)
		{
			if (is_self())
			{
				build_buff_base_item_net();
			}
			else
			{
				build_buff_base_item();
			}
		}
		else
		{
			build_buff_base_item();
		}

		if (null != _skill)
		{
			_skill.rebuild_buff();
		}

		build_buff_result();
	}

	public Transform get_start_type(ZENVOVIA.e_skill_start p_type)
	{
		// Maps a start point to a transform. WEAPON prefers the weapon dummy's first effect dummy,
		// then its attachment. The hands use dummy 0 (right) or 1 (left) and prefer the
		// attachment. A missing dummy or an unknown type falls back to the body transform.
		if (p_type == ZENVOVIA.e_skill_start.AVA_BOT)
			return get_tf();

		if (p_type == ZENVOVIA.e_skill_start.AVA_TOP)
			return get_tf_ava_top();

		if (p_type == ZENVOVIA.e_skill_start.AVA_MID)
			return get_beaten();

		if (p_type == ZENVOVIA.e_skill_start.WEAPON)
		{
			obj_item weapon_dummy = get_dummy_item(0);
			if (null == weapon_dummy)
				return get_tf();

			if (null == weapon_dummy._attach)
				return weapon_dummy.gameObject.transform;

			GameObject effect_dummy = weapon_dummy.get_dummy(0);
			if (null != effect_dummy)
				return effect_dummy.transform;

			return weapon_dummy._attach.transform;
		}

		if (p_type == ZENVOVIA.e_skill_start.HAND_R)
		{
			obj_item right_dummy = get_dummy_item(0);
			if (null == right_dummy)
				return get_tf();

			if (null != right_dummy._attach)
				return right_dummy._attach.transform;

			return right_dummy.gameObject.transform;
		}

		if (p_type == ZENVOVIA.e_skill_start.HAND_L)
		{
			obj_item left_dummy = get_dummy_item(1);
			if (null == left_dummy)
				return get_tf();

			if (null != left_dummy._attach)
				return left_dummy._attach.transform;

			return left_dummy.gameObject.transform;
		}

		return get_tf();
	}


	public void remove_abnormal_buff()
	{
		// Stops and unindexes every abnormal buff without a stat rebuild, then clears the beaten
		// flags.
		List<obj_buff> temp = new List<obj_buff>();
		temp.Clear();
		foreach(int key in _mdic_buff_id.Keys)
		{
			List<obj_buff> lst_buff_id = _mdic_buff_id[key];
			foreach(obj_buff buff in lst_buff_id)
			{
				if(mgr_buff.singleton.is_abnormal(buff.get_buff_key()))
				{
					temp.Add(buff);
				}
			}
		}
		
		foreach(obj_buff buff in temp)
		{	
			buff.force_stop();
			
			_mdic_buff_id.Remove(buff);
			_mdic_buff.Remove(buff);
			_mdic_buff_duplex.Remove(buff);
			_mdic_buff_push.Remove(buff);
		}
		
		temp.Clear();

		if (_condition != null)
		    _condition.reset_beaten();
	}

	public void remove_abnormal_buff_skip_release(obj_buff p_buff)
	{
		// Stops every abnormal buff except p_buff through the skip-release variant; those buffs
		// stay in the indexes.
		List<obj_buff> temp = new List<obj_buff>();
		foreach (int key in _mdic_buff_id.Keys)
		{
			List<obj_buff> lst_buff_id = _mdic_buff_id[key];
			foreach (obj_buff buff in lst_buff_id)
			{
				if (mgr_buff.singleton.is_abnormal(buff.get_buff_key()))
				{
					temp.Add(buff);
				}
			}
		}
		
		foreach (obj_buff buff in temp)
		{
			if (p_buff == buff)
				continue;
			
			buff.force_stop_with_skip_release();
		}
		
		temp.Clear();

		if (_condition != null)
		    _condition.reset_beaten();
	}
	
	public void remove_buff_by_key(ZENVOVIA.e_buff p_buff_key)
	{
		// Removes every buff under the key and rebuilds each one's durability layer.
		List<obj_buff> temp = new List<obj_buff>();
		List<obj_buff> lst_buff_id = _mdic_buff_duplex[p_buff_key];
		
		foreach(obj_buff buff in lst_buff_id)
		{	
			temp.Add(buff);
		}
		
		foreach(obj_buff buff in temp)
		{	
			buff.force_stop();
			
			_mdic_buff_id.Remove(buff);
			_mdic_buff.Remove(buff);
			_mdic_buff_duplex.Remove(buff);
			_mdic_buff_push.Remove(buff);
			
			build_buff_by_info(buff._info_buff);
		}
		
		temp.Clear();
	}

	public void remove_buff(ZENVOVIA.e_buff p_buff_key, ZENVOVIA.e_buff_durable p_durable)
	{
		// Removes buffs of one key within one durability group only.
		List<obj_buff> temp = new List<obj_buff>();
		List<obj_buff> lst_buff_id = _mdic_buff[p_durable];
		
		foreach(obj_buff buff in lst_buff_id)
		{	
			if(buff.get_buff_key() == p_buff_key)
				temp.Add(buff);
		}
		
		foreach(obj_buff buff in temp)
		{	
			buff.force_stop();
			
			_mdic_buff_id.Remove(buff);
			_mdic_buff.Remove(buff);
			_mdic_buff_duplex.Remove(buff);
			_mdic_buff_push.Remove(buff);
			
			build_buff_by_info(buff._info_buff);
		}
		
		temp.Clear();
	}

    public void add_buff_res(ZENVOVIA.buff_target p_target, obj_buff p_buff)
    {
		// Indexes a buff object created elsewhere, skipping the probability, immunity and stacking
		// checks that add_buff makes.
		info_buff info_buff__used_to_create_buff = table_buff.singleton.find_buff(p_target._buff);
        if (info_buff__used_to_create_buff == null)
        {
            UnityEngine.Debug.Log(string.Format("---------> add_buff: failed: [{0} buff is not found", p_target._buff));
            return;
        }

        obj_buff next_buff = p_buff;
        if(null == next_buff)
            return;

        obj_container caster = mgr_obj.singleton.get_obj_by_cid(p_target._caster_cid);
        if(null != caster)
            next_buff._caster = caster;

        next_buff.set_buff(p_target, info_buff__used_to_create_buff, this);

		_mdic_buff_duplex.Add(info_buff__used_to_create_buff.info_key, next_buff);		
		_mdic_buff.Add(info_buff__used_to_create_buff.info_durable_type, next_buff);
		_mdic_buff_id.Add(p_target._buff, next_buff);
		_mdic_buff_push.Add(p_target._e_push, next_buff);

		build_buff_by_info(info_buff__used_to_create_buff);
    }

	public void add_buff_res_by_target( ZENVOVIA.buff_target p_target, 
	                                       obj_buff p_buff)
    {
		// Same as add_buff_res; the buff object comes from the caller.
		info_buff info_buff__used_to_create_buff = table_buff.singleton.find_buff(p_target._buff);
        if (info_buff__used_to_create_buff == null)
        {
            UnityEngine.Debug.Log(string.Format("---------> add_buff: failed: [{0} buff is not found", p_target._buff));
            return;
        }

        obj_buff next_buff = p_buff;
        if(null == next_buff)
            return;
		
		obj_container caster = mgr_obj.singleton.get_obj_by_cid(p_target._caster_cid);
		if(null != caster)
			next_buff._caster = caster;
		
		next_buff.set_buff(p_target, info_buff__used_to_create_buff, this);
		
		_mdic_buff_duplex.Add(info_buff__used_to_create_buff.info_key, next_buff);		
		_mdic_buff.Add(info_buff__used_to_create_buff.info_durable_type, next_buff);
		_mdic_buff_id.Add(p_target._buff, next_buff);
		_mdic_buff_push.Add(p_target._e_push, next_buff);
		
		build_buff_by_info(info_buff__used_to_create_buff);
    }

	public void add_buff_res_by_id(int p_buff_id, obj_container p_caster, obj_buff p_buff)
	{
		// Uses the buff's own skill level and does not index by push trigger.
		if (0 >= p_buff_id)
		{
			return;
		}
		info_buff info_buff__used_to_create_buff = table_buff.singleton.find_buff(p_buff_id);
		if (info_buff__used_to_create_buff == null)
		{
			UnityEngine.Debug.Log(string.Format("[{0}] ---------> add_buff : {1} buff is not found."
			                                    , get_avatar_table_id(), p_buff_id));
			return;
		}
		
		obj_buff next_buff = p_buff;
		if(null == next_buff)
			return;

		next_buff._caster = p_caster;
		next_buff.set_buff(info_buff__used_to_create_buff, this, p_buff._skill_level);
		
		_mdic_buff_duplex.Add(info_buff__used_to_create_buff.info_key, next_buff);		
		_mdic_buff.Add(info_buff__used_to_create_buff.info_durable_type, next_buff);
		_mdic_buff_id.Add(p_buff_id, next_buff);

		UnityEngine.Debug.Log(string.Format("[{0}][{1}] ---------> add_buff {2}, {3} : success."
											, get_avatar_table_id(), get_cid()
		                                    , info_buff__used_to_create_buff.info_id
		                                    , info_buff__used_to_create_buff.info_durable_type));
		
		build_buff_by_info(info_buff__used_to_create_buff);
	}

	public void set_active_buff_all(bool p_val)
	{
		// Shows or hides every indexed buff.
		foreach(int key in _mdic_buff_id.Keys)
		{
			List<obj_buff> lst_buff_id = _mdic_buff_id[key];
			foreach(obj_buff buff in lst_buff_id)
			{
				if(null == buff)
					continue;

				buff.set_active(p_val);
			}
		}
	}
	#endregion
    public void add_save_damage(int p_val)
    {
        // Running damage total; clear_save_damage resets it to 0.
        _save_damage += p_val;
    }
    public void clear_save_damage()
    {
        _save_damage = 0;
    }
    public int get_save_damage()
    {
        return _save_damage;
    }

	public int _save_damage = 0;
    public void calc_crusader_value()
    {
        // Records state for crusader mode: the active skill's current cost, and HP clamped to 0
        // through _crusader_max_hp after a full rebuild. A dead avatar records 0 for both.
        // Example: HP 1200 with a max of 1000 stores 1000.
        if (_skill._active != null)
            _crusader_cost = (int)_skill._active._current_cost;

        int save_hp = get_hp();
        build_stat_base();
        rebuild_buff();
        int max_hp = _crusader_max_hp;
        if (max_hp < save_hp)
        {
            save_hp = max_hp;
        }

        if (save_hp <= 0)
        {
            save_hp = 0;
        }
        _crusader_hp = save_hp;

        if (is_dead())
        {
            _crusader_cost = 0;
            _crusader_hp = 0;
        }
    }

	public info_enemy get_enemy_data()
	{
		return _char.get_enemy_data();
	}

	public int _crusader_max_hp = 0;
	public int _crusader_hp = 0;


	public int _crusader_cost = 0;

	public bool _skip_remove = false;
	
	public StateID _next_ai_state = StateID.NullStateID;

	public void process_test()
	{
		// Inspector test flags; each hook runs once and clears its flag.
		test_resurgent();
		test_heal();
		test_enemy();
		test_enemy_ai();
	}
	
	public bool _test_resurgent = false;

	public void test_resurgent()
	{
		if(!_test_resurgent)
			return;

		
		// Kills the avatar as a friend to test the resurrection path.
		set_hp(0);
		set_friend(e_friendship._e_friend);
		change_state_ai(StateID.ai_dead);
		_test_resurgent = false;
	}


	public bool _test_heal = false;
	
	public void test_heal()
	{
		if(!_test_heal)
			return;
		
		set_hp(10);
		
		set_friend(e_friendship._e_friend);
		_test_heal = false;
	}


	public bool _test_enemy = false;
	
	public void test_enemy()
	{
		if(!_test_enemy)
			return;
		
		// Turns the avatar into an enemy with freshly built stats.
		build_stat_base();
		build_buff_result();
		set_friend(e_friendship._e_enemy);
		_test_enemy = false;
	}


	public bool _test_enemy_ai = false;
	
	public void test_enemy_ai()
	{
		if(!_test_enemy_ai)
			return;
		
		build_stat_base();
		build_buff_result();
		set_friend(e_friendship._e_enemy);

        change_state_ai(StateID.ai_targeting);
		_test_enemy_ai = false;
	}

	public void change_weapon(char_item p_item)
	{
        // Releases the old item's generated id when it has no db id, records the new item, copies
        // a positive item id into storage, and queues the model swap for Update. A null item only
        // unequips. The skill component is told the new weapon type.
        obj_buff buff = null;
        info_item item = null;

        if (_cur_weapon_item != null)
        {
			if (string.IsNullOrEmpty((_cur_weapon_item.get_db_id())))
			{
				if (mgr_inven.singleton != null)
				{
					mgr_inven.singleton._gen_id_item.return_id(_cur_weapon_item.get_id());
				}
			}
            _cur_weapon_item = null;
        }
        
        if (p_item == null)
            return;

		_cur_weapon_item = p_item;
		if (0 < p_item.get_item_id())
		{
			_char._weapon = p_item.get_item_id();
		}

		_b_change_weapon = true;

		if(null != _skill)
		{
			_skill.change_weapon(_cur_weapon_item.get_type());
		}
	}
	
	public void set_next_ai_state(StateID p_stateid)
	{
		// While a skill is in use the new state waits; otherwise it applies at once.
		_next_ai_state = p_stateid;
		if(!is_use_skill())
		{		
			process_next_ai_state();
		}
	}
	
	public bool process_next_ai_state()
	{
		// Clears the target, releasing its attack lock, before switching.
		if(_next_ai_state == StateID.NullStateID)
			return false;
		
		set_target(null);
		change_state_ai(_next_ai_state);
		_next_ai_state = StateID.NullStateID;
		return true;
	}
	
	public Vector3 _v_move_target_pos = Vector3.zero;

	public void set_move_target_pos(Vector3 p_pos)
	{
		_v_move_target_pos = p_pos;
	}
	
	public Vector3 get_move_target_pos()
	{
		return _v_move_target_pos;
	}

	
	public float calc_target_dist(Vector3 p_pos)
	{
		// Distance from p_pos to the stored move target.
		return (_v_move_target_pos - p_pos).magnitude;
	}

	public bool is_beaten()
	{
		if(null == _condition)
			return false;
		
		return _condition.is_beaten();
	}
	
	public bool is_enable_beaten()
	{
		if(null == _condition)
			return false;
		
		return _condition.is_enable_beaten();
	}
	
	public bool is_invincibility()
	{
		// In preview attack mode nothing counts as invincible.
		if (mgr_blackboard.singleton.is_preview())
		{
			if (mgr_blackboard.singleton._b_preview_atk)
			{
				return false;
			}
		}
		
		
		if(null == _condition)
			return false;
		
		return _condition._b_invincibility;
	}
	
	public void reset_beaten()
	{
		if(null == _condition)
			return;
		
		_condition.reset_beaten();
	}
	
	public void set_dead(bool p_val)
	{
		// Dying leaves the skill camera, hides the selection marks and UI, resumes paused
		// animation, and restores alpha and colour. Reviving shows the shadow, dummies, marks and
		// UI. Both paths clear the beaten flags and set the condition's dead flag.
		_b_dead = p_val;
		
		if(_b_dead)
		{
			if(_b_dm_camera)
			{
				callback_change_skill_cam(false);
			}
			
			if (get_friend_ship() == e_friendship._e_enemy)
			{
				active_sel_enemy(false);
			}
			else if (get_friend_ship() == e_friendship._e_friend)
			{
				if(null != _mark_player)
					_mark_player.SetActive(false);
			}
			
			if (null != _sel_player)
				_sel_player.SetActive(false);
			
			active_ui_info(false);

			resume_animation();

			if(null != _avatar)
			{
				_avatar.request_alpha_reest(0.1f, null);
				_avatar.return_orig_color();
			}
		}
		else
		{
			set_shadow(true);
			set_active_all_dummy(true);
			
			if (get_friend_ship() == e_friendship._e_enemy)
			{
				active_sel_enemy(true);
			}
			else if (get_friend_ship() == e_friendship._e_friend)
			{
				if(null != _mark_player)
					_mark_player.SetActive(true);
			}


			active_ui_info(true);
		}
		
		if(null == _condition)
			return;
		
		_condition.reset_beaten();
		_condition._b_dead = p_val;
	}
	
	
	public void set_beaten(bool p_val)
	{
		if(null == _condition)
			return;
		
		_condition._b_beaten = p_val;
	}
	
	/// <summary>
	/// Each of these condition setters calls reset_beaten before setting its own flag.
	/// </summary>
	public void set_knockback(bool p_val)
	{
		if(null == _condition)
			return;
		
		_condition.reset_beaten();
		_condition._b_knockback = p_val;	
	}
	
	public void set_knockdown(bool p_val)
	{
		if(null == _condition)
			return;
		
		_condition.reset_beaten();
		_condition._b_knockdown = p_val;	
	}
	
	public void set_stun(bool p_val)
	{
		if(null == _condition)
			return;
		
		_condition.reset_beaten();
		_condition._b_stun = p_val;	
	}
	
	public void set_critical(bool p_val)
	{
		if(null == _condition)
			return;
		
		_condition.reset_beaten();
		_condition._b_critical = p_val;	
	}
	
	public void set_freeze(bool p_val)
	{
		if(null == _condition)
			return;
		
		_condition.reset_beaten();
		_condition._b_freeze = p_val;	
	}
	
	public void set_invincibility(bool p_val)
	{
		// Before loading, the value is kept in _b_invincibility for load_avatar to pass on.
		if(null == _condition)
		{
			_b_invincibility = p_val;
			return;
		}
		
		_condition._b_invincibility = p_val;	
	}
	
	
	public void set_blind(bool p_val)
	{
		if(null == _condition)
			return;
		
		_condition.reset_beaten();
		_condition._b_blind = p_val;	
	}
	
	public void set_silence(bool p_val)
	{
		if(null == _condition)
			return;
		
		_condition.reset_beaten();
		_condition._b_silence = p_val;	
	}
	
	public void set_petrify(bool p_val)
	{
		if(null == _condition)
			return;
		
		_condition.reset_beaten();
		_condition._b_petrify = p_val;	
	}
	
	public void set_electricshock(bool p_val)
	{
		if(null == _condition)
			return;
		
		_condition.reset_beaten();
		_condition._b_electricshock = p_val;	
	}

	public bool is_apply_abnormal(ZENVOVIA.e_buff p_key)
	{
		// Without a condition every abnormal key counts as applied.
		if(null == _condition)
			return true;
		
		return _condition.is_apply_abnormal(p_key);
	}

	public void calc_hp_from_fightback_dam(int p_damage)
	{
		if(null == _stat)
			return;

		_stat.calc_hp_from_fightback_dam(p_damage);
	}

	public void request_ui_info_hp(float p_val)
	{
		if(null == _avatar)
			return;

		_avatar.request_ui_info_hp(p_val);
	}

	public trigger_skill _trigger_skill = null;

	public trigger_skill get_save_trigger_skill()
	{
		return _trigger_skill;
	}

	public void copy_trigger_skill_by_apply_skill()
	{
		_trigger_skill.reset_info();

		if(null == _skill)
			return;

		_skill.copy_trigger_skill_by_apply_skill(_trigger_skill, this, get_target());
	}


	public void remove_agro_info_full(int p_cid)
	{
		if(null == _agro)
			return;
		
		_agro.remove_agro_info_full(p_cid);
	}


	public void change_state(StateID p_id, query_empty p_callback)
	{
		if(null == _avatar)
			return;
		
		_avatar.change_state(p_id, p_callback);
	}

	public void change_state_ai(StateID p_id, query_empty p_callback)
	{
		if(null == _avatar)
			return;
		
		_avatar.change_state_ai(p_id, p_callback);
	}

	public bool _b_resurgent = false;
	public int _resurgent_hp = 0;

	public void set_resurgent(bool p_val, int p_hp)
	{
		// Only records the flag and HP; apply_resurgent acts on them.
		Debug.Log(string.Format("-------------> obj_container set_resurgent {0}, {1}"
		                        , p_val, p_hp));

		_b_resurgent = p_val;
		_resurgent_hp = p_hp;
	}

	public bool is_resurgent()
	{
		return _b_resurgent;
	}

	public void apply_resurgent()
	{
		// Does nothing when already resurging. It makes the avatar invincible, sets
		// finish_resurgent as the one-shot callback, enters ai_resurgent, and reports enemy
		// revivals to quests.
		if(null == _avatar)
			return;

		UnityEngine.Debug.Log(string.Format("###################### apply_resurgent cid {0}", get_cid()));
		
		
		if(get_cur_ai_state_id() == StateID.ai_resurgent)
		{
			return;
		}			
		
		set_invincibility(true);
		
		
        set_callback(new query_empty(finish_resurgent));
        
        change_state_ai(StateID.ai_resurgent);     
        set_active_all_dummy(true);

        if (_char._b_enemy)
        {
            if (null != mgr_quest.singleton)
            {
                mgr_quest.singleton.calc_perform_resurgent(get_friend_ship(), e_qt_condi._e_hunt, _char._id, 1);
            }
        }
	}

	public void finish_resurgent()
	{
		// reset_info revives and rebuilds stats first, so set_hp then applies the saved revive HP
		// on top of the reset values.
		set_invincibility(false);
		_b_resurgent = false;
        reset_info();

        set_hp(_resurgent_hp);

		active_ui_info(true);
		_b_resurgent = false;
		_resurgent_hp = 0;
		change_state_ai(StateID.ai_targeting);
	}

	public void set_current_ani_speed(float p_speed)
	{
		if(null == _avatar)
			return;
		
		_avatar.set_current_ani_speed(p_speed);
	}
	public float get_current_ani_speed()
	{
		if(null == _avatar)
			return 0f;
		
		return _avatar.get_current_ani_speed();
	}

	public float get_current_ani_length()
	{
		// Without a model, the rotation-skill time stands in for the clip length.
		if(null == _avatar)
			return get_time_expire_rot_skill();
		
		return _avatar.get_current_ani_length();
	}

	public float get_active_skill_ani_length()
	{
		// Length of the active skill's action clip.
		int idx = get_ani_active_skill(e_skill_ani._e_action);

		if(null == _avatar)
			return get_time_expire_rot_skill();
		
		return _avatar.get_ani_length(e_anim._e_action, idx);
	}

	public float get_ani_length(e_anim p_anim, int p_idx)
	{
		if(_avatar == null)
			return 0.0f;

		return _avatar.get_ani_length(p_anim, p_idx);
	}
	public bool is_exist_ani(e_anim p_anim, int p_idx = 0)
	{
		if(null == _avatar)
			return false;
		
		return _avatar.is_exist_ani(p_anim, p_idx);
	}

	public GameObject _shadow = null;

	public void set_shadow(bool p_val)
	{
		if(_shadow != null)
		{
			_shadow.SetActive(p_val);
		}
	}



	public UnityEngine.GameObject _portrait_cam = null;
	public Transform _prod_look_target = null;
	public GameObject _prod_skill_ani = null;

	
	public GameObject get_dlg_portrait()
	{
		// Same indexing as the preview cameras; get_dlg_portrait_fov gives 45 when the list or the
		// camera is missing.
		int type = _char.get_portrait_type();
		if(_lst_portrait_type.Count == 0
		   || _lst_portrait_type.Count <= type)
			return null;
		
		return _lst_portrait_type[type];
	}
	
	public Transform get_dlg_portrait_tf()
	{            
		int type = _char.get_portrait_type();
		
		if(_lst_portrait_type.Count == 0
		   || _lst_portrait_type.Count <= type)
			return null;
		
		return _lst_portrait_type[type].transform;
	}
	

	public float get_dlg_portrait_fov()
	{
		int type = _char.get_portrait_type();
		if(_lst_portrait_type.Count == 0
		   || _lst_portrait_type.Count <= type)
			return 45.0f;
		
		GameObject lc_cam = _lst_portrait_type[type];
		if(null == lc_cam)
			return 45.0f;
		
		Camera cam = lc_cam.GetComponent<Camera>();
		if(null == cam)
			return 45.0f;
		
		return cam.fieldOfView;

	}

	public AnimationClip get_ani_clip(e_anim p_anim, int p_idx)
	{
		if(_avatar == null)
			return null;
		
		return _avatar.get_ani_clip(p_anim, p_idx);
	}

	public bool is_finish(AnimationClip p_clip)
	{
		if(null == _avatar)
			return true;

		return _avatar.is_finish(p_clip);
	}

	public void set_rim_color(Color p_color)
	{
		if(null == _avatar)
			return;

		_avatar.set_rim_color(p_color);
	}

	public void set_rim_alpha(float p_alpha)
	{
		if(null == _avatar)
			return;
		
		_avatar.set_rim_alpha(p_alpha);
	}

	public void return_rim_color()
	{
		if(null == _avatar)
			return;
		
		_avatar.return_rim_color();
	}

	public obj_targeting _targeting = null;
	public obj_targeting get_targeting()
	{
		if(null == _targeting)
			return null;
		
		return _targeting;
	}
	

	public bool select_target()
	{
		// Writes the targeting result straight into the condition without an attack lock; false
		// when nothing is targeted.
		obj_container con = _targeting.get_target();
		
		if(null != _condition)
		{
			_condition._con_target = con;
		}

		if(null == con)
		{
			return false;
		}

		return true;
	}

	public void set_active_targeting(bool p_b_val)
	{
		if (null == _targeting)
			return ;
		
		_targeting.gameObject.SetActive(p_b_val);
	}

	public void clear_target()
	{
		// Clears both the locked target and the manual pick.
		set_target(null);
		set_manual_target(null);
	}

	public bool check_dist_selected_skill(obj_container p_target, char_skill p_skill)
	{
		if(null == _skill)
			return false;
		
		return _skill.check_dist_selected_skill(p_target, p_skill);
	}

	public bool check_dist_selected_skill(obj_container p_target)
	{
		if(null == _skill)
			return false;
		
		return _skill.check_dist_selected_skill(p_target);
	}


	public bool is_enable_seleced_skill()
	{
		if(null == _skill)
			return false;
		
		return _skill.is_enable_seleced_skill();
	}
	
	public bool is_active_skill(char_skill p_skill)
	{
		if(null == _skill)
			return false;
		
		return _skill.is_active_skill(p_skill);
	}

	public bool is_active_skill_except_assistant(char_skill p_skill)
    {
        // CHECK basic condition
        bool is_dlg = true;
        // The friend check is skipped when skill cooldown mode is on or the panel is pvp, team
        // pvp, crusader or personal siege; otherwise non-friends are refused. The scene skill
        // effect switch must also be on.
        if (mgr_obj.singleton._b_skill_cool_time)
        {
            is_dlg = false;
        }

        // CHECK temporary condition
        ui_panel_info ui_pl_info = mgr_blackboard.singleton._save_pl_info;

        if (null != ui_pl_info)
        {
			if(ui_pl_info._e_type == ui_panel_info.e_type._pvp 
			   || ui_pl_info._e_type == ui_panel_info.e_type._tpvp
			   || ui_pl_info._e_type == ui_panel_info.e_type._crusader
               || ui_pl_info._e_type == ui_panel_info.e_type._personal_siege)
            {
				is_dlg = false;
            }
        }

        // CHECK FRIEND
		if(is_dlg)
        {
			if (get_friend_ship() != e_friendship._e_friend)
            {
                return false;
            }
        }

        // CHECK enable skill 
		if (!Constant.OnWorking._scene_skill_effect)
			return false;

		if(null == _skill)
			return false;
		
		return _skill.is_active_skill_except_assistant(p_skill);
    }

	public void clear_skill_value()
	{
		set_target(null);
		set_manual_skill(null);
	}


	public void set_ai_info(string p_info)
	{
		// Debug label: it is enabled on first use and shows p_info.
		if (null == _avatar)
			return;
		
		if (null == _avatar._ui_char)
			return;

		if(null == _avatar._ui_char._lbl_ai_info)
			return;

		if(!_avatar._ui_char._lbl_ai_info.enabled)
			_avatar._ui_char._lbl_ai_info.enabled = true;

		_avatar._ui_char._lbl_ai_info.text = p_info;
	}

	public List<UnityEngine.GameObject> _lst_portrait_type = new List<UnityEngine.GameObject>();
	public List<UnityEngine.GameObject> _lst_preview_cam_type = new List<UnityEngine.GameObject>();
	
	public List<Transform> _lst_prod_cam = new List<Transform>();
	public List<Transform> _lst_prod_target = new List<Transform>();
	
	public List< obj_container > _lst_prod_skill = new List< obj_container >();

	public bool _save_select = false;
	public float _save_time_scale = 1f;
	public float _t_blend = 1f;
	public Vector3 _v_dir_dead = Vector3.up;
	private Vector3 _bound_ext = Vector3.one;
	public float _ctl_radius_rate = 1.5f;
	
	public GameObject get_cam_prod_skill(int p_idx)
	{
		return null;
	}

	public int get_cam_prod_skill_cnt()
	{
		return _lst_prod_cam.Count;
	}


	public Transform get_cam_prod_skill_tf(int p_idx)
	{
		if(_lst_prod_cam.Count == 0
		   || _lst_prod_cam.Count <= p_idx)
			return null;
		
		return _lst_prod_cam[p_idx];
	}
	
	public GameObject get_cam_prod_skill_ani()
	{
		return _prod_skill_ani;
	}
	
	
	public void begin_pd_skill_info()
	{
		// Hides the HUD at the start of a skill production; end_pd_skill_info shows it again
		// unless this avatar is dead.
		_save_select = false;

		mgr_gui.singleton.active_hud_for_pd(false);
	}
	
	public void end_pd_skill_info()
	{
		if(is_dead())
            return;
		
		_save_select = false;
		
		mgr_gui.singleton.active_hud_for_pd(true);
	}
	
	public void waiting_production_skill()
	{
		// Detaches the camera's arrival callback, then waits on the production lock for the
		// blackboard's wait time before finish_production_skill runs.
		production_lock prod_lock = mgr_blackboard.singleton._prod_lock;
		
		dh_camera dh_cam = mgr_loader.singleton._dh_cam;
		if(null != dh_cam)
		{
			dh_cam._cb_arrive = null;
		}
		
		prod_lock.waiting_production(this, mgr_blackboard.singleton._t_prod_skill_wait, finish_production_skill);
	}
	
	public void finish_production_skill()
	{
		production_lock prod_lock = mgr_blackboard.singleton._prod_lock;
		// Ignored when the lock is no longer held.
		if(!prod_lock.is_lock())
			return;
		
		dh_camera dh_cam = mgr_loader.singleton._dh_cam;
		if(null != dh_cam)
		{
			dh_cam._b_prod_skill = false;
			dh_cam.force_switch_save_info(null);
		}
		
		mgr_blackboard.singleton.request_finish_pd_skill();
	}

	public void set_active_all_dummy(bool p_val)
	{
		if(null == _avatar)
			return;
		
		 _avatar.set_active_all_dummy(p_val);
	}
	public bool _b_hide_weapon = false;

	public void set_active_weapon_dummy(bool p_val)
	{
		if (null == _avatar)
			return;

		if (p_val)
		{
			_b_hide_weapon = true;
		}
		else
		{
			_b_hide_weapon = false;
		}

		_avatar.set_active_weapon_dummy(p_val);
	}

	public void return_hide_weapon()
	{
		if (_b_hide_weapon)
		{
			set_active_weapon_dummy(true);
		}

		_b_hide_weapon = false;
	}
	
	public void set_active_add_dummy(bool p_val)
	{
		if(null == _avatar)
			return;
		
		_avatar.set_active_add_dummy(p_val);
	}

	public void set_pd_skill_active(bool p_val)
	{
		// A dead avatar only hides its UI. If the avatar was running, run is entered again after
		// reactivation.
		if(is_dead())
		{			
			active_ui_info(false);
			return;
		}
		
		active_ui_info(p_val);
		
		gameObject.SetActive(p_val);
		
		if(get_cur_state_id() == StateID.run)
		{
			change_state(StateID.run);
		}
	}
	
	// 서버 전용 스킬
	public void set_process_external_skill(bool p_val)
	{
		if(_skill == null)
			return;
		
		// Marks skills as driven by the server; process_external_skill advances them.
		_skill._b_external = p_val;
	}
	
	public void process_external_skill(float p_delta)
	{
		if(_skill == null)
			return;
		
		_skill.process_external(p_delta);
	}
	
	
	// true : 선택한 스킬에 대한 타겟을 다시 계산 안함
	bool _b_ignore_pd_prob = false;

	public void set_skill_ignore_pd_prob(bool p_val)
	{
		_b_ignore_pd_prob = p_val;
	}

	public bool is_skill_prod_by_probability()
	{
		// The ignore flag is a one-shot override used up here. Otherwise this is true only when
		// input has selected this character alone and is not in delay-select.
		if(_b_ignore_pd_prob)
		{
			_b_ignore_pd_prob = false;
			return true;
		}

		if (mgr_input.singleton.is_select_all())
			return false;

		if(!mgr_input.singleton.is_selectecd_char(this))
			return false;
		
		if(mgr_input.singleton.is_delay_select())
			return false;
		
		return true;
	}

    public bool is_knockback_by_probability()
    {
		return true;
    }

	public float _save_ani = 1f;
	public void stop_animation()
	{
		// Saves the speed and sets it to 0; release_animation restores it. Two stops in a row save
		// 0.
		if(null == _avatar)
			return;
		
		_save_ani = _avatar.get_current_ani_speed();
		_avatar.set_current_ani_speed(0f);
	}
	
	public void release_animation()
	{
		if(null == _avatar)
			return;
		
		_avatar.set_current_ani_speed(_save_ani);
	}

	public void apply_group_cool_active_skill()
	{
		if(null == _skill)
			return;

		_skill.apply_group_cool_active_skill();
	}

	public bool play_ani(string p_clip_name, WrapMode p_mode, float p_speed)
	{		
		if(null == _avatar)
			return false;
		
		return _avatar.play_ani(p_clip_name, p_mode, p_speed);
	}
	
	public void stop_ani(string p_clip_name)
	{		
		if(null == _avatar)
			return;
		
		_avatar.stop_ani(p_clip_name);
	}

	public void calc_level_by_storage_exp()
	{
		// Uses exp type 0 rather than the storage's exp type.
		int current_level = util_avatar_stat.calculate_level(_char._exp, 0);
        _char._lvl_char = current_level;
	}

	public int _qt_team = -1;

	public void set_qt_team(int p_idx)
	{
		_qt_team = p_idx;
	}

	public int get_qt_team()
	{
		return _qt_team;
	}

	public void set_enemy_some_info(int p_enemy_some_info)
	{
		_enemy_some_info = p_enemy_some_info;
	}

	public int get_enemy_some_info()
	{
		return _enemy_some_info;
	}

	public void request_skill_update(bool p_val)
	{
		if(null == _skill)
			return;
		
		_skill.request_update(p_val);
	}

	public float _t_expire_dead = 10f;

	public float get_expire_dead()
	{
		return _t_expire_dead;
	}

	private Vector3 _v_def_size = Vector3.one;
	private bool _b_def_size = false;

	public void set_scale(float p_val)
	{
		// The first scale call records the prefab's local scale as the base, so later calls scale
		// from that base instead of compounding. Example: base 1 and 1.5 give 1.5; a later call
		// with 2 gives 2, not 3.
		if(!_b_def_size)
		{
			_v_def_size = transform.localScale;
			_b_def_size = true;
		}

		Vector3 v = _v_def_size;
		transform.localScale = v * p_val;

		calc_scale_attack_lock();
	}
	

	public float _add_size = 1f;
	private bool _b_add_size = false;
	public void set_scale_add(float p_val)
	{
		// Only queues the size; Update applies it after loading through calc_scale_add.
		_add_size = p_val;
		_b_add_size = true;

		if(!_b_def_size)
		{
			_v_def_size = transform.localScale;
			_b_def_size = true;
		}
	}

	public void calc_scale_add(float p_val)
	{
		_b_add_size = false;

		if(!_b_def_size)
		{
			_v_def_size = transform.localScale;
			_b_def_size = true;
		}

		transform.localScale = _v_def_size * _add_size;

		calc_scale_attack_lock();
	}

	public obj_attack_lock _attack_lock = null;

	public void calc_scale_attack_lock()
	{
		// The lock child gets the reciprocal of the parent's scale. Example: parent scale 2 gives
		// the child 0.5, keeping the lock at world size 1.
		if(null == _attack_lock)
			return;
		
		Vector3 size = gameObject.transform.localScale;
		
		Vector3 v = Vector3.one;
		v.x = 1.0f/size.x;
		v.y = 1.0f/size.y;
		v.z = 1.0f/size.z;

		_attack_lock.transform.localScale = v;
	}

	public atk_lock get_lock_by_con(obj_container p_con)
	{
		if(null == _attack_lock)
			return null;
		
		return _attack_lock.get_lock_by_con(p_con);
	}

	public atk_lock request_lock(obj_container p_con)
	{
		if(null == _attack_lock)
			return null;
		
		return _attack_lock.request_lock(p_con);
	}

	public atk_lock is_enable_lock(obj_container p_con)
	{
		if(null == _attack_lock)
			return null;
		
		return _attack_lock.is_enable_lock(p_con);
	}

	public void release_lock(obj_container p_con)
	{
		if(null == _attack_lock)
			return;
		
		_attack_lock.release_lock(p_con);
	}

	public void release_lock_all()
	{
		if(null == _attack_lock)
			return;
		
		_attack_lock.release_lock_all();
	}

	public int _ava_slot_index = -1;

	public void set_ava_slot_index(int p_idx)
	{
		_ava_slot_index = p_idx;
	}

	public int get_ava_slot_index()
	{
		return _ava_slot_index;
	}

	public GameObject _select_all_mark = null;
	
	public void active_sel_all_mark(bool p_val)
	{
		if(null == _select_all_mark)
			return;
		
		_select_all_mark.SetActive(p_val);
	}

	public bool is_enable_skill(char_skill p_skill)
	{
		if(null == _skill)
			return false;
		
		return _skill.is_enable_skill(p_skill);
	}


	public bool is_enable_skill_mt(char_skill p_skill)
	{
		if(null == _skill)
			return false;
		
		if(null != _condition)
		{
			if(_condition.is_abnormal())
				return false;
		}

		return _skill.is_enable_skill_mt(p_skill);
	}
	
	public bool is_enable_skill_mt_test(char_skill p_skill)
	{
		if(null == _skill)
			return false;
		
		return _skill.is_enable_skill_mt_test(p_skill);
	}


	public bool is_enable_skill_mt_ignor_btn(char_skill p_skill)
	{
		if(null == _skill)
			return false;
		
		return _skill.is_enable_skill_mt(p_skill);
	}

	public void apply_skill_instance(char_skill p_skill)
	{
		if(_skill == null)
			return;
		
		_skill.apply_skill_instance(p_skill);
	}

	public GameObject get_bone(int p_idx)
	{
		if(_avatar == null)
			return null;
		
		if(_avatar._lst_bone.Count == 0
		   || _avatar._lst_bone.Count <= p_idx)
			return null;

		return _avatar._lst_bone[p_idx];
	}

	public void set_active_skill_cost(int p_cost)
	{
        if(null == _skill)
            return;
		if(_skill._active == null)
			return;

		_skill._active.set_skill_cost(p_cost);
	}
	
	public int _respawn_group = -1;
	public int _respawn_slot = -1;
	
	public void set_respawn_info(int p_group, int p_slot)
	{
		_respawn_group = p_group;
		_respawn_slot = p_slot;
	}
	
	public float get_radius_with_scale()
	{
		// Scales the radius by the X scale alone.
		float rad = get_radius();

		Vector3 v = _tf_obj.localScale;

		return rad* v.x;
	}

	public void apply_dead(obj_container p_caster)
	{
		// Nothing happens without a quest manager or in preview. Enemies killed by a friend may
		// drop rewards, and every enemy death counts toward hunt quests. Friends leave the siege
		// list. The dead AI state comes last.
		if (null == mgr_quest.singleton)
		{
			return;
		}

		if (mgr_blackboard.singleton.is_preview())
		{
			return;
		}
		
        if (_char._b_enemy)
        {
			if( null != p_caster
				&& p_caster.get_friend_ship() == e_friendship._e_friend)
			{
				info_enemy enemy = _char._enemy;
				if( enemy != null)
				{
					mgr_quest.singleton.calc_drop_reward( this );
				}
			}
            mgr_quest.singleton.calc_perform(get_friend_ship(), e_qt_condi._e_hunt, _char._id, 1);
        }

		if (get_friend_ship() == e_friendship._e_friend)
		{
			mgr_loader.singleton.remove_obj_from_siege(this);
		}

        change_state_ai(StateID.ai_dead);
	}
	
	public void process_dm_camera()
	{
		// Refreshes the HUD each frame while the skill camera is on.
		if(!is_dm_camera())
			return;
		
		if(null != mgr_gui.singleton)
		{
			mgr_gui.singleton.update_hud();
		}
	}
	
	public bool _b_dm_camera = false;
	
	public void set_dm_camera(bool p_val)
	{
		// Turning the camera on locks production alpha, gathers every living character into
		// _lst_prod_skill and hides their HUD. Turning it off resets the lock and restores that
		// same list. Turning it off when it is already off does nothing.
		if(_avatar == null)
			return;
		
		if(_avatar._dm_camera == null)
			return;
		
		if(!p_val && !_b_dm_camera)
			return;
		
		_b_dm_camera = p_val;
		
		if(p_val)
		{
			mgr_blackboard.singleton._pd_lock_alpha.lock_production(this);
			
			_lst_prod_skill.Clear();
			bool ret_prod = mgr_obj.singleton.get_list_char_no_dead(ref _lst_prod_skill);
			if(ret_prod)
			{
				foreach(obj_container prod_con in _lst_prod_skill)
				{
					if(null == prod_con)
						continue;
					
					prod_con.begin_pd_skill_info();
				}
			}
			
			callback_change_skill_cam(p_val);
		}
		else
		{
			mgr_blackboard.singleton._pd_lock_alpha.reset();
			
			foreach(obj_container prod_con in _lst_prod_skill)
			{
				if(null == prod_con)
					continue;
				
				prod_con.end_pd_skill_info();
			}

			callback_change_skill_cam(p_val);
		}
	}
	
	public bool is_dm_camera()
	{
		return _b_dm_camera;
	}

	public void callback_change_skill_cam(bool p_val)
	{
		// Enables or disables the avatar's skill camera and its object. When turning off, the main
		// camera moves back to the look point's position and target, and input returns to the main
		// camera. When turning on, input uses the skill camera and every listed character hides
		// its HUD again.
		if(_avatar == null)
			return;
		
		if(_avatar._dm_camera == null)
			return;
		
		_b_dm_camera = p_val;
		
		_avatar._dm_camera.gameObject.SetActive(p_val);
		_avatar._dm_camera.enabled = p_val;
		
		
		if(!p_val)
		{
			pd_look_game_point look_point = _avatar._dm_camera.GetComponent<pd_look_game_point>();
			if(null != look_point)
			{
				mgr_loader.singleton._dh_cam.force_swich_cam(look_point.gameObject.transform, look_point._tf_target.transform);
			}
			
			if(null != mgr_input.singleton)
			{
                mgr_input.singleton.return_main_camera();
			}
		}
		else
		{
			if(null != mgr_input.singleton)
			{
				mgr_input.singleton.change_main_camera(_avatar._dm_camera);
			}
			
			foreach(obj_container prod_con in _lst_prod_skill)
			{
				if(null == prod_con)
					continue;
				
				prod_con.begin_pd_skill_info();
			}
		}
	}

	public void stop_current_ani()
	{
		if(null == _avatar)
			return;
		
		_avatar.stop_current_ani();
	}
	
	public void play_current_ani()
	{
		if(null == _avatar)
			return;
		
		_avatar.play_current_ani();
	}
	
	public bool is_playing_current_ani()
	{
		if(null == _avatar)
			return false;
		
		return _avatar.is_playing_current_ani();
	}


	public void request_alpha(float p_time, query_empty p_query = null)
	{
		if(null == _avatar)
			return;
		
		_avatar.request_alpha(p_time, p_query);
	}
	
	public void request_dissolve(float p_time, query_empty p_query = null)
	{
		if(null == _avatar)
			return;
		
		_avatar.request_dissolve(p_time, p_query);
	}


	
	public void request_alpha_reest(float p_time, query_empty p_query = null)
	{
		if(null == _avatar)
			return;
		
		_avatar.request_alpha_reest(p_time, p_query);
	}

	public void request_alpha_reset()
	{
		if(null == _avatar)
			return;
		
		_avatar.request_alpha_reset();
	}
	
	public void request_matcolor_main(Color p_to, float p_time)
	{
		if(null == _avatar)
			return;
		
		_avatar.request_matcolor_main(p_to, p_time);
	}
	
	

    public void apply_skill_only_cool()
    {
		if(_skill == null)
			return;
		
		_skill.apply_skill_only_cool();
    }
    
    public void request_cast_time()
    {
		if(_skill == null)
			return;
		
		_skill.request_cast_time();
    }

	public void request_skill_wait(bool p_val)
	{
		if(_skill == null)
			return;
		
		_skill.request_skill_wait(p_val);
	}

	public void request_leader_skill(ZENVOVIA.e_buff_push p_push)
	{
		if(_skill == null)
			return;

		_skill.request_leader_skill(p_push);
	}

	public void request_set_skill(ZENVOVIA.e_buff_push p_push, info_skill p_info, int p_level)
	{
		if(_skill == null)
			return;
		
		_skill.request_set_skill(p_push, p_info, p_level);
	}

	public void request_quest_buff(ZENVOVIA.e_target p_type, ZENVOVIA.e_buff_push p_push, info_quest p_info)
	{
		// Each quest target is stamped with this cid; only targets for p_type are applied, and
		// only when their push trigger matches p_push.
		for(int i = 0; i < p_info._lst_target.Count; i++)
		{
			p_info._lst_target[i]._caster_cid = get_cid();
			if(p_info._lst_target[i]._e_target != p_type)
				continue;
			
			add_buff_target_by_quest(p_info._lst_target[i], p_push);
		}
	}

	public void clear_base_skill()
	{
		if(_skill == null)
			return;
		
		_skill.clear_base_skill();
	}

	public void request_return_mtl()
	{
		if(null == _avatar)
			return;

		_avatar.request_return_mtl();
	}
	
	public void request_game_mtl()
	{
		if(null == _avatar)
			return;
		
		_avatar.request_game_mtl();
	}

	public void add_buff_target(ZENVOVIA.buff_target p_target)
	{
		// Passive targets apply at once. Others are queued by push trigger until the matching
		// apply_buff_* call. A copy is stored, not the table entry.
		ZENVOVIA.buff_target target = new ZENVOVIA.buff_target();
		target.copy(p_target);

		
		if(target._e_push == ZENVOVIA.e_buff_push.PASSIVE)
		{
			add_buff(target);
			return;
		}

		_mdic_buff_target.Add(p_target._e_push, target);
	}

	public void add_buff_target_by_leader(ZENVOVIA.buff_target p_target, ZENVOVIA.e_buff_push p_push)
	{
		// Applied only when the target's push trigger matches; nothing is queued.
		ZENVOVIA.buff_target target = new ZENVOVIA.buff_target();
		target.copy(p_target);

		if(target._e_push == p_push)
		{
			add_buff(target);
		}
	}

	public void add_buff_target_by_set(ZENVOVIA.buff_target p_target, ZENVOVIA.e_buff_push p_push, int p_level)
	{
		// Like the leader version, but the copy also takes the set's skill level.
		ZENVOVIA.buff_target target = new ZENVOVIA.buff_target();
		target.copy(p_target);
		target._skill_level = p_level;
		
		if(target._e_push == p_push)
		{
			add_buff(target);
		}
	}

	public void add_buff_target_by_quest(ZENVOVIA.buff_target p_target, ZENVOVIA.e_buff_push p_push)
	{
		ZENVOVIA.buff_target target = new ZENVOVIA.buff_target();
		target.copy(p_target);
		
		if(target._e_push == p_push)
		{
			add_buff(target);
		}
	}
	
	/// <summary>
	/// Targets waiting for their push trigger; _mdic_buff_target_inst is a second queue drained the
	/// same way.
	/// </summary>
	MultiDictionary< ZENVOVIA.e_buff_push, ZENVOVIA.buff_target > _mdic_buff_target = new MultiDictionary< ZENVOVIA.e_buff_push, ZENVOVIA.buff_target >();
	MultiDictionary< ZENVOVIA.e_buff_push, ZENVOVIA.buff_target > _mdic_buff_target_inst = new MultiDictionary< ZENVOVIA.e_buff_push, ZENVOVIA.buff_target >();
	
	List< ZENVOVIA.buff_target > _lst_temp_buff_target = new List< ZENVOVIA.buff_target >();
	public void apply_buff_act_begin()
	{
		// Each apply_buff_* method applies every target for one trigger from both queues and then
		// removes them, so each queued target fires once. The removals wait until the loop ends,
		// so the list is not changed while it is enumerated.
		List<ZENVOVIA.buff_target> lst_target = _mdic_buff_target[ZENVOVIA.e_buff_push.ACT_BEGIN];
		_lst_temp_buff_target.Clear();
		foreach(ZENVOVIA.buff_target tg in lst_target)
		{
			add_buff(tg);
			_lst_temp_buff_target.Add(tg);
		}
		
		foreach(ZENVOVIA.buff_target tg in _lst_temp_buff_target)
		{
			_mdic_buff_target.Remove(tg);
		}


		lst_target = _mdic_buff_target_inst[ZENVOVIA.e_buff_push.ACT_BEGIN];
		_lst_temp_buff_target.Clear();
		foreach(ZENVOVIA.buff_target tg in lst_target)
		{
			add_buff(tg);
			_lst_temp_buff_target.Add(tg);
		}
		
		foreach(ZENVOVIA.buff_target tg in _lst_temp_buff_target)
		{
			_mdic_buff_target_inst.Remove(tg);
		}
		
		_lst_temp_buff_target.Clear();
	}

	public void apply_buff_act_end()
	{
		List<ZENVOVIA.buff_target> lst_target = _mdic_buff_target[ZENVOVIA.e_buff_push.ACT_END];
		_lst_temp_buff_target.Clear();
		foreach(ZENVOVIA.buff_target tg in lst_target)
		{
			add_buff(tg);
			_lst_temp_buff_target.Add(tg);
		}
		
		foreach(ZENVOVIA.buff_target tg in _lst_temp_buff_target)
		{
			_mdic_buff_target.Remove(tg);
		}

		lst_target = _mdic_buff_target_inst[ZENVOVIA.e_buff_push.ACT_END];
		_lst_temp_buff_target.Clear();
		foreach(ZENVOVIA.buff_target tg in lst_target)
		{
			add_buff(tg);
			_lst_temp_buff_target.Add(tg);
		}
		
		foreach(ZENVOVIA.buff_target tg in _lst_temp_buff_target)
		{
			_mdic_buff_target_inst.Remove(tg);
		}
		
		_lst_temp_buff_target.Clear();
	}

	public void apply_buff_stage_begin()
	{
		List<ZENVOVIA.buff_target> lst_target = _mdic_buff_target[ZENVOVIA.e_buff_push.STAGE_BEGIN];
		_lst_temp_buff_target.Clear();
		foreach(ZENVOVIA.buff_target tg in lst_target)
		{
			add_buff(tg);
			_lst_temp_buff_target.Add(tg);
		}
		
		foreach(ZENVOVIA.buff_target tg in _lst_temp_buff_target)
		{
			_mdic_buff_target.Remove(tg);
		}
		
		lst_target = _mdic_buff_target_inst[ZENVOVIA.e_buff_push.STAGE_BEGIN];
		_lst_temp_buff_target.Clear();
		foreach(ZENVOVIA.buff_target tg in lst_target)
		{
			add_buff(tg);
			_lst_temp_buff_target.Add(tg);
		}
		
		foreach(ZENVOVIA.buff_target tg in _lst_temp_buff_target)
		{
			_mdic_buff_target_inst.Remove(tg);
		}
		
		_lst_temp_buff_target.Clear();
	}

	public void apply_buff_stage_end()
	{
		List<ZENVOVIA.buff_target> lst_target = _mdic_buff_target[ZENVOVIA.e_buff_push.STAGE_END];
		_lst_temp_buff_target.Clear();
		foreach(ZENVOVIA.buff_target tg in lst_target)
		{
			add_buff(tg);
			_lst_temp_buff_target.Add(tg);
		}
		
		foreach(ZENVOVIA.buff_target tg in _lst_temp_buff_target)
		{
			_mdic_buff_target.Remove(tg);
		}
		
		lst_target = _mdic_buff_target_inst[ZENVOVIA.e_buff_push.STAGE_END];
		_lst_temp_buff_target.Clear();
		foreach(ZENVOVIA.buff_target tg in lst_target)
		{
			add_buff(tg);
			_lst_temp_buff_target.Add(tg);
		}
		
		foreach(ZENVOVIA.buff_target tg in _lst_temp_buff_target)
		{
			_mdic_buff_target_inst.Remove(tg);
		}
		
		_lst_temp_buff_target.Clear();
	}

	public void apply_buff_passive()
	{
		List<ZENVOVIA.buff_target> lst_target = _mdic_buff_target[ZENVOVIA.e_buff_push.PASSIVE];
		_lst_temp_buff_target.Clear();
		foreach(ZENVOVIA.buff_target tg in lst_target)
		{
			add_buff(tg);
			_lst_temp_buff_target.Add(tg);
		}
		
		foreach(ZENVOVIA.buff_target tg in _lst_temp_buff_target)
		{
			_mdic_buff_target.Remove(tg);
		}

		lst_target = _mdic_buff_target_inst[ZENVOVIA.e_buff_push.PASSIVE];
		_lst_temp_buff_target.Clear();
		foreach(ZENVOVIA.buff_target tg in lst_target)
		{
			add_buff(tg);
			_lst_temp_buff_target.Add(tg);
		}
		
		foreach(ZENVOVIA.buff_target tg in _lst_temp_buff_target)
		{
			_mdic_buff_target_inst.Remove(tg);
		}
		
		_lst_temp_buff_target.Clear();
	}

	public void apply_buff_skill_use()
	{
        List<ZENVOVIA.buff_target> lst_target = _mdic_buff_target[ZENVOVIA.e_buff_push.SKILL_USE];
		_lst_temp_buff_target.Clear();
		foreach(ZENVOVIA.buff_target tg in lst_target)
		{
			add_buff(tg);
			_lst_temp_buff_target.Add(tg);
		}
		
		foreach(ZENVOVIA.buff_target tg in _lst_temp_buff_target)
		{
			_mdic_buff_target.Remove(tg);
		}

		lst_target = _mdic_buff_target_inst[ZENVOVIA.e_buff_push.SKILL_USE];
		_lst_temp_buff_target.Clear();
		foreach(ZENVOVIA.buff_target tg in lst_target)
		{
			add_buff(tg);
			_lst_temp_buff_target.Add(tg);
		}
		
		foreach(ZENVOVIA.buff_target tg in _lst_temp_buff_target)
		{
			_mdic_buff_target_inst.Remove(tg);
		}
		
		_lst_temp_buff_target.Clear();
	}

	public void apply_buff_collision()
	{
        List<ZENVOVIA.buff_target> lst_target = _mdic_buff_target[ZENVOVIA.e_buff_push.COLLISION];
		_lst_temp_buff_target.Clear();
		foreach(ZENVOVIA.buff_target tg in lst_target)
		{
			add_buff(tg);
			_lst_temp_buff_target.Add(tg);
		}
		
		foreach(ZENVOVIA.buff_target tg in _lst_temp_buff_target)
		{
			_mdic_buff_target.Remove(tg);
		}

		lst_target = _mdic_buff_target_inst[ZENVOVIA.e_buff_push.COLLISION];
		_lst_temp_buff_target.Clear();
		foreach(ZENVOVIA.buff_target tg in lst_target)
		{
			add_buff(tg);
			_lst_temp_buff_target.Add(tg);
		}
		
		foreach(ZENVOVIA.buff_target tg in _lst_temp_buff_target)
		{
			_mdic_buff_target_inst.Remove(tg);
		}
		
		_lst_temp_buff_target.Clear();
	}
	
	
	
	public void build_buff_unlimited()
	{
		// Each build_buff_* method runs build_begin, applies every buff of its durability, builds
		// that layer, then calls build_end. The unlimited version also runs build_stat_passive at
		// the end.
		if(null == _stat)
			return;
		
		_stat.build_begin();
		
		List<obj_buff> lst_buff = _mdic_buff[ZENVOVIA.e_buff_durable.UNLIMITED];
		foreach(obj_buff buff in lst_buff)
		{
			mgr_buff.singleton.apply_buff(buff, this);
		}
		
		_stat.build_unlimited();
		_stat.build_end();

        // 쌓임이나 상쇠 관계를 시뮬레이트 합니다.
		_stat.build_stat_passive();
	}
	
	public void build_buff_durable()
	{
		if(null == _stat)
			return;

		_stat.build_begin();
		
		List<obj_buff> lst_buff = _mdic_buff[ZENVOVIA.e_buff_durable.DURABLE];
		foreach(obj_buff buff in lst_buff)
		{
			mgr_buff.singleton.apply_buff(buff, this);
		}
		
		_stat.build_durable();
		_stat.build_end();
	}

	public void build_buff_after_shock()
	{
		if(null == _stat)
			return;
		
		_stat.build_begin();
		
		List<obj_buff> lst_buff = _mdic_buff[ZENVOVIA.e_buff_durable.AFTERSHOCK];
		foreach(obj_buff buff in lst_buff)
		{
			mgr_buff.singleton.apply_buff(buff, this);
		}
		
		_stat.build_after_shock();
        _stat.build_end();
	}

	public void build_buff_keep()
	{
		if(null == _stat)
			return;
		
		_stat.build_begin();
		
		List<obj_buff> lst_buff = _mdic_buff[ZENVOVIA.e_buff_durable.KEEP];
		foreach(obj_buff buff in lst_buff)
		{
			mgr_buff.singleton.apply_buff(buff, this);
		}
		
		_stat.build_keep();
		_stat.build_end();
	}
	
	public void build_buff_none()
	{
		if(null == _stat)
			return;
		
		_stat.build_begin();
		
		List<obj_buff> lst_buff = _mdic_buff[ZENVOVIA.e_buff_durable.NONE];
		foreach(obj_buff buff in lst_buff)
		{
			mgr_buff.singleton.apply_buff(buff, this);
		}
		
		_stat.build_none();
		_stat.build_end();
	}
	
	public void recalc_buff_all()
	{
		// Rebuilds all five durability layers in a fixed order, then the combined result.
		build_buff_unlimited();
		build_buff_durable();
		build_buff_after_shock();
		build_buff_keep();
		build_buff_none();

		build_stat_result();
	}
	
	public bool success_immunity( ZENVOVIA.e_buff p_key )
	{
		// An immunity buff with value 0 blocks every abnormal key; otherwise it blocks only the
		// key whose number matches.
		List< obj_buff > lst_buff =  find_buff_list(ZENVOVIA.e_buff.AF_IMMUNITY);
		
		foreach(obj_buff immunity in lst_buff)
		{
			if(null == immunity)
				continue;
			
			if( immunity._info_buff.info_value_a == 0 )
				return true;

			if(immunity._info_buff.info_value_a == (int) p_key)
				return true;
		}
		
		return false;
	}

	public query_empty _cb_state = null;
	public bool _b_start_anim = false;
	public int _start_anim_idx = 0;
	public e_anim _e_start_anim = e_anim._e_stand;
	/// <summary>
	/// Skill-cast flag kept only for set_skill_cast and is_skill_cast.
	/// </summary>
	private bool _b_skill_cast = false;
	public int _hold_hp = 0;
	public bool _b_ignore_btn = false;
	public string _reason_skill_fail = string.Empty;

	// The kind of enemy this container plays, set on the container prefab (inspector); every
	// kind after NORMAL is a boss.
	public ZENVOVIA.e_enemy_type _e_enemy_type = ZENVOVIA.e_enemy_type.NONE;

	public bool is_boss()
	{
		return _e_enemy_type > ZENVOVIA.e_enemy_type.NORMAL;
	}

	// The boss that closes an act: it turns to its target but does not walk.
	public bool is_act_boss()
	{
		return _e_enemy_type == ZENVOVIA.e_enemy_type.REPEAT_ACT_BOSS;
	}

	// Bosses are drawn at the common table's boss size weight, applied once loaded.
	public void set_expand_boss_size()
	{
		set_scale_add((float)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_ENEMY_BOSS_SIZE_WEIGHT));
	}

	public void set_start_anim(e_anim p_e_anim, int p_idx)
	{
		// Played at the end of load_avatar, looped at speed 1.
		_b_start_anim = true;
		_e_start_anim = p_e_anim;
		_start_anim_idx = p_idx;
	}

	public void change_texture(Texture p_tex)
	{
		if(null == _avatar)
			return;

		_avatar.change_texture(p_tex);
	}

	public void return_texture()
	{
		if(null == _avatar)
			return;

		_avatar.return_texture();
	}

	public void request_fallback(Vector3 p_v_target, float p_time)
	{
		if(null == _move)
			return;

		// Fallback and forward moves are handled by the mover; is_fallback and is_forward read its
		// flags.
		_move.request_fallback(p_v_target, p_time);
	}

	public bool is_fallback()
	{
		if(null == _move)
			return false;

		return _move._b_fallback;
	}

	public void request_forward(Vector3 p_v_target, float p_time)
	{
		if(null == _move)
			return;

		_move.request_forward(p_v_target, p_time);
	}

	public bool is_forward()
	{
		if(null == _move)
			return false;

		return _move._b_forward;
	}

	public void stop_forward()
	{
		if(null == _move)
			return;

		_move.stop_forward();
	}

	public bool is_skill_cast()
	{
		return _b_skill_cast;
	}

	public void set_skill_cast(bool p_val)
	{
		_b_skill_cast = p_val;
	}

	public void set_force_cool(bool p_val)
	{
		// Fills the active skill's cost and marks it initialised; p_val decides whether its time
		// is counted.
		if(_skill._active == null)
			return;

		_skill._active._b_calc_time = p_val;
		_skill._active.fill_skill_cost();
		_skill._active._b_init_cost = true;
	}

	public void apply_additive_cool()
	{
		// Only ACTIVE-equip skills among the assistant, weapon and extra skills get their initial
		// cooldown.
		if(_skill._assistant != null
		   && _skill._assistant.get_skill_equip() == ZENVOVIA.e_skill_equip.ACTIVE)
		{
			_skill._assistant.apply_initial_cool_time();
		}

		if(_skill._weapon != null
		   && _skill._weapon.get_skill_equip() == ZENVOVIA.e_skill_equip.ACTIVE)
		{
			_skill._weapon.apply_initial_cool_time();
		}

		foreach(char_skill add_skill in _skill._lst_add_skill)
		{
			if(add_skill == null)
				continue;

			if(add_skill.get_skill_equip() == ZENVOVIA.e_skill_equip.ACTIVE)
				add_skill.apply_initial_cool_time();
		}
	}

	public void apply_additive_stage_cool()
	{
		// Same selection as apply_additive_cool, applying the stage cooldown instead.
		if(_skill._assistant != null
		   && _skill._assistant.get_skill_equip() == ZENVOVIA.e_skill_equip.ACTIVE)
		{
			_skill._assistant.apply_stage_cool_time();
		}

		if(_skill._weapon != null
		   && _skill._weapon.get_skill_equip() == ZENVOVIA.e_skill_equip.ACTIVE)
		{
			_skill._weapon.apply_stage_cool_time();
		}

		foreach(char_skill add_skill in _skill._lst_add_skill)
		{
			if(add_skill == null)
				continue;

			if(add_skill.get_skill_equip() == ZENVOVIA.e_skill_equip.ACTIVE)
				add_skill.apply_stage_cool_time();
		}
	}

	public bool is_enable_skill_mt_reason(char_skill p_skill)
	{
		// Runs the usable-skill checks in order and stops at the first failure, leaving its reason
		// in _reason_skill_fail. The checks are: abnormal condition, disabled skill, cost not full
		// (for ACTIVE skills), missing info, precheck, and no target in range. Success leaves the
		// previous reason in place.
		if(null == _skill)
			return false;

		if(_condition != null && _condition.is_abnormal())
		{
			_reason_skill_fail = string.Format("{0}, {1}, {2}, {3}", "Fail use skill", "condition abnormal", get_avatar_table_id(), get_avatar_name());
			return false;
		}

		if(!p_skill._b_enable)
		{
			_reason_skill_fail = string.Format("{0}, {1}, {2}, {3}", "Fail use skill", "enable --> false", get_avatar_table_id(), get_avatar_name());
			return false;
		}

		if(p_skill.get_skill_equip() == ZENVOVIA.e_skill_equip.ACTIVE && !p_skill.is_cost())
		{
			_reason_skill_fail = string.Format("{0}, {1}, {2}, {3}", "Fail use skill", "skill cost -->not full", get_avatar_table_id(), get_avatar_name());
			return false;
		}

		info_skill info = p_skill.get_skill_info();
		if(info == null)
		{
			_reason_skill_fail = string.Format("{0}, {1}, {2}, {3}", "Fail use skill", "skill info --> null", get_avatar_table_id(), get_avatar_name());
			return false;
		}

		// The character list is rebuilt before the precheck and range test read it.
		mgr_obj.singleton.build_lst_char();

		bool b_check_pre = p_skill.check_skill_pre();
		if(!b_check_pre)
		{
			_reason_skill_fail = string.Format("{0}, {1}, {2}, {3}", "Fail use skill", "skill checker --> false", get_avatar_table_id(), get_avatar_name());
			return false;
		}

		obj_container selected = _skill.get_selected_in_skill_dist(p_skill);
		if(null == selected)
		{
			_reason_skill_fail = string.Format("{0}, {1}, {2}, {3}", "Fail use skill", "skill distance --> false", get_avatar_table_id(), get_avatar_name());
			return false;
		}

		return true;
	}
    #endregion

	/// <summary>
	/// Set by start_load_avatar and cleared by stop_load_avatar.
	/// </summary>
	public IEnumerator _coroutine__load_avatar = null;

	// This block UI is to prevent failure to another system.
	// testing UI is begin.
	public bool _block_ui = false;
	// testing UI is end.
}
