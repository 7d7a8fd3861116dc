/*
 * Tracks one equipped skill's runtime state on top of the stored skill data it reads through
 * _info: a cooldown timer, a separate group cooldown, a cast hold and a cost gauge. process is
 * ticked with frame time. It fills the gauge, clears the hold once the cast time passes, and ends
 * whichever cooldown is running. apply, request_cast_time and apply_group start those phases, and
 * is_enable combines every flag to decide whether the skill can be used now. A skill_checker built
 * in set_owner does AI target selection and pre-cast checks. set_info must run before set_owner,
 * because set_owner writes the owner onto _info.
 */
using UnityEngine;

public class char_skill : slot_item
{
	/// <summary>
	/// Owner's id, copied in set_owner. It stays -1 until then.
	/// </summary>
	public int _cid = -1;
	public storage_skill _info;
	public skill_checker _checker;
	public skill_checker _target_checker;
	
	/// <summary>
	/// True while the group cooldown is counting instead of the skill's own cooldown. process then
	/// compares the timer with the group length.
	/// </summary>
	public bool _b_group_cool = false;
	/// <summary>
	/// Leftover time that process hands to apply_group after a cooldown ends. apply,
	/// request_cast_time, clear and apply_group all zero it.
	/// </summary>
	public float _t_remain = 0f;
	
	/// <summary>
	/// Cost gauge, capped at the skill cost. Active skills need it full to be enabled. It is fed by
	/// set_skill_cost or by set_skill_cost_by_t, depending on the manager's cooldown-time flag.
	/// </summary>
	public float _current_cost = 0f;
	
	/// <summary>
	/// While set, the skill is disabled and process returns at once, so neither the gauge nor the
	/// timers advance.
	/// </summary>
	public bool _b_wait = false;
	/// <summary>
	/// Set by request_cast_time. It blocks use until process sees the cast time elapse.
	/// </summary>
	public bool _b_hold = false;
	/// <summary>
	/// True while a cooldown is being timed, and false once the cool-finished flag is set.
	/// </summary>
	public bool _b_t_test = false;
	
	public bool _b_base_sub = false;
	public bool _b_calc_time = false;
	public bool _b_init_cost = false;
	public bool _b_prev = false;
	public int _prev_ani = 0;
	public bool _prev_critical = false;
	
	public char_skill()
	{
	}
	
	public int get_cid()
	{
		return _cid;
	}

	public int get_seq()
	{
		return _info._id;
	}

	public int get_level()
	{
		return _info._level;
	}

	public void set_info(storage_skill p_info)
	{
		_info = p_info;
	}
	
	public void set_owner(obj_container p_con)
	{
		// _info must already be set by set_info, because the owner is stored on it.
		_cid = p_con.get_cid();
		_info._owner = p_con;
		
		// A checker is built only when the skill data gives a positive checker value. Without one,
		// check_ai and check_skill return false.
		if(_info.get_checker() > 0)
		{
			create_checker(p_con);
		}
	}
	
