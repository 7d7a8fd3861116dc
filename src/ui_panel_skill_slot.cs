/*
 * Drives the skill slot panel for one character container by forwarding each skill command to a
 * single ui_skill_group; every forwarder does nothing when that group is not assigned. set_info
 * binds the container and copies its avatar slot index into the group. It then adds the
 * container's active and assistant skills and restores the per-slot auto-skill preference stored
 * in PlayerPrefs, and the auto-skill button toggles that same key. start_panel registers the panel
 * with mgr_gui, fades it in and slides it along the position tween. It also records the tween
 * endpoints, which request_hide, request_show and end_panel later replay forwards or backwards.
 * finish stops the group's external processing and fires the _query callback before the base class
 * finishes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ui_panel_skill_slot : ui_panel_base
{
    /// <summary>
    /// Callback invoked from finish, after external processing is stopped and before the base
    /// finish runs.
    /// </summary>
    public query_empty _query;

    public bool _b_update_slot;
    public float _t_hold = 4.0f;
    public float _t_cur;
    public bool _b_group_process;

    public bool _b_init;
    public obj_container _con_owner;
    public ui_skill_group _skill_group;

    public bool _b_start_group_cool;
    /// <summary>
    /// Its value mirrors the stored auto-skill preference and is written only by apply_save_info,
    /// not by on_release_auto_skill.
    /// </summary>
    public UIToggle _tg_auto_skill;
    /// <summary>
    /// apply_save_info only ever activates this effect, while on_release_auto_skill both shows and
    /// hides it.
    /// </summary>
    public GameObject _eff_auto_skill;

    /// <summary>
    /// Transforms returned by get_ui_tf_by_index, so their order defines which UI element each
    /// index points at.
    /// </summary>
    public List<Transform> _list_trsSkillUnit;

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {

    }

    public void set_info(obj_container p_con)
    {
        // The owner is stored before the group check, so it is kept even when no skill group is
        // assigned and nothing else happens.
        _con_owner = p_con;
        storage_char char_data = p_con._char;

        if (null == _skill_group) return;
        //---------------------------------
        obj_container con_hf = p_con;
        if (null != con_hf)
        {
            // The slot index must be set before apply_save_info, because it forms the PlayerPrefs
            // key that selects the saved auto-skill setting.
            _skill_group._slot = p_con.get_ava_slot_index();
            //---------------------------------
            if (null != con_hf._skill)
            {
                if (null != con_hf._skill._active)
                {
                    // The active skill goes in first, then the assistant skill, each into
                    // whichever empty place the group chooses.
                    add_skill_in_empty(con_hf._skill._active);
                }
                //---------------------------------
                if (null != con_hf._skill._assistant)
                {
                    add_skill_in_empty(con_hf._skill._assistant);
                }
            }
            // Runs after the skills are added, so the restored auto-skill state applies to the
            // filled group.
            apply_save_info();
        }
    }

    public void add_skill(int p_slot, char_skill p_skill)
    {

    }

    public void add_skill_in_empty(char_skill p_skill)
    {
        if (null == _skill_group)
            return;
        _skill_group.add_skill_in_empty(p_skill);
    }

    //====================================
    /// <summary>
    /// 오토 스킬 유무
    /// </summary>
    //====================================
    public void set_auto_skill(bool p_val)
    {
        if (null == _skill_group)
            return;
        _skill_group.set_auto_skill(p_val);
    }

    public void apply_group_cool()
    {
        if (null == _skill_group)
            return;
        _skill_group.apply_group_cool();
    }

    public void apply_manual_skill(char_skill p_skill)
    {
        if (null == _skill_group)
            return;
        _skill_group.apply_manual_skill(p_skill);
    }

    public void apply_manual_toggle_skill(char_skill p_skill)
    {
        if (null == _skill_group)
            return;
        _skill_group.apply_toggle(p_skill);
    }

    public void apply_manual_reset_skill(char_skill p_skill)
    {
        if (null == _skill_group)
            return;
        // The reset receives both the skill's _cid and the skill itself.
        _skill_group.apply_reset_manual_skill(p_skill._cid, p_skill);
    }

    public void apply_manual_reset_skill()
    {
        if (null == _skill_group)
            return;
        _skill_group.apply_reset_manual_skill();
    }

    public void set_process_external(bool p_val)
    {
        if (null == _skill_group)
            return;
        _skill_group.set_process_external(p_val);
    }

    public void process_external(float p_delta)
    {
        if (null == _skill_group)
            return;
        _skill_group.process_external(p_delta);
    }

    public void apply_save_info()
    {
        if (null == _skill_group)
            return;
        // The key is per slot; for example, slot 2 reads "SLOT_2_AUTO_SKILL", and a missing key
        // yields the default 0, which counts as off.
        string str_name = string.Format("SLOT_{0}_AUTO_SKILL", _skill_group._slot);
        int temp_exist = PlayerPrefs.GetInt(str_name, 0);
        bool b_exist = false;
        // Any stored value above zero means on; zero or a negative value means off.
        if (temp_exist > 0)
        {
            //---------------------------------
            if (null != _tg_auto_skill)
            {
                _tg_auto_skill.value = true;
            }
            b_exist = true;
        }
        else
        {
            if (null != _tg_auto_skill)
            {
                _tg_auto_skill.value = false;
            }
            b_exist = false;
        }
        //---------------------------------
        if (b_exist)
        {
            if (_eff_auto_skill != null)
            {
                _eff_auto_skill.SetActive(b_exist);
            }
            // The delayed select is requested only when auto-skill is restored as on, and
            // mgr_input.singleton is used here without a check.
            mgr_input.singleton.request_delay_select();
        }
        // The group is told the result either way, so it matches the stored preference after every
        // call.
        _skill_group.set_auto_skill(b_exist);
    }

    public void on_press_auto_skill()
    {
        if (null != mgr_input.singleton)
        {
            // Locks control while the button is held; on_release_auto_skill releases the lock.
            mgr_input.singleton.set_lock_control(true);
        }
    }

    public void on_release_auto_skill()
    {
        if (null == _skill_group)
            return;
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(false);
        }
        // Flips the stored flag: a stored 1 becomes 0 and turns auto-skill off, while a stored 0
        // or a missing key becomes 1 and turns it on.
        string str_name = string.Format("SLOT_{0}_AUTO_SKILL", _skill_group._slot);
        int temp_exist = PlayerPrefs.GetInt(str_name, 0);
        bool b_exist = false;
        if (temp_exist > 0)
        {
            PlayerPrefs.SetInt(str_name, 0);
            b_exist = false;
        }
        else
        {
            PlayerPrefs.SetInt(str_name, 1);
            b_exist = true;
        }
        if (_eff_auto_skill != null)
        {
            _eff_auto_skill.SetActive(b_exist);
        }
        _skill_group.set_auto_skill(b_exist);
    }

    public override void request_hide()
    {
        // Hiding applies only after the panel has started and while no finish is pending.
        if (!m_b_start)
            return;

        //---------------------------------
        if (m_b_request_finish)
            return;
        //---------------------------------
        if (null == m_tw_end_alpha)
        {
            // If either tween is missing, the panel ends outright instead of hiding.
            finish();
            return;
        }
        if (null == m_tw_end_pos)
        {
            finish();
            return;
        }

        // Replays the slide from the recorded end point back to the start point with the end
        // easing; the alpha tween is untouched, so the panel moves out without fading.
        m_tw_end_pos.method = _tw_e_method;
        m_tw_end_pos.from = _v_to;
        m_tw_end_pos.to = _v_from;
        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    public override void request_show()
    {
        if (!m_b_start)
            return;

        //---------------------------------
        if (m_b_request_finish)
            return;
        //---------------------------------
        if (null == m_tw_end_pos)
        {
            // Showing needs only the position tween; without it the panel finishes.
            finish();
            return;
        }

        // Slides from the recorded start point to the end point with the start easing, the reverse
        // of request_hide.
        m_tw_end_pos.method = _tw_s_method;
        m_tw_end_pos.from = _v_from;
        m_tw_end_pos.to = _v_to;
        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    public override void end_panel()
    {
        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }
        if (null == m_tw_end_pos)
        {
            finish();
            return;
        }

        //---------------------------------
        m_tw_end_alpha.from = 1.0f;
        m_tw_end_alpha.to = 0.0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;
        //---------------------------------
        m_tw_end_pos.method = _tw_e_method;
        // When the slide back completes, the tween calls finish by name on this object, so the
        // panel closes only after the fade-out and slide end.
        m_tw_end_pos.eventReceiver = gameObject;
        m_tw_end_pos.callWhenFinished = "finish";
        m_tw_end_pos.from = _v_to;
        m_tw_end_pos.to = _v_from;
        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }
    //====================================
    /// <summary>
    /// 기존 start_panel() 구현 부분
    /// </summary>
    //====================================
    public override void start_panel()
    {
        int start_depth = 10;
        mgr_gui.adjust_depth(gameObject, start_depth);
        // Registers this as mgr_gui's current skill slot panel; request_finish clears the
        // reference.
        mgr_gui.singleton._pl_skill_slot = this;

        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }
        if (null == m_tw_end_pos)
        {
            finish();
            return;
        }

        //---------------------------------
        m_tw_end_alpha.from = 0.0f;
        m_tw_end_alpha.to = 1.0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;
        //---------------------------------
        m_tw_end_pos.method = _tw_s_method;
        m_tw_end_pos.eventReceiver = gameObject;
        // The tween calls start by name when the slide-in completes, so start runs after the
        // opening animation rather than here.
        m_tw_end_pos.callWhenFinished = "start";

        // The endpoints are copied from the tween as configured; request_hide, request_show and
        // end_panel reuse these copies, swapping them as needed.
        _v_from = m_tw_end_pos.from;
        _v_to = m_tw_end_pos.to;
        m_tw_end_pos.ResetToBeginning();

        //---------------------------------
        m_tw_end_pos.enabled = true;
    }

    public override void start()
    {
        ui_panel_info save_info = mgr_blackboard.singleton._save_pl_info;
        if (null != save_info)
        {
            // In collection or avatar information views, the panel starts without enabling the
            // group's external processing.
            if (ui_panel_info.e_type._collection == save_info._e_type ||
                ui_panel_info.e_type._avatar_information == save_info._e_type)
            {
                base.start();
                return;
            }
        }
        set_process_external(true);
        base.start();
    }

    public override void request_finish()
    {
        // Unregisters before finishing, so mgr_gui no longer points at a closing panel.
        mgr_gui.singleton._pl_skill_slot = null;
        base.request_finish();
    }

    public override void finish()
    {
        if (null != mgr_gui.singleton)
        {
        }

        // Processing stops first, then the callback runs, then the base finish.
        set_process_external(false);
        if (_query != null)
        {
            _query.Invoke();
        }
        base.finish();
    }

    //====================================
    /// <summary>
    /// 판넬 내 UI(slot) 반환
    /// </summary>
    //====================================
    public override Transform get_ui_tf_by_index(int p_idx)
    {
        // Only a null or empty list is guarded, so p_idx must lie within the list; a null entry
        // returns null. For example, with three transforms, index 1 returns the second.
        if (null == _list_trsSkillUnit) return null;
        if (_list_trsSkillUnit.Count <= 0) return null;
        if (null != _list_trsSkillUnit[p_idx])
            return _list_trsSkillUnit[p_idx];
        return null;
    }

}
