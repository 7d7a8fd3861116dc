/*
 * Drives one skill button tied to a team set-skill. set_info binds a char_skill, the owner's
 * character atlases and an obj_avatar_team, and Update then redraws the slot every frame. The
 * team's _b_act_set_skill flag switches the slot between an inactive look and the normal look.
 * While is_enable_only_cool holds, the effect shows and the cooldown reads as full. Pressing locks
 * input, and releasing unlocks it and applies the team skill when the skill is ready.
 */
using UnityEngine;

public class ui_slot_set_skill : MonoBehaviour
{
	public int _cid = -1;
	public int _skill_id = -1;
	public char_skill _skill = null;

	public int _eff_res = 90000067;

	public UILabel	_lbl_cool;
	public UISprite _spr_cool;
	public UISprite _spr_icon;
	public UISprite _spr_job;
	public GameObject _ui_reserve;
	public bool _b_reservation = false;
	public TweenScroll _tw_scroll = null;
	
	public obj_container 	_con_owner = null;
	
	public bool				_b_pressed = false;
	public bool 			_b_show_tooltip = false;
	public float			_t_cur = 0;
	/// <summary>
	/// True while the inactive look (death frame, alternate atlas) is shown, so Update swaps
	/// sprites only on a change, not every frame.
	/// </summary>
	public bool				_b_active = false;
	public GameObject 		_effect = null;
	public GameObject		_eff_root = null;
	public UISprite			_spr_frame = null;
	public GameObject		_o_death = null;
	public ui_auto_active	_eff_click_slot = null;
	/// <summary>
	/// Edge flag: the mp effect plays once when the skill becomes ready and rearms once it is no
	/// longer ready.
	/// </summary>
	public bool				_b_eff_mp = false;

	public ui_auto_active	_eff_slot_mp = null;
	
	private string _death_frame_spr_name = "SkilliconFrame_death";
	private string _nor_frame_spr_name = "SkilliconFrame_SpFill";

	/// <summary>
	/// Both atlases are filled by set_info(obj_container) from the owner's character, and Update
	/// swaps the icon between them.
	/// </summary>
	private UIAtlas _atl_lu_icon = null;
	private UIAtlas _atl_icon = null;

	public obj_avatar_team _ava_team = null;

	void Start()
	{
	}

	void Update()
	{
		if (_ava_team == null)
			return;

		if (null == _skill)
			return;

		_ava_team.process_set_active_skill();

		if (_skill.is_enable_only_cool())
		{
			if (false == _b_eff_mp)
			{
				if (null != _eff_slot_mp)
				{
					_eff_slot_mp.set_info(1f);
				}

				_b_eff_mp = true;
			}
		}
		else
		{
			if (_b_eff_mp)
			{
				_b_eff_mp = false;
			}
		}

		// With the team set-skill inactive, the slot shows a cleared cooldown and death frame and
		// hides the effect. The return then skips the effect and cooldown updates below.
		if (_ava_team._b_act_set_skill == false)
		{
			if (_b_active == false)
			{
			    set_cool_time(0, -1);

				if (null != _spr_cool)
				{
			        _spr_cool.fillAmount = 0;
				}

				if (null != _spr_frame)
				{
					_spr_frame.spriteName = _death_frame_spr_name;
				}

				if (null != _spr_icon)
				{
					_spr_icon.atlas = _atl_lu_icon;
				}
				
				_b_active = true;
			}
			
			if (null != _effect && _effect.activeSelf == true)
			{
				_effect.SetActive(false);
			}

			return;
		}
		else
		{
			if (_b_active == true)
			{
				if (null != _spr_frame)
				{
					_spr_frame.spriteName = _nor_frame_spr_name;
				}

				if (null != _spr_icon)
				{
					_spr_icon.atlas = _atl_icon;
				}

				_b_active = false;
			}
		}		
		
		//
		// effect
		//
		if (null != _effect)
		{
			if (_skill.is_enable_only_cool())
			{
				if (_effect.activeSelf == false)
				{
					_effect.SetActive(true);
				}
			}
			else
			{
				if (_effect.activeSelf == true)
				{
					_effect.SetActive(false);
				}
			}
		}

		//
		// cool
		//
		if (_skill.is_enable_only_cool())
		{
			// A ready skill shows a full fill with no number, since -1 blanks the label.
			// Otherwise, for example, rate 0.4 and time 3 give fillAmount 0.4 and label "3".
			set_cool_time(1, -1);
		}
		else
		{
	        set_cool_time(_skill.get_cool_rate(), _skill.get_cool_time());
		}
	}

