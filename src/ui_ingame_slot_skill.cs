/*
 * Drives one battle skill button. set_info binds a skill and a slot index, loads the icon from the
 * skill table and atlas, and takes the initial cool time. set_cooltime blocks the button and
 * starts a countdown coroutine that reopens it; reset_cooltime stops that countdown early.
 * Pressing locks input control. Releasing checks the arrow count, unlocks control, hands the skill
 * to mgr_ingame and refreshes the matching HUD slot. While _b_available is false, both press and
 * release return at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FenteRio;

public class ui_ingame_slot_skill : MonoBehaviour
{
    public st_skill _skill = null;
    public UILabel _lbl_cool = null;
    public UISprite _spr_cool = null;

    public UISprite _spr_icon = null;

    public bool _b_pressed = false;
    public bool _b_show_tooltip = false;
    public float _t_cur = 0.0f;

    public UISprite _spr_frame = null;

    public int _skill_id = -1;
    int _index = -1;
    /// <summary>
    /// Countdown length in half-second ticks, taken from the table's initial cool time and
    /// truncated to int.
    /// </summary>
    int _cooltime = 0;

    /// <summary>
    /// Gate for press and release. set_cooltime clears it, and the countdown or reset_cooltime sets
    /// it again.
    /// </summary>
    bool _b_available = true;

    TweenScale _tw_scale = null;
    TweenPosition _tw_hit_pos = null;
    void Start()
    {
        // The tweens are looked up only when an icon sprite is assigned. The scale tween sits on
        // the icon and the position tween on this object.
        if (_spr_icon != null)
        {  
            _tw_scale = _spr_icon.gameObject.GetComponent<TweenScale>();
            _tw_hit_pos = gameObject.GetComponent<TweenPosition>();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void set_info(st_skill p_skill, int p_slot_inx)
    {
        _skill = p_skill;

        if (null != _spr_icon)
        {
            // When the table has no entry for the skill index, the icon keeps its current atlas
            // and sprite.
            info_skill skill_info = table_skill.singleton.find_data((int)p_skill._index);
            if (null != skill_info)
            {
                UIAtlas atlas = mgr_gui.singleton.get_ui_atlas(skill_info.info_atlas);
                _spr_icon.atlas = atlas;

                _spr_icon.spriteName = skill_info.info_icon;
            }
        }

        _skill_id = (int)p_skill._index;
        _index = p_slot_inx;
        _cooltime = (int)table_skill.singleton.find_data(_skill_id).info_initial_cool_time;
    }

    /// <summary>
    /// Writes the remaining count on each half-second tick. With _cooltime 3 the label shows 3, 2
    /// and 1. On the fourth pass the slot turns available, the label hides and its text is set to
    /// 0, and the loop ends after one more wait. The button therefore opens 1.5 seconds after
    /// set_cooltime.
    /// </summary>
    IEnumerator RefreshData()
    {
        bool bLoop = true;

        int _inc = 0;
        do
        {
            if (_cooltime <= _inc)
            {
                _b_available = true;
                _lbl_cool.gameObject.SetActive(false);
                bLoop = false;
            }

            _lbl_cool.text = string.Format("{0}", _cooltime - _inc);
            _inc += 1;

            yield return new WaitForSeconds(0.5f);
        } while (bLoop);
    }
    public void reset_cooltime()
    {
        _b_available = true;
        _lbl_cool.gameObject.SetActive(false);
        // Stopping by name only works because set_cooltime starts the coroutine with the same
        // string name.
        StopCoroutine("RefreshData");
    }
    public void set_cooltime()
    {
        _b_available = false;
        _lbl_cool.gameObject.SetActive(true);
        StartCoroutine("RefreshData");
    }
    public void on_press_apply_skill()
    {
        if (mgr_input.singleton == null)
            return;

        if (false == _b_available)
            return;

        // Control stays locked until on_release_apply_skill unlocks it on one of its paths.
        mgr_input.singleton.set_lock_control(true);
        _b_pressed = true;        
    }

    public void on_release_apply_skill()
    {
        if (mgr_input.singleton == null)
            return;

        if (false == _b_available)
            return;

        info_skill skill_info = table_skill.singleton.find_data((int)_skill._index);
        int arrow_type = (int)skill_info.info_arrow_weapon_type;
        // The arrow check applies only when the skill's arrow type indexes an existing prefab in
        // _list_pf_arrow. Otherwise the skill goes through without it.
        if (mgr_ingame.singleton._list_pf_arrow.Count > arrow_type)
        {
            ArrowControl _gift_handle = mgr_ingame.singleton._list_pf_arrow[arrow_type].GetComponent<ArrowControl>();
            // If the skill needs more arrows than the match limit, control is unlocked and a
            // 4-second notice is shown instead of using the skill.
            if (skill_info.info_need_arrow > mgr_ingame.singleton._limit_arrow_count)
            {
                mgr_input.singleton.set_lock_control(false);

                string buff_msg = string.Format("Not Enough Arrow : {0}", skill_info.info_need_arrow);
                mgr_gui.singleton.request_notice_lobby(4.0f, buff_msg);

                return;
            }
        }
        mgr_input.singleton.set_lock_control(false);

        mgr_ingame.singleton.set_skill_in_battle(_skill);

        if (null != mgr_gui.singleton._pl_hud_top_left)
        {
            mgr_gui.singleton._pl_hud_top_left.update_ui_skill_slot(_index);
        }

        return;
    }

    public void on_apply_dragdrop()
    {
        return;
    }
    public void apply_group_cool()
    {
        return;
    }

    public void apply_death(bool p_val)
    {
        return;
    }

    public void set_cool_time(float p_rate, int p_time)
    {
        return;
    }

    void on_show_tooltip(bool p_show)
    {
        if (_skill == null)
            return;

        // A true p_show returns without showing anything, and false clears the tooltip text. A
        // slot with no skill does neither.
        if (p_show == true)
        {
            return;
        }

        UITooltip.ShowText(null);
        return;
    }

    public void finish_scale()
    {
        Debug.Log("------------------> finish_scale");
    }
    public void request_scale()
    {
        if (null != _tw_scale)
        {
            // Rewinding first makes the scale tween replay from its start on every request.
            _tw_scale.ResetToBeginning();
            _tw_scale.enabled = true;
        }
    }
}
