/*
 * A party member slot in the HUD. set_info fills in the grade color, element color, weapon role
 * icon, level, enchant and portrait, either from a stored character or from a live container. The
 * container version also binds the slot index to the skill group, adds the container's active
 * skill and shows a dead marker. Grade and element colors come from coding-string table entries,
 * split on '|' into color channels. Skill calls are passed to _skill_group and do nothing when it
 * is unassigned. Pressing the slot locks input control; releasing unlocks it and, if the quest
 * manager allows, requests the fellowship character and highlights the slot. reset clears the
 * owner, skill cost and skill group and hides the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_sel_fellowship : MonoBehaviour
{
	public UIProgressBar _pb_hp;
	public TweenUISlider _tw_slider;
	public UIProgressBar _pb_mp;
	public TweenUISlider _tw_slider_mp;

	public int _skill_cost = 0;

	public TweenScroll _tw_scroll;	// 창이 펼쳐지는 신호를 보내는 녀석.

	public GameObject _eff_select;
	
	public UILabel _lbl_lv;
	public UILabel _lbl_enchant;

	public UISprite _spr_icon;
	public List<UISprite> _lst_grade = new List<UISprite>();
	public UISprite _spr_grade_5;
	public UISprite _spr_grade_back;

	public UISprite _spr_elem;

	public UISprite _spr_job;		// 잡 종류

    public bool     _b_select = false;

    public ui_panel_hud_top_left _pl_parent;

    /// <summary>
    /// Set only by set_info(obj_container) and cleared by reset.
    /// </summary>
    public obj_container _con_owner;
    public UISprite _spr_dead;
    public bool _b_dead = false;


    public ui_skill_group _skill_group;
    public GameObject _eff_root;

    public List<UISprite> _lst_ui_buff = new List<UISprite>();

    public Vector3 _v_scale = Vector3.one;

    void Awake()
    {
        return;
    }

    void Start()
    {
    }

    void Update()
    {

    }

    /// <summary>
    /// Has the same effect as off_highlight.
    /// </summary>
    public void pre_setting()
    {
        if (_eff_select != null)
        {
            _eff_select.SetActive(false);
        }
    }

    public void off_highlight()
    {
        if (null == _eff_select)
        {
            return;
        }
        _eff_select.SetActive(false);
    }

    public void on_highlight()
    {
        if (null == _eff_select)
        {
            return;
        }
        _eff_select.SetActive(true);
    }

    public void on_press()
    {
        if (mgr_input.singleton == null)
        {
            return;
        }

        // Holding the slot locks input control until on_release.
        mgr_input.singleton.set_lock_control(true);
    }

    public void on_release()
    {
        if (mgr_input.singleton == null)
        {
            return;
        }

        mgr_input.singleton.set_lock_control(false);

        // Control is unlocked first, so it is released even when the quest manager refuses the
        // request; the highlight only comes on after a request is made.
        if (!mgr_quest.singleton.is_enable_fellowship())
        {
            return;
        }

        mgr_quest.singleton.request_fellowship_char();

        on_highlight();
    }

    /// <summary>
    /// Display-only overload: it leaves _con_owner, the skill group and the dead marker untouched,
    /// and it always ends with the highlight off.
    /// </summary>
    public void set_info(storage_char p_char)
    {
        storage_char v_chr = p_char;

        if (_spr_grade_back != null)
        {
            _spr_grade_back.color = get_grade(v_chr.get_grade());
        }

        if (_spr_elem != null)
        {
            _spr_elem.color = get_element(v_chr.get_element());
        }

        string v_s_weapon = get_weapon(v_chr.get_weapon_type());
        if (_spr_job != null)
        {
            _spr_job.spriteName = v_s_weapon;
        }

        if (null != _lbl_lv)
        {
            _lbl_lv.text = string.Format("LV.{0}", v_chr.get_level());
        }

        if (null != _lbl_enchant)
        {
            _lbl_enchant.text = string.Format("[00ffff]+{0}[-]", v_chr.get_enchant());
        }

        if (null != _spr_icon && null != v_chr.get_atlas())
        {
            _spr_icon.atlas = v_chr.get_atlas();
            _spr_icon.spriteName = v_chr.get_icon();
        }
        off_highlight();
    }

    public void set_info(obj_container p_con)
    {
        // Stored first because the element lookup and the dead check below read it.
        _con_owner = p_con;

        storage_char v_chr = p_con._char;

        if (_spr_grade_back != null)
        {
            _spr_grade_back.color = get_grade(v_chr.get_grade());
        }

        // Element and weapon type come from the container here, not from the stored character as
        // in the other overload.
        if (_spr_elem != null)
        {
            _spr_elem.color = get_element(_con_owner.get_element());
        }

        string v_s_weapon = get_weapon(p_con.get_weapon_type());
        if (_spr_job != null)
        {
            _spr_job.spriteName = v_s_weapon;
        }

        if (null != _lbl_lv)
        {
            _lbl_lv.text = string.Format("LV.{0}", v_chr.get_level());
        }

        if (null != _lbl_enchant)
        {
            _lbl_enchant.text = string.Format("[00ffff]+{0}[-]", v_chr.get_enchant());
        }

        if (null != _spr_icon && null != v_chr.get_atlas())
        {
            _spr_icon.atlas = v_chr.get_atlas();
            _spr_icon.spriteName = v_chr.get_icon();
        }

        obj_container v_con = p_con;
        if (null != v_con)
        {
            if (null != _skill_group)
            {
                // Tells the container which slot index this slot's skill group uses.
                v_con.set_ava_slot_index(_skill_group._slot);
            }
            if (null != v_con._skill && v_con._skill._active != null)
            {
                // Only the container's active skill is passed to the skill group.
                add_skill_in_empty(v_con._skill._active);
            }

            apply_save_info();
        }

        // A dead owner gets the highlight turned off and the dead sprite shown; a living owner has
        // the sprite hidden if it was showing.
        if(_con_owner.is_dead())
        {
            off_highlight();

            if(null != _spr_dead)
                _spr_dead.enabled = true;
        }
        else
        {
            if (null != _spr_dead && _spr_dead.enabled)
                _spr_dead.enabled = false;
        }
    }

    /// <summary>
    /// Grades 1 to 6 each pick their own table string; any other value leaves the string empty.
    /// </summary>
    public Color get_grade(int p_val)
    {
        var v_clr = Color.white;

        string v_s_grade = string.Empty;
        if (p_val == 1)
        {
            v_s_grade = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_1);
        }
        else if (p_val == 2)
        {
            v_s_grade = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_2);
        }
        else if (p_val == 3)
        {
            v_s_grade = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_3);
        }
        else if (p_val == 4)
        {
            v_s_grade = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_4);
        }
        else if (p_val == 5)
        {
            v_s_grade = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_5);
        }
        else if (p_val == 6)
        {
            v_s_grade = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_GRADE_6);
        }

        // Each part is read with float.Parse and the invariant culture, so "0.5" reads the same in
        // every locale.
        string[] v_split = v_s_grade.Split('|');
        // Each part fills one channel in r, g, b, a order, so "1|0.5|0|1" gives (1, 0.5, 0, 1);
        // with fewer parts, the remaining channels stay at white's 1.
        for (int i = 0; i < v_split.Length; ++i)
        {
            string s_txt = v_split[i];
            v_clr[i] = float.Parse(s_txt, System.Globalization.CultureInfo.InvariantCulture);
        }

        return v_clr;
    }

    /// <summary>
    /// Only SWORD_SHIELD and WAND have their own sprite names; every other weapon type gets the
    /// third one.
    /// </summary>
    public string get_weapon(ZENVOVIA.e_weapon p_val)
    {
        string v_s_weapon = string.Empty;

        if (p_val == ZENVOVIA.e_weapon.SWORD_SHIELD)
        {
            v_s_weapon = "tanker_icon";
        }
        else if (p_val == ZENVOVIA.e_weapon.WAND)
        {
            v_s_weapon = "healer_icon";
        }
        else
        {
            v_s_weapon = "sword&staff_icon";
        }

        return v_s_weapon;
    }

    /// <summary>
    /// Uses the same '|' channel parsing as get_grade, keyed by element instead of grade.
    /// </summary>
    public Color get_element(ZENVOVIA.e_elem p_val)
    {
        var v_clr = Color.white;

        string v_s_elem = string.Empty;
        if (p_val == ZENVOVIA.e_elem.ALL)
        {
            v_s_elem = string.Empty;
        }
        else if (p_val == ZENVOVIA.e_elem.FIRE)
        {
            v_s_elem = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_FIRE);
        }
        else if (p_val == ZENVOVIA.e_elem.WATER)
        {
            v_s_elem = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_WATER);
        }
        else if (p_val == ZENVOVIA.e_elem.WOOD)
        {
            v_s_elem = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_TREE);
        }
        else if (p_val == ZENVOVIA.e_elem.LIGHT)
        {
            v_s_elem = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_LIGHT);
        }
        else if (p_val == ZENVOVIA.e_elem.DARK)
        {
            v_s_elem = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR_PROPERTY_DARK);
        }

        // ALL, or any element without a table string, stays white instead of failing to parse.
        if (string.IsNullOrEmpty(v_s_elem))
        {
            return v_clr;
        }

        string[] v_split = v_s_elem.Split('|');
        for (int i = 0; i < v_split.Length; ++i)
        {
            string s_txt = v_split[i];
            v_clr[i] = float.Parse(s_txt, System.Globalization.CultureInfo.InvariantCulture);
        }

        return v_clr;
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

        // The skill's _cid is passed separately, alongside the skill itself.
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

    public void process_external(float p_delta)
    {
        if (null == _skill_group)
        {
            return;
        }

        // The time step comes from the caller; this slot keeps no clock of its own.
        _skill_group.process_external(p_delta);
    }

    public void apply_save_info()
    {
    }

    public void reset()
    {
        // After reset, _con_owner is null and the object is inactive, so a set_info(obj_container)
        // call is needed before the slot shows a member again.
        _con_owner = null;
        gameObject.SetActive(false);
        _skill_cost = 0;

        if(null != _skill_group)
        {
            _skill_group.reset();
        }
    }
}
