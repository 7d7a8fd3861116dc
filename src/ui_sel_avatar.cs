/*
 * Shows one character slot built from an obj_container or a storage_char: portrait, grade and
 * element tints, weapon icon, level and enchant labels, HP and MP bars, a death overlay and a
 * low-HP heal alert. A set_info overload fills the static parts and stores the owner. Update then
 * polls that owner every frame: it runs a one-time death setup, or refreshes the MP bar and heal
 * alert while the character is alive. HP changes arrive from outside through set_hp. Press,
 * release and drag-drop input, as well as every skill command, are forwarded to the attached
 * ui_skill_group, and each forwarding method does nothing when no group is assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ui_sel_avatar : MonoBehaviour {
	public UIProgressBar _pb_hp;
	/// <summary>
	/// Tween that animates the HP bar. set_hp and reset_hp load its from value with _pb_hp's
	/// current value before restarting it.
	/// </summary>
	public TweenUISlider _tw_slider;
	public UIProgressBar _pb_mp;
	public TweenUISlider _tw_slider_mp;
	/// <summary>
	/// Integer part of the active skill's cost that the MP bar last tweened to. process_mp retweens
	/// only when this differs from the current cost, and reset_mp sets it to 0 to force the next
	/// refresh.
	/// </summary>
	public int _skill_cost;
	public TweenScroll _tw_scroll;
	public GameObject _eff_select;
	public UILabel _lbl_lv;
	public UILabel _lbl_enchant;
	public UISprite _spr_icon;
	public List<UISprite> _lst_grade;
	public List<UISprite> _lst_ui_buff = new List<UISprite>();
	public UISprite _spr_grade_5;
	public UISprite _spr_grade_back;
	public UISprite _spr_elem;
	public UISprite _spr_job;
	public Vector3 _v_scale = Vector3.one;
	public bool _b_select;
	public ui_panel_hud_top_left _pl_parent;
	public obj_container _con_owner;
	public UISprite _spr_dead;
	/// <summary>
	/// Death latch, so the setup in Update's dead branch runs once for each death instead of every
	/// frame.
	/// </summary>
	public bool _b_dead;
	/// <summary>
	/// While true, on_release skips the skill group's release handling. on_tut_release and
	/// on_apply_dragdrop do not check it.
	/// </summary>
	public bool _b_dragdrop;
	public ui_skill_group _skill_group;
	/// <summary>
	/// HP threshold, in the same units as obj_container.get_hp(). At or below it, process_heal
	/// shows _eff_heal.
	/// </summary>
	public float _alert_heal;
	public GameObject _eff_heal;
	public Color _clr_death = Color.gray;
	/// <summary>
	/// True while reset_mp's drain tween runs. process_mp stops before any cost update until the
	/// finish_reset_mp callback clears it.
	/// </summary>
	public bool _b_request_reset;

	// Use this for initialization
	void Awake () {
		
	}
	
	void Start () {

	}

	// Update is called once per frame
	void Update () {
        if (null != _con_owner)
        {
            if (_con_owner.is_dead())
            {
                if (null != _spr_dead)
                {
                    if (!_spr_dead.enabled)
                    {
                        _spr_dead.enabled = true;
                    }
                }
                // First dead frame: the HP bar tweens to zero, the MP bar drains, the highlight is
                // dropped and the grade backing turns _clr_death.
                if (!_b_dead)
                {
                    reset_hp();
                    reset_mp();
                    off_highlight();

                    if (_spr_grade_back != null)
                    {
                        _spr_grade_back.color = _clr_death;
                    }

                    _b_dead = true;
                }
                else
                {
                    // Later dead frames: if the HP tween has stopped but the bar is still above
                    // zero (for example after a set_hp call during death), the bar is tweened to
                    // zero again.
                    if (null != _tw_slider)
                    {
                        if (!_tw_slider.enabled && _pb_hp.value > 0)
                        {
                            reset_hp();
                        }
                    }
                }
            }
            else
            {
                // Only a living owner's MP bar and heal alert are refreshed, so a dead slot keeps
                // the drained bar and the alert state set at death.
                process_mp();
                process_heal();
                if (null != _spr_dead)
                {
                    if (_spr_dead.enabled)
                    {
                        _spr_dead.enabled = false;
                    }
                }

                // Revival check. The grade colour comes back from the character's grade, and the
                // flag clears so a later death runs the setup again. _spr_grade_back is
                // null-checked here, as in the death branch.
                if (_b_dead)
                {
                    storage_char stg = _con_owner._char;
                    if (_spr_grade_back != null)
                        _spr_grade_back.color = get_grade(stg.get_grade());
                    _b_dead = false;
                }
            }

        }

    }

    /// <summary>
    /// Hides the selection effect object.
    /// </summary>
    public void pre_setting()
    {
        if (_eff_select != null)
        {
            _eff_select.SetActive(false);
        }
    }

	/// <summary>
	/// Returns the scale to 1 and clears the selection flag. The death setup and the dead branches
	/// of set_info call it.
	/// </summary>
	public void off_highlight()
	{
		_v_scale.x = 1;
		_v_scale.y = 1;
        _b_select = false;
    }

	/// <summary>
	/// A dead owner cannot be highlighted. Otherwise the scale is set to 1.2 in x and y and the
	/// slot is marked selected.
	/// </summary>
	public void on_highlight()
	{
        if (null != _con_owner)
        {
            if (_con_owner.is_dead())
            {
                return;
            }
        }
        _v_scale.x = 1.2f;
		_v_scale.y = 1.2f;
        _b_select = true;
    }

    /// <summary>
    /// Shows and hides the heal alert effect. The activeSelf checks mean SetActive runs only when
    /// the state actually changes, which matters because process_heal calls one of these every
    /// frame.
    /// </summary>
    public void on_alert_heal()
    {
        if (_eff_heal != null)
        {
            if (!_eff_heal.activeSelf)
            {
                _eff_heal.SetActive(true);
            }
        }
    }

    public void off_alert_heal()
    {
        if (_eff_heal != null)
        {
            if (_eff_heal.activeSelf)
            {
                _eff_heal.SetActive(false);
            }
        }
    }

	/// <summary>
	/// Locks control while the slot is pressed. on_release and on_tut_release unlock it.
	/// </summary>
	public void on_press()
	{
        if (null == mgr_input.singleton)
        {
            return;
        }
		mgr_input.singleton.set_lock_control(true);
	}

	public void on_release()
	{
        if (null == mgr_input.singleton)
        {
            return;
        }
        // The unlock comes before the parent and death checks, so releasing always clears the
        // press lock whenever mgr_input exists, even on a dead slot.
        mgr_input.singleton.set_lock_control(false);

        if (null == _pl_parent)
        {
            return;
        }
        if(null != _con_owner)
        {
            if (_con_owner.is_dead())
            {
                return;
            }
        }

        bool bl_enable = false;
        bl_enable = true;
        if (bl_enable && !_b_dragdrop)
        {
            if (null != _skill_group)
            {
                _skill_group.on_apply_release();

            }
        }

	}

    /// <summary>
    /// Tutorial form of on_release. It releases the lock the same way, but it ignores _b_dragdrop
    /// and calls the group's tutorial handler.
    /// </summary>
    public void on_tut_release()
    {
        if (null == mgr_input.singleton)
        {
            return;
        }
        mgr_input.singleton.set_lock_control(false);

        if (null == _pl_parent)
        {
            return;
        }
        if (null != _con_owner)
        {
            if (_con_owner.is_dead())
            {
                return;
            }
        }
        if (null != _skill_group)
        {
            _skill_group.on_apply_tut_release();

        }

    }

    /// <summary>
    /// Applies a drop onto this slot through the skill group. It needs a parent panel and a living
    /// owner, and it leaves the input lock alone.
    /// </summary>
    public void on_apply_dragdrop()
    {
        if (null == _pl_parent)
        {
            return;
        }
        if (null != _con_owner)
        {
            if (_con_owner.is_dead())
            {
                return;
            }
        }
        bool bl_enable = false;
        bl_enable = true;
        if (bl_enable)
        {
            if (null != _skill_group)
            {
                _skill_group.on_apply_dragdrop();

            }
        }
    }

    public void add_buff()
    {
    }

    public void remove_buff()
    {
    }

    /// <summary>
    /// Fills the static display from stored data alone and does not set _con_owner. The closing
    /// reset_mp therefore acts only if an owner was stored by an earlier call.
    /// </summary>
    public void set_info(storage_char p_char)
    {
        storage_char stg = p_char;
        if (_spr_grade_back != null)
        {
            _spr_grade_back.color = get_grade(stg.get_grade());
        }

        if (_spr_elem != null)
        {
            _spr_elem.color = get_element(stg.get_element());
        }

        string str_wp = get_weapon(stg.get_weapon_type());
        if (_spr_job != null)
        {
            _spr_job.spriteName = str_wp;
        }

        if (null != _lbl_lv)
        {
            // For example, level 12 gives "LV.12".
            _lbl_lv.text = string.Format("LV.{0}", stg.get_level());
        }

        if (null != _lbl_enchant)
        {
            _lbl_enchant.text = string.Format("[00ffff]+{0}[-]", stg.get_enchant());
        }

        if (null != _spr_icon)
        {
            // Atlas and sprite are changed together and only when an atlas exists, so a missing
            // atlas leaves the previous portrait in place.
            if (null != stg.get_atlas())
            {
                _spr_icon.atlas = stg.get_atlas();
                _spr_icon.spriteName = stg.get_icon();
            }
        }

        reset_mp();
    }

    public void reset_skill_group()
    {
        if (_skill_group != null)
        {
            _skill_group.reset();
        }
    }
    /// <summary>
    /// Binds the slot to a live container. Element and weapon type come from the container, while
    /// grade, level, enchant and icon come from its storage_char.
    /// </summary>
    public void set_info(obj_container p_con)
    {
        _con_owner = p_con;
        storage_char stg = p_con._char;
        if (_spr_grade_back != null)
        {
            _spr_grade_back.color = get_grade(stg.get_grade());
        }

        if (_spr_elem != null)
        {
            _spr_elem.color = get_element(_con_owner.get_element());
        }

        string str_wp = get_weapon((p_con.get_weapon_type()));
        if (_spr_job != null)
        {
            _spr_job.spriteName = str_wp;
        }

        if (null != _lbl_lv)
        {
            _lbl_lv.text = string.Format("LV.{0}", stg.get_level());
        }

        if (null != _lbl_enchant)
        {
            _lbl_enchant.text = string.Format("[00ffff]+{0}[-]", stg.get_enchant());
        }

        if (null != _spr_icon)
        {
            if (null != stg.get_atlas())
            {
                _spr_icon.atlas = stg.get_atlas();
                _spr_icon.spriteName = stg.get_icon();
            }
        }

        // Shows the dead overlay immediately rather than waiting for Update. _b_dead is left
        // unchanged, so Update's one-time death setup still runs on the next frame if it has not
        // run yet.
        if (_con_owner.is_dead())
        {
            off_highlight();
            off_alert_heal();
            if (null != _spr_dead)
            {
                _spr_dead.enabled = true;
            }
        }
        else
        {
            if (null != _spr_dead)
            {
                if (_spr_dead.enabled)
                {
                    _spr_dead.enabled = false;
                }
            }
        }
        reset_mp();
    }

    /// <summary>
    /// Follows the same steps as set_info(obj_container).
    /// </summary>
    public void set_info_with_skill(obj_container p_con, char_skill p_skill)
    {
        _con_owner = p_con;
        storage_char stg = p_con._char;
        if (_spr_grade_back != null)
        {
            _spr_grade_back.color = get_grade(stg.get_grade());
        }

        if (_spr_elem != null)
        {
            _spr_elem.color = get_element(_con_owner.get_element());
        }

        string str_wp = get_weapon((p_con.get_weapon_type()));
        if (_spr_job != null)
        {
            _spr_job.spriteName = str_wp;
        }

        if (null != _lbl_lv)
        {
            _lbl_lv.text = string.Format("LV.{0}", stg.get_level());
        }

        if (null != _lbl_enchant)
        {
            _lbl_enchant.text = string.Format("[00ffff]+{0}[-]", stg.get_enchant());
        }

        if (null != _spr_icon)
        {
            if (null != stg.get_atlas())
            {
                _spr_icon.atlas = stg.get_atlas();
                _spr_icon.spriteName = stg.get_icon();
            }
        }

        if (_con_owner.is_dead())
        {
            off_highlight();
            off_alert_heal();
            if (null != _spr_dead)
            {
                _spr_dead.enabled = true;
            }
        }
        else
        {
            if (null != _spr_dead)
            {
                if (_spr_dead.enabled)
                {
                    _spr_dead.enabled = false;
                }
            }
        }
        reset_mp();
    }

    /// <summary>
    /// Accepts HP only for the bound container. Updates for any other container, or arriving before
    /// binding, are ignored.
    /// </summary>
    public void set_hp(obj_container p_con, float p_val)
    {
        if (null == _con_owner)
        {
            return;
        }

        if (_con_owner != p_con)
        {
            return;
        }

        // The heal or hit effect is picked by comparing the new value with the bar's current
        // value, before the bar is retweened. It is skipped when no health bar is assigned.
        if (_skill_group != null && null != _pb_hp)
        {
            // Only a strict increase counts as a heal. With the bar at 0.6, a value of 0.8
            // requests the heal effect, while 0.6 or 0.4 requests the hit effect.
            if (_pb_hp.value < p_val)
            {
                _skill_group.reqeust_heal_eff();
            }
            else
            {
                _skill_group.reqeust_hit_eff();
            }
        }

        if (null == _pb_hp)
        {
            return;
        }
		if (_tw_slider != null) {
            _tw_slider.method = UITweener.Method.BounceIn;
            _tw_slider.from = _pb_hp.value;
            _tw_slider.to = p_val;
			_tw_slider.ResetToBeginning ();
			_tw_slider.enabled = true;
		}
    }

    /// <summary>
    /// Tween callback named by string in reset_mp. Renaming this method would leave
    /// _b_request_reset set and block MP updates.
    /// </summary>
    public void finish_reset_mp()
    {
        _b_request_reset = false;
    }

    /// <summary>
    /// Tweens the HP bar from its current value to 0.
    /// </summary>
    public void reset_hp()
    {
        if (null == _pb_hp)
        {
            return;
        }
        if (_tw_slider != null)
        {
            _tw_slider.method = UITweener.Method.BounceIn;
            _tw_slider.from = _pb_hp.value;
            _tw_slider.to = 0;
            _tw_slider.ResetToBeginning();
            _tw_slider.enabled = true;
            
        }
    }

    public void reset_mp()
    {
        if(null == _con_owner)
        {
            return;
        }

        if (null == _pb_mp || null == _tw_slider_mp)
        {
            return;
        }

        // The thumb is hidden before the group check, so it disappears even when no drain follows.
        if (null != _pb_mp.thumb)
        {
            if (_pb_mp.thumb.gameObject.activeSelf)
            {
                _pb_mp.thumb.gameObject.SetActive(false);
            }
        }

        if (null == _skill_group)
        {
            return;
        }

        char_skill skill = _skill_group.get_active_skill();
        if(skill == null)
        {
            return;
        }
        // Zeroing the cached cost makes the next process_mp after the drain see a change and
        // retween, unless the integer cost really is 0.
        _skill_cost = 0;

        _tw_slider_mp.eventReceiver = this.gameObject;
        _tw_slider_mp.callWhenFinished = "finish_reset_mp";
        _tw_slider_mp.method = UITweener.Method.BounceIn;
        _tw_slider_mp.from = _pb_mp.value;
        _tw_slider_mp.to = 0;
        // A 0.5 second drain. The callback then clears _b_request_reset, after which process_mp
        // may refill the bar.
        _tw_slider_mp.duration = 0.5f;
        _tw_slider_mp.ResetToBeginning();
        _tw_slider_mp.enabled = true;

        _b_request_reset = true;
    }

    public void process_mp()
    {
        if (null == _pb_mp || null == _tw_slider_mp)
        {
            return;
        }

        // The thumb is hidden near either end of the bar (at or below 0.005, or at or above
        // 0.952), whatever else happens below.
        if (_pb_mp.value <= 0.005f || 0.952 <= _pb_mp.value)
        {
            if (null != _pb_mp.thumb)
            {
                _pb_mp.thumb.gameObject.SetActive(false);
            }
        }
        else
        {
        }

        if (_b_request_reset)
        {
            return;
        }

        if (null == _con_owner)
        {
            return;
        }

        if (null == _skill_group)
        {
            return;
        }

        char_skill skill = _skill_group.get_active_skill();
        if (skill == null)
        {
            return;
        }

        // Costs are compared after truncation to int. Going from 12.2 to 12.9 keeps 12 and does
        // not retween, while reaching 13.0 does.
        if (_skill_cost == (int)skill._current_cost)
        {
            return;
        }

        _skill_cost = (int)skill._current_cost;

        // The bar target comes from get_rate_cost, not from the cached integer. The short 0.1
        // second tween runs with the thumb shown, and finish_change_mp hides it again.
        float p_val = skill.get_rate_cost();     
        _tw_slider_mp.eventReceiver = this.gameObject;
        _tw_slider_mp.callWhenFinished = "finish_change_mp";
        _tw_slider_mp.method = UITweener.Method.BounceIn;
        _tw_slider_mp.from = _pb_mp.value;
        _tw_slider_mp.to = p_val;
        _tw_slider_mp.duration = 0.1f;
        _tw_slider_mp.ResetToBeginning();
        _tw_slider_mp.enabled = true;

        
        if (null != _pb_mp.thumb)
        {
            if (!_pb_mp.thumb.gameObject.activeSelf)
            {
                _pb_mp.thumb.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Tween callback named by string in process_mp. It hides the thumb once the cost tween has
    /// finished.
    /// </summary>
    public void finish_change_mp()
    {
        if (null != _pb_mp.thumb)
        {
            if (_pb_mp.thumb.gameObject.activeSelf)
            {
                _pb_mp.thumb.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Called every living frame. Equal HP counts as low, so with _alert_heal at 50, an HP of 50
    /// shows the alert and 51 hides it.
    /// </summary>
    public void process_heal()
    {
        if (null == _con_owner)
        {
            return;
        }

        float p_hp = _con_owner.get_hp();
        if(p_hp <= _alert_heal)
        {
            on_alert_heal();
        }
        else
        {
            off_alert_heal();
        }
    }

	/// <summary>
	/// Builds a grade colour from the coding string table, which is read only for grades 1 to 6.
	/// </summary>
	public Color get_grade(int p_val)
	{
		Color cr = Color.white;
		string str = string.Empty;
		if(p_val == 1)
		{
			str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_1);
		}
		else if(p_val == 2)
		{
			str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_2);
		}
		else if(p_val == 3)
		{
			str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_3);
		}
		else if(p_val == 4)
		{
			str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_4);
		}
		else if(p_val == 5)
		{
			str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_5);
		}
		else if(p_val == 6)
		{
			str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_6);
		}
		// The string is split on '|' and each part, parsed with the invariant culture, fills the
		// colour channel with the same index (r, g, b, a). "1|0.5|0|1" gives r=1, g=0.5, b=0, a=1.
		// Channels without a part keep white's value of 1.
		string[] str_cul = str.Split('|');
		for (int i = 0; i < str_cul.Length; ++i) {
			string str_hit = str_cul [i];
			cr[i] = float.Parse(str_hit, System.Globalization.CultureInfo.InvariantCulture);
		}
		return cr;
	}

	/// <summary>
	/// Returns a sprite name for _spr_job. Only SWORD_SHIELD and WAND get their own icons, and
	/// every other weapon shares the third.
	/// </summary>
	public string get_weapon(ZENVOVIA.e_weapon p_val)
	{
		string str = string.Empty;
		if(p_val == ZENVOVIA.e_weapon.SWORD_SHIELD)
		{
			str = "tanker_icon";
		}
		else if(p_val == ZENVOVIA.e_weapon.WAND)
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
		Color cr = Color.white;
		string str = string.Empty;
		if(p_val == ZENVOVIA.e_elem.ALL)
		{
			str = string.Empty;
		}
		else if(p_val == ZENVOVIA.e_elem.FIRE)
		{
			str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_FIRE);
		}
		else if(p_val == ZENVOVIA.e_elem.WATER)
		{
			str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_WATER);
		}
		else if(p_val == ZENVOVIA.e_elem.WOOD)
		{
			str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_TREE);
		}
		else if(p_val == ZENVOVIA.e_elem.LIGHT)
		{
			str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_LIGHT);
		}
		else if(p_val == ZENVOVIA.e_elem.DARK)
		{
			str = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_DARK);
		}
		if (string.IsNullOrEmpty(str))
		{
			return cr;
		}
		// Same r|g|b|a layout as the grade colours. ALL and any unlisted element have already
		// returned plain white above.
		string[] str_cul = str.Split('|');
		for (int i = 0; i < str_cul.Length; ++i) {
			string str_hit = str_cul [i];
			cr[i] = float.Parse(str_hit, System.Globalization.CultureInfo.InvariantCulture);
		}
		return cr;
	}

	/// <summary>
	/// Converts nothing itself: it passes the stored skill record to the group's add_skill_in_empty
	/// overload.
	/// </summary>
	public void add_skill(FenteRio.st_skill p_skill)
	{
        if (null == _skill_group)
        {
            return;
        }
        _skill_group.add_skill_in_empty(p_skill);
	}

    public void add_skill_in_empty(char_skill p_skill)
    {
        if (null == _skill_group)
        {
            return;
        }
        _skill_group.add_skill_in_empty(p_skill);
    }

    public void set_auto_skill(bool p_val)
    {
        if (null == _skill_group)
        {
            return;
        }
        _skill_group.set_auto_skill(p_val);
    }

    public void apply_group_cool()
    {
        if (null == _skill_group)
        {
            return;
        }
        _skill_group.apply_group_cool();
    }

    public void apply_manual_skill(char_skill p_skill)
    {
        if (null == _skill_group)
        {
            return;
        }
        _skill_group.apply_manual_skill(p_skill);
    }

    public void apply_manual_toggle_skill(char_skill p_skill)
    {
        if (null == _skill_group)
        {
            return;
        }
        _skill_group.apply_toggle(p_skill);
    }

    public void apply_manual_reset_skill(char_skill p_skill)
    {
        if (null == _skill_group)
        {
            return;
        }
        // The group receives the skill's _cid alongside the skill itself.
        _skill_group.apply_reset_manual_skill(p_skill._cid, p_skill);
    }

    public void set_process_external(bool p_val)
    {
        if (null == _skill_group)
        {
            return;
        }
        _skill_group.set_process_external(p_val);
    }
    /// <summary>
    /// Advances the group by the given delta. Per set_process_external's flag, the group is driven
    /// from outside rather than by itself.
    /// </summary>
    public void process_external(float p_delta)
    {
        if (null == _skill_group)
        {
            return;
        }
        _skill_group.process_external(p_delta);
    }

    /// <summary>
    /// Needs a bound owner and a skill group, since neither is null-checked. The six buf_ fields on
    /// _para are zeroed before the character is serialized.
    /// </summary>
    public void apply_save_info()
    {
        string up = string.Empty;
        _con_owner._para.buf_health = 0;
        _con_owner._para.buf_att = 0;
        _con_owner._para.buf_critical = 0;
        _con_owner._para.buf_crit_dmg = 0;
        _con_owner._para.buf_def = 0;
        _con_owner._para.buf_elem = 0;

        List<ZENVOVIA.st_group_skill> lst = _skill_group.get_all_list();
        // Each group skill becomes a new st_skill record holding cid, seq and level. It is handed
        // to the storage's up_skill and appended to the owner's owned-skill list, so calling this
        // twice appends the same skills again.
        for (int i = 0; i < lst.Count; ++i)
        {
            FenteRio.st_skill skill = new FenteRio.st_skill();
            skill.ckey = lst[i]._skill.get_cid();
            skill.seq = lst[i]._skill.get_seq();
            skill.level = lst[i]._skill.get_level();
            down.singleton.storage.up_skill(skill);
            this._con_owner._char.get_list_owned_skill().Add(skill);
        }

        // The character is serialized into up by reference, queued with mgr_save and pushed at
        // once.
        storage_base.trans_save_message_avatar(ref up, this._con_owner._char);
        mgr_save.singleton.request_update(up);
        mgr_save.singleton.try_push();
    }

    /// <summary>
    /// Unbinds and deactivates the slot. Update then stops running until the object is activated
    /// again. The cached cost and the skill group are cleared, so the slot can be reused through
    /// set_info.
    /// </summary>
    public void reset()
    {
        _con_owner = null;
        this.gameObject.SetActive(false);
        _skill_cost = 0;

        if (_skill_group != null)
        {
            _skill_group.reset();
        }
    }

    public void request_fill_skill_cost()
    {
        if (null == _skill_group)
        {
            return;
        }
        _skill_group.request_fill_skill_cost();

    }

    /// <summary>
    /// Returns false when no skill group is attached, so callers treat a slot without a group as
    /// not filled.
    /// </summary>
    public bool is_fill_skill_cost()
    {
        if (null == _skill_group)
        {
            return false;
        }
        return _skill_group.is_fill_skill_cost();
    }

    /// <summary>
    /// Returns false when no skill group is attached, so such a slot reports that skills cannot be
    /// used.
    /// </summary>
    public bool enable_skill_use()
    {
        if (null == _skill_group)
        {
            return false;
        }
        return _skill_group.enable_skill_use();
    }

    public void set_enable_skill_use(bool p_val)
    {
        if (null == _skill_group)
        {
            return;
        }
        _skill_group.set_enable_skill_use(p_val);
    }
}
