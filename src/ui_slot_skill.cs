using UnityEngine;

public class ui_slot_skill : MonoBehaviour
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
	public UISprite			_spr_frame = null;
	public GameObject		_o_death = null;
	public GameObject		_eff_root = null;
	public GameObject		_effect = null;
	public ui_auto_active	_eff_slot_fill = null;
	public ui_auto_active	_eff_click_slot = null;

	public ui_auto_active	_eff_slot_mp = null;
	public bool				_b_eff_mp = false;
	
	private string _death_frame_spr_name = "SkilliconFrame_death";
	private string _nor_frame_spr_name = "SkilliconFrame_SpFill";

	
	private UIAtlas _atl_lu_icon = null;
	private UIAtlas _atl_icon = null;


	private TweenScale _tw_scale = null;
	private TweenPosition _tw_hit_pos = null;

	public int _prev_ani = 0;
	public bool _b_critical = false;
	public GameObject _btn_critical = null;

	void Start()
	{
		if (_spr_icon != null)
		{
			_tw_scale = _spr_icon.gameObject.GetComponent<TweenScale>();
			_tw_hit_pos = gameObject.GetComponent<TweenPosition>();
		}
	}

	void Update()
	{
		if (null == _skill)
			return;
		
		if (is_fill_skill_cost())
		{
			if (false == _b_eff_mp)
			{
				if (null != _eff_slot_mp)
				{
					GameObject.DestroyObject(_eff_slot_mp.gameObject);
					_eff_slot_mp = null;
				}
				
				_eff_slot_mp = mgr_gui.singleton.request_fx_slot_mp(gameObject);
				_b_eff_mp = true;

				request_scale();
			}
		}
		else
		{
			if (_b_eff_mp)
			{
				_b_eff_mp = false;
			}
		}
		
		obj_container obj = mgr_obj.singleton.get_obj_by_cid(_skill._cid);
		if (null != obj)
		{
			if (obj.is_enable_skill_mt(_skill) &&
				_skill._b_wait == false)
			{
				// 자동 스킬은 호출해준다
				if (obj.is_auto_skill() == true)
				{
					on_apply_release();

					return;
				}
				else
				{
					if (null == _eff_slot_fill)
					{
						_eff_slot_fill = mgr_gui.singleton.request_fx_slot_fill(gameObject);
					}
				}
			}
			else
			{
				if (null != _eff_slot_fill)
				{
					GameObject.DestroyObject(_eff_slot_fill.gameObject);
					_eff_slot_fill = null;
				}
			}
		}
		
		if (_b_pressed &&
			false == _b_show_tooltip)
		{
			_t_cur += Time.deltaTime;
			
			if (_t_cur >= mgr_gui.singleton._t_hold_tooltip)
			{
				_b_show_tooltip = true;
			}
		}
		
		if (_b_show_tooltip)
		{
			on_show_tooltip(true);
		}
	}

	public void set_info(FenteRio.st_skill p_skill)
	{
		if (null != _spr_icon)
		{
			// ======================
			// DB 얻어와서 보여주기
			// ======================
			info_skill i = table_skill.singleton.find_data((int)p_skill._index);
			if (null != i)
			{
				UIAtlas a = mgr_gui.singleton.get_ui_atlas(i.info_atlas);
				_spr_icon.atlas = a;
				_spr_icon.spriteName = i.info_icon;
			}
		}
		
		_skill_id = (int)p_skill._index;
		
		_eff_click_slot = null;
		_eff_slot_mp = null;
	}

	public void reset()
	{
		_skill = null;
		_con_owner = null;
		_cid = -1;
		_skill_id = -1;

		_b_pressed = false;
		_b_show_tooltip = false;
		_t_cur = 0;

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

	public void apply_reset_manual_skill(char_skill p_skill)
	{
		if (_skill == null)
			return;

		if (_skill == p_skill)
		{
			obj_container me = mgr_obj.singleton.get_obj_by_cid(_skill._cid);
			if (null == me)
				return;

			me.set_manual_skill(null);

			ui_sel_avatar ava = mgr_gui.singleton.get_ui_avatar(me);
			if (null != ava)
			{
				ava.reset_mp();
			}
		}
	}
	
	public void apply_reset_manual_skill()
	{
		if (null == _skill)
			return;

		if (null != _ui_reserve)
		{
			_ui_reserve.SetActive(false);
		}

		obj_container obj = mgr_obj.singleton.get_obj_by_cid(_skill._cid);
		if (null == obj)
			return;
		
		obj.set_manual_skill(null);
	}

	public void apply_manual_skill(char_skill p_skill)
	{
		if (null == _skill)
			return;
		
		if (p_skill.get_skill_id() == _skill.get_skill_id() &&
			p_skill._cid == _skill._cid)
		{
			if (null != _ui_reserve)
			{
				_ui_reserve.SetActive(true);
			}
		}
		else
		{
			if (p_skill._cid == _skill._cid)
			{
				if (null != _ui_reserve)
				{
					_ui_reserve.SetActive(false);
				}

				return;
			}

			// 다른 스킬은
			if (null != _skill)
			{
				obj_container obj = mgr_obj.singleton.get_obj_by_cid(_skill._cid);
				if (null != obj)
				{
					obj.set_manual_skill(null);
				}
			}
			
			if (null != _ui_reserve)
			{
				_ui_reserve.SetActive(false);
			}
		}
	}

	public void on_press_apply_skill()
	{
		if (mgr_input.singleton == null)
			return;

		mgr_input.singleton.set_lock_control(true);

		_b_pressed = true;
	}

	public void on_release_apply_skill()
	{
		if (mgr_input.singleton == null)
			return;

		mgr_input.singleton.set_lock_control(false);
		_b_pressed = false;
		_t_cur = 0;

		if (_b_show_tooltip)
		{
			_b_show_tooltip = false;
			on_show_tooltip(false);
		}
	}
	
	public void on_apply_dragdrop()
	{
#if (_DEBUG)
		Debug.Log("drag & drop~");
#endif
	}

	public void on_apply_release()
	{
		if (null == _skill)
			return;

		if (null == mgr_obj.singleton)
			return;

		obj_container obj = mgr_obj.singleton.get_obj_by_cid(_skill._cid);
		if (null == obj)
			return;

		ui_panel_info ui = mgr_blackboard.singleton._save_pl_info;

		if (ui != null)
		{
			if (ui._e_type == ui_panel_info.e_type._collection ||
				 ui._e_type == ui_panel_info.e_type._avatar_information)
			{
				if (obj.get_cur_ai_state_id() == StateID.ai_waiting)
				{
					obj.change_state_ai(StateID.ai_targeting);

					mgr_input.singleton.select_player(obj);
				}
				else
				{
					// check
					if (obj.is_enable_skill_mt_test(_skill) == false)
						return;

					// delete
					if (null != _eff_slot_fill)
					{
						GameObject.DestroyObject(_eff_slot_fill.gameObject);
						_eff_slot_fill = null;
					}

					if (null != _eff_click_slot)
					{
						GameObject.DestroyObject(_eff_click_slot.gameObject);
						_eff_click_slot = null;
					}

					_eff_click_slot = mgr_gui.singleton.request_fx_slot_click(gameObject);

					_skill._b_prev = true;
					_skill._prev_ani = _prev_ani;
					_skill._prev_critical = _b_critical;
					obj.apply_skill_instance(_skill);

					// reset
					apply_reset_manual_skill();
				}

				return;
			}
		}

		if (obj.is_dead() == true)
			return;

		// check
		if (obj.is_enable_skill_mt(_skill) == false)
			return;

		// delete
		if (null != _eff_slot_fill)
		{
			GameObject.DestroyObject(_eff_slot_fill.gameObject);
			_eff_slot_fill = null;
		}

		if (null != _eff_click_slot)
		{
			GameObject.DestroyObject(_eff_click_slot.gameObject);
			_eff_click_slot = null;
		}
		
		// resquest scale
		request_scale();
		
		_eff_click_slot = mgr_gui.singleton.request_fx_slot_click(gameObject);

		obj.apply_skill_instance(_skill);

		// reset
		apply_reset_manual_skill();
	}


	// 튜토리얼 스킬 버튼

	// 강제 타겟팅 한 뒤 스킬 사용
	public void on_apply_tut_release()
	{
		if (null == _skill)
			return;
		
		if (null == mgr_obj.singleton)
			return;
		
		obj_container me = mgr_obj.singleton.get_obj_by_cid(_skill._cid);
		if (null == me)
			return;

		info_skill i = _skill.get_skill_info();
		if (null == i)
			return;
		
		obj_container target = _con_owner.get_target();
		if (null == target)
		{
			mgr_obj.singleton.build_lst_char();

			if (mgr_obj.singleton._lst_enemy.Count > 0)
			{
				target = mgr_obj.singleton._lst_enemy[0];
			}
		}

		if (null == target)
			return;

		// delete
		if (null != _eff_slot_fill)
		{
			GameObject.DestroyObject(_eff_slot_fill.gameObject);
			_eff_slot_fill = null;
		}

		if (null != _eff_click_slot)
		{
			GameObject.DestroyObject(_eff_click_slot.gameObject);
			_eff_click_slot = null;
		}

		_eff_click_slot = mgr_gui.singleton.request_fx_slot_click(gameObject);

		// 강제 타겟팅(하드코딩)
		_con_owner.set_force_target(target);

		_con_owner.set_select_skill(_skill);		// 선택 스킬 보관
		_con_owner.apply_sel_skill();
		_con_owner.stop_move();
		_con_owner.change_state_ai(StateID.ai_use_skill);

		// reset
		apply_reset_manual_skill();
	}

	public void apply_group_cool()
	{
		if (null == _skill)
			return;

		// 동일 그룹 스킬도 쿨타임 적용
		_skill.apply_group();
	}

	public void apply_death(bool p_val)
	{
		return;
	}

	public void set_auto_skill(bool p_val)
	{
		if (null == _con_owner)
			return;

		_con_owner.set_auto_skill(p_val);
	}

	public void set_info(char_skill p_skill)
	{
		_skill = p_skill;
		_con_owner = mgr_obj.singleton.get_obj_by_cid(_skill._cid);

		set_info(_con_owner);

		_cid = _skill._cid;
		_skill_id = _skill.get_skill_id();
		
		_eff_click_slot = null;
		_eff_slot_mp = null;
	}

	public void set_cool_time(float p_rate, int p_time)
	{
	}
	
	private void on_show_tooltip(bool p_show)
	{
		if (_skill == null)
			return;

		if (p_show)
		{
			UITooltip.ShowText(_skill.get_description());			
		}
		else
		{
			UITooltip.ShowText(null);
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
		return _skill.is_cost();
	}


	public void finish_scale()
	{
		Debug.Log("------------------> finish_scale");
	}

	private void qy_load_atls(UnityEngine.Object p_obj)
	{
		if (p_obj == null)
			return;

		if (null == _con_owner)
			return;

		_atl_icon = p_obj as UIAtlas;
		
		storage_char _st_char = _con_owner._char;

		if (null != _spr_icon)
		{
			_spr_icon.atlas = _atl_icon;
			_spr_icon.spriteName = _st_char.get_icon();
		}
	}

	private void qy_load_atls_lu(UnityEngine.Object p_obj)
	{
		if (p_obj == null)
			return;
		
		_atl_lu_icon = p_obj as UIAtlas;
	}

	public Color get_grade(int p_val)
	{
		Color col = Color.white;
		
		string str1 = string.Empty;
		if (p_val == 1)
		{
			str1 = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_1);
		}
		else if (p_val == 2)
		{
			str1 = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_2);
		}
		else if (p_val == 3)
		{
			str1 = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_3);
		}
		else if (p_val == 4)
		{
			str1 = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_4);
		}
		else if (p_val == 5)
		{
			str1 = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_5);
		}
		else if (p_val == 6)
		{
			str1 = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_6);			
		}

		if (string.IsNullOrEmpty(str1))
			return col;
		
		string[] arrays = str1.Split ('|');
		
		for (int i=0; i < arrays.Length; i++)
		{
			string str2 = arrays[i];
			col[i] = float.Parse(str2, System.Globalization.CultureInfo.InvariantCulture);
		}
		
		return col;
	}
	
	public string get_weapon(ZENVOVIA.e_weapon p_val)
	{
		string str = string.Empty;
		
		if (p_val == ZENVOVIA.e_weapon.SWORD_SHIELD)
		{
			str = "tanker_icon";
		}
		else if (p_val == ZENVOVIA.e_weapon.WAND)
		{
			str = "healer_icon";
		}
		else
		{
			str = "sword&staff_icon";
		}
		
		return str;
	}
	
	public Color get_element(ZENVOVIA.e_elem p_val)
	{
		Color col = Color.white;
		
		string str1 = string.Empty;
		if (p_val == ZENVOVIA.e_elem.ALL)
		{
			str1 = string.Empty;
		}
		else if (p_val == ZENVOVIA.e_elem.FIRE)
		{
			str1 = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_FIRE);
		}
		else if (p_val == ZENVOVIA.e_elem.WATER)
		{
			str1 = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_WATER);
		}
		else if (p_val == ZENVOVIA.e_elem.WOOD)
		{
			str1 = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_TREE);
		}
		else if (p_val == ZENVOVIA.e_elem.LIGHT)
		{
			str1 = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_LIGHT);
		}
		else if (p_val == ZENVOVIA.e_elem.DARK)
		{
			str1 = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_DARK);			
		}

		if (string.IsNullOrEmpty(str1))
			return col;
		
		string[] arrays = str1.Split ('|');
		
		for (int i=0; i < arrays.Length; i++)
		{
			string str2 = arrays[i];
			col[i] = float.Parse(str2, System.Globalization.CultureInfo.InvariantCulture);
		}
		
		return col;
	}

	public void create_slot_all()
	{
	}

	public void set_force_cool(bool p_val)
	{
		if (null == _skill)
			return;

		_skill._b_calc_time = p_val;
		_skill.fill_skill_cost();

		_skill._b_init_cost = true;
	}

	public void reqeust_hit_eff()
	{
		mgr_gui.singleton.request_fx_slot_hit(gameObject);

		if (null != _tw_hit_pos)
		{
			_tw_hit_pos.ResetToBeginning();
			_tw_hit_pos.enabled = true;
		}
	}

	public void reqeust_heal_eff()
	{
		mgr_gui.singleton.request_fx_slot_heal(gameObject);
	}

	public void request_scale()
	{
		if (null != _tw_scale)
		{
			_tw_scale.ResetToBeginning();
			_tw_scale.enabled = true;
		}
	}

	public void set_info(obj_container p_con)
	{
		ui_panel_info ui = mgr_blackboard.singleton._save_pl_info;
		if (ui != null)
		{
			if (ui._e_type == ui_panel_info.e_type._collection ||
				ui._e_type == ui_panel_info.e_type._avatar_information)
			{
				if (null != _spr_icon)
				{
					_spr_icon.atlas = _skill.get_atlas();
					_spr_icon.spriteName = _skill.get_icon();
				}

				if (null != _spr_job)
				{
					_spr_job.enabled = false;
				}

				// 이전 상태
				_prev_ani = _skill._prev_ani;

				if (null != _btn_critical)
				{
					_btn_critical.SetActive(false);
				}

				return;
			}
		}
		

		storage_char _st_char = p_con._char;

		if (null != _spr_icon)
		{
			_st_char.load_atlas(new query_async_load( qy_load_atls ));
			_st_char.load_atlas_lu(new query_async_load( qy_load_atls_lu ));
	        _spr_icon.spriteName = _st_char.get_icon();
		}

		string str = _st_char.get_data().get_class_icon();
		
        if (null != _spr_job)
        {
			_spr_job.spriteName = str;
			_spr_job.color = get_element(_st_char.get_element());
        }
	}

	public void on_press_critical()
	{
		if (mgr_input.singleton == null)
			return;
		
		mgr_input.singleton.set_lock_control(true);
		
		_b_pressed = true;
	}
	
	public void on_release_critical()
	{
		if (mgr_input.singleton == null)
			return;
		
		mgr_input.singleton.set_lock_control(false);
		_b_pressed = false;


		// toggle
		_b_critical = !_b_critical;
	}

}
