/*
 * Drives one character slot on a HUD. set_info fills grade colour, element colour, weapon icon,
 * level, enchant and portrait from a character record or container, and Update then polls the
 * bound container every frame. On death the slot shows the dead sprite, drains its HP and MP bars,
 * drops highlight and heal alert, and greys the grade back once, latched by _b_dead; on revival it
 * restores the grade colour. While alive, process_mp tweens the MP bar toward the active skill's
 * cost rate and process_heal toggles the heal alert against a threshold. Input handlers and the
 * skill wrappers forward to the cached skill group, returning early when none is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_account_info : MonoBehaviour
{
	public List< UISprite > _lst_ui_buff = new List< UISprite >();

	public UIProgressBar _pb_hp;
	public TweenUISlider _tw_slider;
	public UIProgressBar _pb_mp;
	public TweenUISlider _tw_slider_mp;
	/// <summary>
	/// Integer part of the active skill's cost that the MP bar was last tweened to; process_mp
	/// compares against it so the tween restarts only on change, and reset_mp and reset zero it so
	/// the next change is picked up.
	/// </summary>
	public int _skill_cost;

	public TweenScroll _tw_scroll;
	public GameObject _eff_select;
	/// <summary>
	/// Highlight scale: on_highlight sets x and y to 1.2 and off_highlight back to 1.0; z is never
	/// written here.
	/// </summary>
	public Vector3 _v_scale = Vector3.one;
	public Color _clr_death = Color.gray;

	public UILabel _lbl_lv;
	public UILabel _lbl_enchant;
	public UISprite _spr_icon;
	public List< UISprite > _lst_grade;
	public UISprite _spr_grade_5;
	public UISprite _spr_grade_back;
	public UISprite _spr_elem;
	public UISprite _spr_job;

	public bool _b_select;

	public ui_panel_hud_top_left _pl_parent;

	public obj_container _con_owner;
	public UISprite _spr_dead;
	/// <summary>
	/// Latches the dead state Update last saw, so the one-shot death and revival steps run only on
	/// the frame the container's state flips.
	/// </summary>
	public bool _b_dead;
	/// <summary>
	/// When set, on_release does not forward to the skill group, leaving the drop to
	/// on_apply_dragdrop.
	/// </summary>
	public bool _b_dragdrop;
	// cache
	public ui_skill_group _skill_group;

	// heal alert
	public float _alert_heal;
	public GameObject _eff_heal;
	// mp
	public bool _b_request_reset;

	// Use this for initialization
	void				Awake ()
	{
	}
	
	void				Start ()
	{
	}
	
	void				Update ()
	{
		if( null != _con_owner )
		{
			if( _con_owner.is_dead() )
			{
				if( null != _spr_dead && !_spr_dead.enabled )
				{
					_spr_dead.enabled = true;
				}
				// First dead frame: HP and MP bars drain to zero, highlight and heal alert are
				// cleared, and the grade back takes the death colour.
				if( !_b_dead )
				{
					reset_hp();
					reset_mp();
					off_highlight();
					off_alert_heal();
					if( _spr_grade_back != null )
					{
						_spr_grade_back.color = _clr_death;
					}
					_b_dead = true;
				}
				else if( null != _tw_slider && _tw_slider.enabled == false && _pb_hp.value > 0.0f )
				{
					// Still dead with the HP tween idle but the bar above zero, for example after
					// a set_hp tween ran post-death, so it is drained again.
					reset_hp();
				}
			}
			else
			{
				// MP and heal-alert updates run only for a living container.
				process_mp();
				process_heal();

				if( null != _spr_dead && _spr_dead.enabled )
				{
					_spr_dead.enabled = false;
				}
				// Revival frame: the grade colour is rebuilt from the character's grade to replace
				// the death colour.
				if( _b_dead )
				{
					storage_char c = _con_owner._char;
					_spr_grade_back.color = get_grade( c.get_grade() );

					_b_dead = false;
				}
			}
		}
	}

	public void				pre_setting()
	{
		if(_eff_select != null)
		{
			_eff_select.SetActive(false);
		}
	}

	public void				off_highlight()
	{
		_v_scale.x = 1.0f;
		_v_scale.y = 1.0f;

		_b_select = false;
	}

	public void				on_highlight()
	{
		// A dead slot cannot be highlighted; the scale and _b_select stay as they are.
		if( null != _con_owner && _con_owner.is_dead() )
		{
			return;
		}

		_v_scale.x = 1.2f;
		_v_scale.y = 1.2f;

		_b_select = true;
	}

	public void				on_alert_heal()
	{
		if( _eff_heal != null && false == _eff_heal.activeSelf )
		{
			_eff_heal.SetActive( true );
		}
	}

	public void				off_alert_heal()
	{
		if( _eff_heal != null && true == _eff_heal.activeSelf )
		{
			_eff_heal.SetActive( false );
		}
	}

	/// <summary>
	/// Locks control for the duration of the press; on_release and on_tut_release unlock it.
	/// </summary>
	public void				on_press()
	{
		if( mgr_input.singleton == null )
		{
			return;
		}
		// skill group을 사용하는 press는 여기서 packet 동작을 하지 말자
		//		체크 전용으로 판단하자
		mgr_input.singleton.set_lock_control( true );
	}

	/// <summary>
	/// Control is unlocked before any early return, so a press on an unparented or dead slot never
	/// leaves input locked.
	/// </summary>
	public void				on_release()
	{
		if( mgr_input.singleton == null )
		{
			return;
		}
		// skill group을 사용하는 press는 여기서 packet 동작을 하지 말자
		//		체크 전용으로 판단하자
		mgr_input.singleton.set_lock_control( false );

		if( null == _pl_parent )
		{
			return;
		}
		if( null != _con_owner && _con_owner.is_dead() )
		{
			return;
		}

		bool b_skill = false;
		{
			b_skill = true;
		}

		// A release that ended a drag is not treated as a tap here.
		if( b_skill && _b_dragdrop == false )
		{
			if( null != _skill_group )
			{
				_skill_group.on_apply_release();
			}
		}
	}
	/// <summary>
	/// Same unlock and guards as on_release, but forwards the tutorial release and ignores
	/// _b_dragdrop.
	/// </summary>
	public void				on_tut_release()
	{
		if( mgr_input.singleton == null )
		{
			return;
		}
		// skill group을 사용하는 press는 여기서 packet 동작을 하지 말자
		//		체크 전용으로 판단하자
		mgr_input.singleton.set_lock_control( false );

		if( null == _pl_parent )
		{
			return;
		}
		if( null != _con_owner && _con_owner.is_dead() )
		{
			return;
		}

		{
			if( null != _skill_group )
			{
				_skill_group.on_apply_tut_release();
			}
		}
	}

	/// <summary>
	/// Forwards a completed drop to the skill group; unlike the release handlers it does not touch
	/// the input lock.
	/// </summary>
	public void				on_apply_dragdrop()
	{
		if( null == _pl_parent )
		{
			return;
		}
		if( null != _con_owner && _con_owner.is_dead() )
		{
			return;
		}

		bool b_skill = false;
		{
			b_skill = true;
		}

		if( b_skill )
		{
			if( null != _skill_group )
			{
				_skill_group.on_apply_dragdrop();
			}
		}
	}

	//---------------------------------------------------------------------------------------------
	public void				add_buff()
	{
	}

	public void				remove_buff()
	{
	}
	
	//---------------------------------------------------------------------------------------------
	public void				set_info( storage_char p_char )
	{
		// Fills the display from a bare record without rebinding _con_owner, so Update keeps
		// polling any previously bound container and the element comes from the record; reset_mp
		// at the end does nothing unless a container is bound.
		storage_char c = p_char;

		if( _spr_grade_back != null )
		{
			_spr_grade_back.color = get_grade( c.get_grade() );
		}
		if( _spr_elem != null )
		{
			_spr_elem.color = get_element( c.get_element() );
		}

		string s_name = get_weapon( c.get_weapon_type() );
		if( _spr_job != null )
		{
			_spr_job.spriteName = s_name;
		}

		if( null != _lbl_lv )
		{
			_lbl_lv.text = string.Format( "LV.{0}", c.get_level() );
		}
		if( null != _lbl_enchant )
		{
			// NGUI colour markup; an enchant of 3 renders as a cyan "+3".
			_lbl_enchant.text = string.Format( "[00ffff]+{0}[-]", c.get_enchant() );
		}

		// The portrait changes only when the record supplies an atlas; otherwise the previous icon
		// stays.
		if( null != _spr_icon && null != c.get_atlas() )
		{
			_spr_icon.atlas = c.get_atlas();
			_spr_icon.spriteName = c.get_icon();
		}

		reset_mp();
	}

	public void				reset_skill_group()
	{
		if( null != _skill_group )
		{
			_skill_group.reset();
		}
	}

	/// <summary>
	/// Binds the container and applies the dead state immediately; _b_dead is left alone, so if the
	/// container is dead the next Update still runs the one-shot death steps.
	/// </summary>
	public void				set_info( obj_container p_con )
	{
		_con_owner = p_con;

		storage_char c = p_con._char;

		if( _spr_grade_back != null )
		{
			_spr_grade_back.color = get_grade( c.get_grade() );
		}
		if( _spr_elem != null )
		{
			_spr_elem.color = get_element( _con_owner.get_element() );
		}
		string s_name = get_weapon( p_con.get_weapon_type() );
		if( _spr_job != null )
		{
			_spr_job.spriteName = s_name;
		}

		if( null != _lbl_lv )
		{
			_lbl_lv.text = string.Format( "LV.{0}", c.get_level() );
		}
		if( null != _lbl_enchant )
		{
			_lbl_enchant.text = string.Format( "[00ffff]+{0}[-]", c.get_enchant() );
		}

		if( null != _spr_icon && null != c.get_atlas() )
		{
			_spr_icon.atlas = c.get_atlas();
			_spr_icon.spriteName = c.get_icon();
		}
		if( _con_owner.is_dead() )
		{
			off_highlight();
			off_alert_heal();
			if( null != _spr_dead )
			{
				_spr_dead.enabled = true;
			}
		}
		else if( null != _spr_dead && _spr_dead.enabled )
		{
			_spr_dead.enabled = false;
		}

		reset_mp();
	}

	/// <summary>
	/// Performs the same binding and display steps as set_info(obj_container).
	/// </summary>
	public void				set_info_with_skill( obj_container p_con, char_skill p_skill )
	{
		_con_owner = p_con;

		storage_char c = p_con._char;

		if( _spr_grade_back != null )
		{
			_spr_grade_back.color = get_grade( c.get_grade() );
		}
		if( _spr_elem != null )
		{
			_spr_elem.color = get_element( _con_owner.get_element() );
		}
		string s_name = get_weapon( p_con.get_weapon_type() );
		if( _spr_job != null )
		{
			_spr_job.spriteName = s_name;
		}

		if( null != _lbl_lv )
		{
			_lbl_lv.text = string.Format( "LV.{0}", c.get_level() );
		}
		if( null != _lbl_enchant )
		{
			_lbl_enchant.text = string.Format( "[00ffff]+{0}[-]", c.get_enchant() );
		}

		if( null != _spr_icon && null != c.get_atlas() )
		{
			_spr_icon.atlas = c.get_atlas();
			_spr_icon.spriteName = c.get_icon();
		}
		if( _con_owner.is_dead() )
		{
			off_highlight();
			off_alert_heal();
			if( null != _spr_dead )
			{
				_spr_dead.enabled = true;
			}
		}
		else if( null != _spr_dead && _spr_dead.enabled )
		{
			_spr_dead.enabled = false;
		}

		reset_mp();
	}

	/// <summary>
	/// Updates for any container other than the bound one are ignored.
	/// </summary>
	public void				set_hp( obj_container p_con, float p_val )
	{
		if( null == _con_owner )
		{
			return;
		}
		if( _con_owner != p_con )
		{
			return;
		}

		if( null == _pb_hp )
		{
			return;
		}

		if( null != _tw_slider )
		{
			_tw_slider.method = UITweener.Method.BounceIn;
			// The tween starts from the bar's current value, so a new update mid-animation
			// continues from where the bar is rather than jumping; ResetToBeginning precedes
			// enabling so it replays from that start.
			_tw_slider.from = _pb_hp.value;
			_tw_slider.to = p_val;

			_tw_slider.ResetToBeginning();
			_tw_slider.enabled = true;
		}
	}

	/// <summary>
	/// Invoked by name when the reset tween ends; clearing the flag lets process_mp resume.
	/// </summary>
	public void				finish_reset_mp()
	{
		_b_request_reset = false;
	}

	public void				reset_hp()
	{
		if( null == _pb_hp )
		{
			return;
		}

		if( null != _tw_slider )
		{
			_tw_slider.method = UITweener.Method.BounceIn;
			_tw_slider.from = _pb_hp.value;
			_tw_slider.to = 0f;

			_tw_slider.ResetToBeginning();
			_tw_slider.enabled = true;
		}
	}

	/// <summary>
	/// Hides the thumb, then, if there is an active skill, zeroes _skill_cost, tweens MP to 0 over
	/// 0.5 s and sets _b_request_reset, which blocks process_mp until finish_reset_mp runs. Without
	/// an active skill the bar value is left untouched.
	/// </summary>
	public void				reset_mp()
	{
		if( null == _con_owner )
		{
			return;
		}
		if( null == _pb_mp || null == _tw_slider_mp )
		{
			return;
		}

		if( null != _pb_mp.thumb )
		{
			if( _pb_mp.thumb.gameObject.activeSelf )
			{
				_pb_mp.thumb.gameObject.SetActive( false );
			}
		}

		if( _skill_group == null )
		{
			return;
		}

		char_skill s = _skill_group.get_active_skill();
		if( s == null )
		{
			return;
		}

		_skill_cost = 0;

		_tw_slider_mp.eventReceiver = gameObject;
		_tw_slider_mp.callWhenFinished = "finish_reset_mp";
		_tw_slider_mp.method = UITweener.Method.BounceIn;
		_tw_slider_mp.from = _pb_mp.value;
		_tw_slider_mp.to = 0f;
		_tw_slider_mp.duration = 0.5f;

		_tw_slider_mp.ResetToBeginning();
		_tw_slider_mp.enabled = true;

		_b_request_reset = true;
	}

	public void				process_mp()
	{
		if( null == _pb_mp || null == _tw_slider_mp )
		{
			return;
		}

		// The thumb is hidden when the bar is almost empty or almost full, e.g. 0.003 or 0.96, and
		// this check runs even while a reset is pending.
		if( _pb_mp.value <= 0.005f || _pb_mp.value >= 0.952f )
		{
			if( null != _pb_mp.thumb )
			{
				if( _pb_mp.thumb.gameObject.activeSelf )
				{
					_pb_mp.thumb.gameObject.SetActive( false );
				}
			}
		}

		if( _b_request_reset )
		{
			return;
		}
		if( null == _con_owner )
		{
			return;
		}

		if( _skill_group == null )
		{
			return;
		}
		
		char_skill s = _skill_group.get_active_skill();
		if( s == null )
		{
			return;
		}

		// Costs are compared as truncated integers: 12.4 and 12.9 both give 12, so no new tween
		// starts until the whole part changes.
		if( _skill_cost == (int)s._current_cost )
		{
			return;
		}
		_skill_cost = (int)s._current_cost;
		float f_val;
		// The target fill comes from the skill's cost rate; the short 0.1 s tween shows the thumb
		// while moving and finish_change_mp hides it again.
		f_val = s.get_rate_cost();

		_tw_slider_mp.eventReceiver = gameObject;
		_tw_slider_mp.callWhenFinished = "finish_change_mp";
		_tw_slider_mp.method = UITweener.Method.BounceIn;
		_tw_slider_mp.from = _pb_mp.value;
		_tw_slider_mp.to = f_val;
		_tw_slider_mp.duration = 0.1f;

		_tw_slider_mp.ResetToBeginning();
		_tw_slider_mp.enabled = true;

		if( null != _pb_mp.thumb )
		{
			if( !_pb_mp.thumb.gameObject.activeSelf )
			{
				_pb_mp.thumb.gameObject.SetActive( true );
			}
		}
	}

	/// <summary>
	/// Called by name at the end of the cost tween started in process_mp.
	/// </summary>
	public void				finish_change_mp()
	{
		if( null != _pb_mp.thumb )
		{
			if( _pb_mp.thumb.gameObject.activeSelf )
			{
				_pb_mp.thumb.gameObject.SetActive( false );
			}
		}
	}

	public void				process_heal()
	{
		if( null == _con_owner )
		{
			return;
		}

		float f_val = _con_owner.get_hp();
		if( f_val <= _alert_heal )
		{
			on_alert_heal();
		}
		else
		{
			off_alert_heal();
		}
	}

	/// <summary>
	/// Maps grades 1 to 6 to a table string, splits it on '|' and parses each part with the
	/// invariant culture into colour components by index (r, g, b, a), starting from white so
	/// absent components stay 1; e.g. "1|0.5|0" gives (1, 0.5, 0, 1).
	/// </summary>
	public Color			get_grade( int p_val )
	{
		Color c = Color.white;
		string s = string.Empty;

		if( p_val == 1 )
		{
			s = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_GRADE_1 );
		}
		else if( p_val == 2 )
		{
			s = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_GRADE_2 );
		}
		else if( p_val == 3 )
		{
			s = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_GRADE_3 );
		}
		else if( p_val == 4 )
		{
			s = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_GRADE_4 );
		}
		else if( p_val == 5 )
		{
			s = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_GRADE_5 );
		}
		else if( p_val == 6 )
		{
			s = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_GRADE_6 );
		}

		string[] sa = s.Split('|');
		for( int i = 0; i < sa.Length; i++ )
		{
			string ss = sa[i];
			c[i] = float.Parse( ss, System.Globalization.CultureInfo.InvariantCulture );
		}
		
		return c;
	}

	/// <summary>
	/// Sword-and-shield and wand have their own sprites; every other weapon type uses the shared
	/// sprite name.
	/// </summary>
	public string				get_weapon( ZENVOVIA.e_weapon p_val )
	{
		string s = string.Empty;

		if( p_val == ZENVOVIA.e_weapon.SWORD_SHIELD )
		{
			s = "tanker_icon";
		}
		else if( p_val == ZENVOVIA.e_weapon.WAND )
		{
			s = "healer_icon";
		}
		else
		{
			s = "sword&staff_icon";
		}

		return s;
	}

	/// <summary>
	/// ALL and any element not listed leave the string empty and return plain white; otherwise
	/// parsed like get_grade.
	/// </summary>
	public Color				get_element( ZENVOVIA.e_elem p_val )
	{
		Color c = Color.white;
		string s = string.Empty;
		
		if( p_val == ZENVOVIA.e_elem.ALL )
		{
			s = string.Empty;
		}
		else if( p_val == ZENVOVIA.e_elem.FIRE )
		{
			s = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_FIRE );
		}
		else if( p_val == ZENVOVIA.e_elem.WATER )
		{
			s = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_WATER );
		}
		else if( p_val == ZENVOVIA.e_elem.WOOD )
		{
			s = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_TREE );
		}
		else if( p_val == ZENVOVIA.e_elem.LIGHT )
		{
			s = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_LIGHT );
		}
		else if( p_val == ZENVOVIA.e_elem.DARK )
		{
			s = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_DARK );
		}

		if( string.IsNullOrEmpty( s ) )
		{
			return c;
		}

		string[] sa = s.Split('|');
		for( int i = 0; i < sa.Length; i++ )
		{
			string ss = sa[i];
			c[i] = float.Parse( ss, System.Globalization.CultureInfo.InvariantCulture );
		}
		
		return c;
	}


	// skill group
	public void					add_skill_in_empty( char_skill p_skill )
	{
		if( null == _skill_group )
		{
			return;
		}
		_skill_group.add_skill_in_empty( p_skill );
	}

	public void					set_auto_skill( bool p_val )
	{
		if( null == _skill_group )
		{
			return;
		}
		_skill_group.set_auto_skill( p_val );
	}

	public void					apply_group_cool()
	{
		if( null == _skill_group )
		{
			return;
		}
		_skill_group.apply_group_cool();
	}

	public void					apply_manual_skill( char_skill p_skill )
	{
		if( null == _skill_group )
		{
			return;
		}
		_skill_group.apply_manual_skill( p_skill );
	}

	public void					apply_manual_toggle_skill( char_skill p_skill )
	{
		if( null == _skill_group )
		{
			return;
		}
		_skill_group.apply_toggle( p_skill );
	}

	public void					apply_manual_reset_skill( char_skill p_skill )
	{
		if( null == _skill_group )
		{
			return;
		}
		// The skill group receives both the skill's _cid and the skill itself.
		_skill_group.apply_reset_manual_skill( p_skill._cid, p_skill );
	}

	public void					set_process_external( bool p_val )
	{
		if( null == _skill_group )
		{
			return;
		}
		_skill_group.set_process_external( p_val );
	}

	public void					process_external( float p_delta )
	{
		if( null == _skill_group )
		{
			return;
		}
		_skill_group.process_external( p_delta );
	}

	public void					apply_save_info()
	{
	}

	/// <summary>
	/// Unbinds the container and deactivates the slot, so Unity stops calling Update; zeroing
	/// _skill_cost makes the next bound skill's cost always trigger an MP tween.
	/// </summary>
	public void					reset()
	{
		_con_owner = null;
		gameObject.SetActive( false );

		_skill_cost = 0;

		if( _skill_group != null )
		{
			_skill_group.reset();
		}
	}

	public void					request_fill_skill_cost()
	{
		if( null == _skill_group )
		{
			return;
		}
		_skill_group.request_fill_skill_cost();
	}

	/// <summary>
	/// Reports false when no skill group is set.
	/// </summary>
	public bool					is_fill_skill_cost()
	{
		if( null == _skill_group )
		{
			return false;
		}
		return _skill_group.is_fill_skill_cost();
	}

	public bool					enable_skill_use()
	{
		if( null == _skill_group )
		{
			return false;
		}
		return _skill_group.enable_skill_use();
	}

	public void					set_enable_skill_use( bool p_val )
	{
		if( null == _skill_group )
		{
			return;
		}
		_skill_group.set_enable_skill_use( p_val );
	}
}