	public void reset()
	{
		// After reset, Update returns at once because _skill is null. _ava_team and the cached
		// atlases are kept until set_info runs again.
		_skill = null;
		_con_owner = null;
		_cid = -1;
		_skill_id = -1;

		_b_pressed = false;
		_b_show_tooltip = false;
		_t_cur = 0;
		_b_active = false;

		if (null != _spr_frame)
		{
			_spr_frame.spriteName = _nor_frame_spr_name;
		}

		if (_effect != null)
		{
			_effect.SetActive(false);
		}

		if (_ui_reserve != null)
		{
			_ui_reserve.SetActive(false);
		}

		if (_o_death != null)
		{
			_o_death.SetActive(false);
		}
	}

	public void pre_setting()
	{
		if (_ui_reserve == null)
			return;

		_ui_reserve.SetActive(false);
	}

	public void on_highlight()
	{
		mgr_prologue.singleton._b_ClickSkill = true;
	}

	public void on_press_apply_skill()
	{
		if (mgr_input.singleton == null)
			return;

		// This lock is released in on_release_apply_skill.
		mgr_input.singleton.set_lock_control(true);
		
		_b_pressed = true;
	}

	public void on_release_apply_skill()
	{
		if (mgr_input.singleton == null)
			return;

		// Input is unlocked before any other check, so a release on a slot that is unset or not
		// ready still ends the lock taken on press.
		mgr_input.singleton.set_lock_control(false);

		if (null == mgr_obj.singleton)
			return;

		if (_ava_team == null)
			return;

		if (null == _skill)
			return;

		// If the skill is not ready, the release only unlocks input, and _b_pressed and _t_cur
		// keep their press-time values.
		if (_skill.is_enable_only_cool() == false)
			return;

		_t_cur = 0;
		_b_pressed = false;
		_ava_team.apply_set_active_skill();
	}

	public void on_apply_release()
	{
		if (null == _skill)
			return;

		if (null == mgr_obj.singleton)
			return;

		if (null != _eff_click_slot)
		{
			_eff_click_slot.set_info(1f);
		}
	}

	public void apply_group_cool()
	{
		if (null == _skill)
			return;

		// 동일 그룹 스킬도 쿨타임 적용
		_skill.apply_group();
	}

	public void set_info(char_skill p_skill, obj_avatar_team p_team)
	{
		_skill = p_skill;
		// Needs mgr_obj.singleton and a non-null p_skill. The owner found by the skill's _cid
		// feeds the atlas cache through the overload below.
		_con_owner = mgr_obj.singleton.get_obj_by_cid(_skill._cid);

		set_info(_con_owner);

		if (null != _spr_icon)
		{
			// Runs after set_info(obj_container), so the skill icon replaces the character icon on
			// screen while _atl_icon still holds the character atlas that Update restores.
			_spr_icon.atlas = p_skill.get_atlas();
			_spr_icon.spriteName = p_skill.get_icon();
		}
		
		_skill_id = _skill.get_skill_id();

		_ava_team = p_team;
	}

	public void set_cool_time(float p_rate, int p_time)
	{
	    if (null == _spr_cool)
	        return;

	    _spr_cool.fillAmount = p_rate;

		if (null != _lbl_cool)
		{
			if (_skill != null)
			{
				// Group cooldown blanks the label whatever p_time is, but the fill amount set
				// above still applies.
				if (_skill._b_group_cool == true)
				{
					_lbl_cool.text = string.Empty;
					return;
				}
			}

			// Only a negative time hides the number, so 0 still prints "0".
			if (p_time < 0)
			{
		       _lbl_cool.text = string.Empty;
			}
		    else
			{
		       _lbl_cool.text = p_time.ToString();
			}
		}
	}

	public void request_fill_skill_cost()
	{
		if (_skill == null)
			return;

		_skill.fill_skill_cost();
	}

	public bool is_fill_skill_cost()
	{
		// Has no null check, so it expects a skill to be bound.
		return _skill.is_cost();
	}


	public void finish_scale()
	{
		Debug.Log("------------------> finish_scale");
	}

	public void set_info(obj_container p_con)
	{
		if (null == p_con)
			return;

		storage_char _st_char = p_con._char;

		if (null != _spr_icon)
		{
			// Caching both atlases here lets Update toggle looks without querying the character
			// again.
			_atl_lu_icon = _st_char.get_atlas_lu();
			_atl_icon = _st_char.get_atlas();

			_spr_icon.atlas = _atl_icon;
			_spr_icon.spriteName = _st_char.get_icon();
		}
	}
}