	public override bool is_enable()
	{
		//패시브는 전투에서 작동하지 않는다.
		if(get_skill_equip() == ZENVOVIA.e_skill_equip.PASSIVE)
		{
			return false;
		}
		
		if(_b_wait == true)
		{
			return false;
		}
		
		if(_b_hold == true)
		{
			return false;
		}
		
		if(_info == null)
		{
			return false;
		}
		
		//쿨타임 중엔 사용 불가.
		if(_b_group_cool == true)
		{
			return false;
		}
		
		if(base.is_enable() == false)
		{
			return false;
		}
		
		// Only active skills also need a full gauge. Every other equip type passes on the flags
		// and cooldown alone.
		if(_info.get_skill_equip() == ZENVOVIA.e_skill_equip.ACTIVE)
		{
			if(_current_cost < _info.get_skill_cost())
			{
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Runs the same checks as is_enable but without the cost. For an active skill, is_enable
	/// equals this result combined with is_cost.
	/// </summary>
	public bool is_enable_only_cool()
	{
		//패시브는 전투에서 작동하지 않는다.
		if(get_skill_equip() == ZENVOVIA.e_skill_equip.PASSIVE)
		{
			return false;
		}
		
		if(_b_wait == true)
		{
			return false;
		}
		
		if(_b_hold == true)
		{
			return false;
		}
		
		if(_info == null)
		{
			return false;
		}
		
		//쿨타임 중엔 사용 불가.
		if(_b_group_cool == true)
		{
			return false;
		}
		
		if(base.is_enable() == false)
		{
			return false;
		}
		
		return true;
	}
	
	public bool is_cost()
	{
		// A gauge exactly equal to the cost counts as enough.
		if(_current_cost < _info.get_skill_cost())
		{
			return false;
		}
		
		return true;
	}
	
	public void process(float p_t_delta)
	{
		if(_b_wait == true)
		{
			return;
		}
		
		// The gauge keeps filling after the cooldown has finished, because this call comes before
		// that check.
		set_skill_cost_by_t(p_t_delta);
		
		//완전 쿨타임 상태 전투에서 체크하는 쿨타임은 다름.
		if(_b_finish_cool == true)
		{
			_b_t_test = false;
			return;
		}

		if(_b_t_test == false)
		{
			_b_t_test = true;
		}

		// The timer only advances while a cooldown is running.
		_t_process += p_t_delta;
		
		//시전 대기중.(이 상태에서는 group_cool은 참이 아니다).
		if(_b_hold == true)
		{
			// The hold ends once the timer reaches the cast time. The timer is not restarted here,
			// so on later ticks the same value is compared with the cool time.
			if(_t_process >= _info.get_cast_time())
			{
				_b_hold = false;
			}
		}
		//우선 쿨타임 체크.
		else if(_b_group_cool == true)
		{
			// A group cooldown ends at the group length. Any leftover in _t_remain then starts
			// another group phase through apply_group.
			if(_t_process >= _info.get_cool_time_group())
			{
				_b_group_cool = false;
				
				reset();
				
				if(_t_remain > 0)
				{
					apply_group();
				}
			}
		}
		else
		{
			// The normal cooldown ends at the skill's cool time, with the same follow-up.
			if(_t_process >= _info.get_cool_time())
			{
				_b_group_cool = false;
				
				reset();
				
				if(_t_remain > 0)
				{
					apply_group();
				}
			}
		}
	}
	
	/// <summary>
	/// Fraction of the running cooldown that has passed: 2.5 of 10 seconds gives 0.25. A zero
	/// length returns 0 instead of dividing by zero.
	/// </summary>
	public override float get_cool_rate()
	{
		if(_b_group_cool == true)
		{
			if(_info.get_cool_time_group().Equals(0) == true)
			{
				return 0f;
			}
			return _t_process / _info.get_cool_time_group();
		}
		else
		{
			if(_info.get_cool_time().Equals(0) == true)
			{
				return 0f;
			}
			return _t_process / _info.get_cool_time();
		}
	}
	
	/// <summary>
	/// Remaining seconds of the running cooldown, rounded up: 10 - 7.2 = 2.8 shows as 3. A zero
	/// length or an overrun gives 0.
	/// </summary>
	public virtual int get_cool_time()
	{
		float _t_remain_inner = 0f;

		//우선 쿨타임 체크.
		if(_b_group_cool == true)
		{
			if(_info.get_cool_time_group().Equals(0) == true)
			{
				return 0;
			}
			
			_t_remain_inner = _info.get_cool_time_group() - _t_process;
			
			if(_t_remain_inner <= 0)
			{
				return 0;
			}
			
			return Mathf.CeilToInt(_t_remain_inner);
		}
		else
		{
			if(_info.get_cool_time().Equals(0) == true)
			{
				return 0;
			}
			_t_remain_inner = _info.get_cool_time() - _t_process;

			if(_t_remain_inner <= 0)
			{
				return 0;
			}
			
			return Mathf.CeilToInt(_t_remain_inner);
		}
	}
	
	/// <summary>
	/// Returns the skill to a plain state: the base reset, with no group cooldown and no leftover
	/// time.
	/// </summary>
	public void clear()
	{
		reset();
		
		_b_group_cool = false;
		_t_remain = 0f;
	}
	
	/// <summary>
	/// Starts the skill's normal cooldown after a use. For an active skill with an owner, it also
	/// calls the owner's set_active_skill_cost.
	/// </summary>
	public void apply()
	{
		restart_cool();
		
		_t_remain = 0f;
		_b_group_cool = false;
		if(null != _info._owner
		&& ZENVOVIA.e_skill_equip.ACTIVE == _info.get_skill_equip())
		{
			_info._owner.set_active_skill_cost(2);
		}
	}
	
	/// <summary>
	/// Works like apply, but it enters the cast hold and makes no call on the owner.
	/// </summary>
	public void request_cast_time()
	{
		restart_cool();
		
		_t_remain = 0f;
		_b_group_cool = false;
		
		_b_hold = true;
	}
	
	/// <summary>
	/// Puts the skill under the group cooldown while keeping whatever is left of its own cooldown.
	/// </summary>
	public void apply_group()
	{
		_t_remain = 0f;
		//여기에 들어가면 우선 쿨타임 스킬 입장.
		if(_b_finish_cool == false)
		{
			//우선 쿨타임이 남아 있나 먼저 체크 한다.
			float _t_remain_group = _info.get_cool_time() - _t_process;
			
			//우선 쿨타임이 나머지가 있다.
			if(_info.get_cool_time_group() > _t_remain_group)
			{
				// Worked case: cool time 10 and timer 4 leave 6 seconds. With a group length of 8,
				// the timer is preset to 8 - 6 = 2, process ends the group phase after 6 more
				// seconds, and get_cool_rate starts at 0.25. If the group length is not above the
				// leftover, nothing changes.
				_t_remain = _info.get_cool_time_group() - _t_remain_group;
				
				restart_cool();
				
				_t_process = _t_remain;
				_t_remain = 0f;
				
				_b_group_cool = true;
			}
		}
		else
		{
			// A finished skill starts the full group cooldown from zero, because _t_remain was
			// zeroed above.
			restart_cool();
			
			_t_process = _t_remain;
			_t_remain = 0f;
			
			_b_group_cool = true;
		}
	}
	
	public void change_res_info(ZENVOVIA.e_weapon p_weapon)
	{
		if(_info != null)
		{
			_info.change_res_info(p_weapon);
		}
	}
	
	public string get_skill_name()
	{
		if(_info == null)
		{
			return string.Empty;
		}
		
		return _info.get_skill_name();
	}
	
	public long get_id()
	{
		if(_info == null)
		{
			return -1;
		}
		
		return _info._id;
	}
	
	public info_skill_res get_skill_res()
	{
		if(_info == null)
		{
			return null;
		}
		
		return _info._res;
	}
	
	public int get_skill_id()
	{
		if(_info == null)
		{
			return -1;
		}
		
		return _info.get_skill_id();
	}
	
	public info_skill get_skill_info()
	{
		if(_info == null)
		{
			return null;
		}
		
		return _info._info;
	}
	
	public int get_production()
	{
		if(_info == null)
		{
			return 0;
		}
		
		return _info.get_production();
	}
	
	public UIAtlas get_atlas()
	{
		if(_info == null)
		{
			return null;
		}
		
		return _info.get_atlas();
	}
	
	public string get_icon()
	{
		if(_info == null)
		{
			return string.Empty;
		}
		
		return _info.get_icon();
	}
	
	public int get_effectattach()
	{
		if(_info == null)
		{
			return 0;
		}
		
		return _info.get_effectattach();
	}
	
	public ZENVOVIA.e_interface_target get_interface_target()
	{
		if(_info == null)
		{
			return ZENVOVIA.e_interface_target.NONE;
		}
		
		return _info.get_interface_target();
	}
	
	public ZENVOVIA.e_area get_area()
	{
		if(_info == null)
		{
			return ZENVOVIA.e_area.ARC;
		}
		
		return _info.get_area();
	}
	
	public float get_min()
	{
		if(_info == null)
		{
			return 0f;
		}
		
		return _info.get_near();
	}
	
	public float get_max()
	{
		if(_info == null)
		{
			return 0f;
		}
		
		return _info.get_far();
	}
	
	public int get_fov()
	{
		if(_info == null)
		{
			return 0;
		}
		
		return (int)_info.get_fov();
	}
	
	public ZENVOVIA.e_skill_type get_skill_type()
	{
		if(_info == null)
		{
			return ZENVOVIA.e_skill_type.ACTOR;
		}
		
		return _info.get_skill_type();
	}
	
	public ZENVOVIA.e_skill_start get_skill_start()
	{
		if(_info == null)
		{
			return ZENVOVIA.e_skill_start.AVA_BOT;
		}
		
		return _info.get_skill_start();
	}
	
	public ZENVOVIA.e_skill_force get_skill_force()
	{
		if(_info == null)
		{
			return ZENVOVIA.e_skill_force.NONE;
		}
		
		return _info.get_skill_force();
	}
	
	public ZENVOVIA.e_skill_equip get_skill_equip()
	{
		if(_info == null)
		{
			return ZENVOVIA.e_skill_equip.BASE;
		}
		
		return _info.get_skill_equip();
	}
	
	public ZENVOVIA.e_skill_start get_skill_start_effpos()
	{
		if(_info == null)
		{
			return ZENVOVIA.e_skill_start.AVA_BOT;
		}
		
		return _info.get_skill_start_effpos();
	}
	
	public trigger_skill create_trigger_skill(obj_container p_con_owner, obj_container p_target)
	{
		if(_info == null)
		{
			return null;
		}
		
		return _info.create_trigger_skill(p_con_owner, p_target);
	}
	
	public void copy_trigger_skill(trigger_skill p_trigger, obj_container p_con_owner, obj_container p_target)
	{
		if(_info == null)
		{
			return;
		}
		
		_info.copy_trigger_skill(p_trigger, p_con_owner, p_target);
	}
	
	public ZENVOVIA.e_cast_type get_cast_type()
	{
		return ZENVOVIA.e_cast_type.NONE;
	}
	
	public float get_cast_time()
	{
		if(_info == null)
		{
			return 0f;
		}
		
		return _info.get_cast_time();
	}
	
	public int get_start_sd()
	{
		if(_info == null)
		{
			return 0;
		}
		
		return _info.get_start_sd();
	}
	
	public int get_beaten_sd()
	{
		if(_info == null)
		{
			return 0;
		}
		
		return _info.get_beaten_sd();
	}
	
	public skill_pos_id get_strat_eff(int p_idx)
	{
		if(_info == null)
		{
			return null;
		}
		
		return _info.get_strat_eff(p_idx);
	}
	
	public GameObject create_eff_start(GameObject p_parent, Vector3 p_pos, Quaternion p_rot)
	{
		// Creates the start effect right away and returns it. _info is read unchecked, so it must
		// be set.
		GameObject _obj = mgr_obj.singleton.create_effect(_info.get_strat_eff(),
		                                          p_pos,
		                                          p_rot,
		                                          p_parent);
		return _obj;
	}
	
	public void create_eff_start(GameObject p_parent, Vector3 p_scale, Vector3 p_pos, Quaternion p_rot)
	{
		// Loads the effect asynchronously, so no object is returned.
		mgr_obj.singleton.load_async_res(e_res_type._effect, 
		                                 _info.get_strat_eff(),
		                                 p_scale,
		                                 p_pos,
		                                 p_rot,
		                                 p_parent);
	}
	
	public void create_eff_start_by_idx(int p_idx, GameObject p_parent, Vector3 p_scale, Vector3 p_pos, Quaternion p_rot)
	{
		skill_pos_id _spi = _info.get_strat_eff(p_idx);
		
		// A missing start effect for this index is skipped without any message.
		if(_spi == null)
		{
			return;
		}
		
		mgr_obj.singleton.load_async_res(e_res_type._effect, 
		                                 _spi._id,
		                                 p_scale,
		                                 p_pos,
		                                 p_rot,
		                                 p_parent);
	}
	
	public skill_checker create_checker(obj_container p_con_owner)
	{
		// A checker needs both the skill data and its resource row, which gives the checker kind.
		if(_info == null || _info._res == null)
		{
			return null;
		}
		
		_checker = _info.create_checker(_info._res.info_checker, p_con_owner);
		
		if(_checker != null)
		{
			// The checker receives a back-reference to this skill and copies its equip type, id
			// and name.
			_checker._skill = this;
			_checker._e_type = _info.get_skill_equip();
			_checker._view_skill_id = _info.get_skill_id();
			_checker._view_skill_name = _info.get_skill_name();
		}
		
		return _checker;
	}
	
	//*for AI*
	public bool check_ai()
	{		
		if(_checker != null && _checker.check_ai() == true)
		{
			return true;
		}
		
		return false;
	}
	
	public void apply_condi_result()
	{
		if(_checker != null)
		{
			_checker.apply_condi_result();
		}
	}
	
	public bool check_re_weapon()
	{
		return true;
	}
	
	public bool check_ex_weapon()
	{
		return true;
	}
	
	//*for AI* the checker's skill conditions choose the skill and its target (_checker._select).
	public bool check_skill()
	{
		// When the check succeeds, the checker also picks its target.
		if(_checker != null && _checker.check_skill() == true)
		{
			_checker.selec_target();
			return true;
		}
		
		return false;
	}
	
	public bool is_checker_sub_skill()
	{
		if(_checker == null)
		{
			return false;
		}
		
		return _checker._sub_skill;
	}
	
	//*for AI*
	public bool check_target()
	{		
		if(_target_checker != null &&  _target_checker.check_skill() == true)
		{
			_target_checker.selec_target();
		}
		
		return false;
	}
	
	// A use asked on a chosen target: the checker must pass and count that target among its own.
	public bool check_skill_pre_mt(obj_container p_target)
	{
		// check_skill_pre fails when there is no checker, so _checker is non-null by the time
		// _lst_select is read. The requested target then replaces the one the checker picked.
		if(check_skill_pre() == false || _checker._lst_select.Contains(p_target) == false)
		{
			return false;
		}
		
		_checker._select = p_target;
		return true;
	}
	
	// A use asked before casting (manual or instant): the same checker conditions as check_skill.
	public bool check_skill_pre()
	{
		return check_skill();
	}
	
	// Without the checker: a living target inside the skill's area.
	public bool check_skill_no_checker(obj_container p_target)
	{
		if(null == p_target || p_target.is_dead() || null == _info || null == _info._owner)
		{
			return false;
		}
		
		return _info._owner.check_dist_selected_skill(p_target, this);
	}
	
	public void copy_result_from_checker(char_skill p_skill)
	{
		if(_checker == null)
		{
			return;
		}
		
		// Copies results only when both skills have checkers.
		if(p_skill._checker != null)
		{
			_checker.copy_result_from_checker(p_skill._checker);
		}
	}
	
	public string get_description()
	{
		string _desc = string.Empty;
		
		return _desc;
	}
	
	public void set_skill_cost(int p_cost)
	{
		// Point-based filling only applies when the manager's cooldown-time flag is off.
		// set_skill_cost_by_t only adds when the flag is on, so the two never both add.
		if(mgr_obj.singleton._b_skill_cool_time == true)
		{
			return;
		}

		_current_cost += p_cost;

		if(_current_cost > _info.get_skill_cost())
		{
			_current_cost = _info.get_skill_cost();
		}
	}

	public bool set_skill_cost_by_t(float p_cost)
	{
		if(mgr_obj.singleton._b_skill_cool_time == false)
		{
			return false;
		}

		if(null == _info._owner)
		{
			return false;
		}

		if(null != _info._owner && false == _info._owner.is_active_skill(this))
		{
			return false;
		}

		// Adds elapsed seconds, but only when the owner counts this as its active skill. For
		// example, cost 5, gauge 4.5 and delta 0.8 give 5.3, which is capped to 5.
		_current_cost += p_cost;
		
		if(_current_cost > _info.get_skill_cost())
		{
			_current_cost = _info.get_skill_cost();
		}

		return true;
	}

	public void fill_skill_cost()
	{
		_current_cost = _info.get_skill_cost();
	}
	
	public float get_rate_cost()
	{
		if(_info == null || _info.get_skill_cost() <= 0)
		{
			return 0f;
		}

		// 3 of 5 gives 0.6 here and 0.4 in the inverted form below. No data, or a cost of zero or
		// less, gives 0 here and 1 there.
		float _result = _current_cost / _info.get_skill_cost();

		return _result;
	}

	public float get_rate_cost_invert()
	{
		if(_info == null || _info.get_skill_cost() <= 0)
		{
			return 1f;
		}

		float _result = _current_cost / _info.get_skill_cost();

		return (1f - _result);
	}

	public int get_skill_cost()
	{
		if(null == _info)
		{
			return 0;
		}

		return _info.get_skill_cost();
	}

	public void reset_skill_cost()
	{
		_current_cost = 0f;
	}
	
	public bool is_heal_skill()
	{
		if(_checker == null)
		{
			return false;
		}
		
		return _checker._b_heal_skill;
	}

	public void apply_initial_cool_time()
	{
		_b_enable = false;
		_b_finish_cool = false;

		// The initial cool time is stored as time already elapsed. With cool time 10 and initial
		// value 3, process ends the cooldown after 7 more seconds.
		_t_process = _info.get_skill_initial_cool_time();
		_t_remain = 0;
		_b_group_cool = false;
	}

	public void apply_stage_cool_time()
	{
		_b_enable = false;
		_b_finish_cool = false;

		// Restarts the full normal cooldown from zero and marks the skill disabled.
		_t_process = 0;
		_t_remain = 0;
		_b_group_cool = false;
	}
}
