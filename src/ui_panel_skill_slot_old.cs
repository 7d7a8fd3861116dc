/*
 * Skill slot panel that spreads commands over a list of ui_skill_group objects instead of one
 * group. start_panel gathers the active and assistant skills of every team slot in the local
 * player's active avatar team, unless the saved panel info is a collection view, and then fades
 * and slides in. start enables group processing and cooldowns and sets _b_group_process. After
 * that, Update ticks every group each frame and also adds any skills queued in the blackboard's
 * saved panel info. finish disables external processing on the groups and fires the _query
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class ui_panel_skill_slot_old : ui_panel_base
{
    public query_empty _query;

    /// <summary>
    /// The groups, in the order they are tried when a new skill needs an empty place.
    /// </summary>
    public List<ui_skill_group> _lst_sg = new List<ui_skill_group>();

    public bool _b_update_slot;
    public float _t_hold = 4.0f;
    public float _t_cur;
    /// <summary>
    /// Set by start outside collection views; while it is true, Update advances every group by the
    /// frame time.
    /// </summary>
    public bool _b_group_process;

    public bool _b_init;
    public bool _b_start_group_cool;

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
        //---------------------------------
        if (_b_group_process)
        {
            // Ticks the groups before the blackboard checks, so ticking happens even when no
            // blackboard or saved info exists.
            process_external(Time.deltaTime);
        }

        //---------------------------------
        if (null == mgr_blackboard.singleton)
            return;
        //---------------------------------
        ui_panel_info save_info = mgr_blackboard.singleton._save_pl_info;
        if (null == save_info)
            return;
        //---------------------------------
        if (ui_panel_info.e_type._collection == save_info._e_type)
        {
        }
        //---------------------------------
        if (true == save_info._update_skill)
        {
            // When the saved info flags new skills, each listed skill is offered to the groups, so
            // the list must not be null while the flag is set.
            List<char_skill> temp_lst = save_info._lst_skill;
            foreach (char_skill temp_skill in temp_lst)
            {
                add_skill_in_empty(temp_skill);
            }
            // Clearing the flag stops the same skills from being added again next frame.
            save_info._update_skill = false;
        }
    }

    public void add_skill(int p_slot, char_skill p_skill)
    {

    }

    public void add_skill_in_empty(char_skill p_skill)
    {
        // Offers the skill to each group in list order and stops at the first that accepts it. For
        // example, with groups A and B, if A returns false and B returns true, no group after B is
        // tried; if none accepts, the skill is not placed.
        foreach (ui_skill_group sg in _lst_sg)
        {
            if (sg.add_skill_in_empty(p_skill))
            {
                break;
            }
        }
    }

    //====================================
    /// <summary>
    /// 오토 스킬 유무
    /// </summary>
    //====================================
    public void set_auto_skill(bool p_val)
    {
        // Unlike add_skill_in_empty, this command and the ones after it go to every group rather
        // than stopping at the first.
        foreach (ui_skill_group sg in _lst_sg)
        {
            sg.set_auto_skill(p_val);
        }
    }

    public void apply_group_cool()
    {
        foreach (ui_skill_group sg in _lst_sg)
        {
            sg.apply_group_cool();
        }
    }

    public void apply_manual_skill(char_skill p_skill)
    {
        foreach (ui_skill_group sg in _lst_sg)
        {
            sg.apply_manual_skill(p_skill);
        }
    }

    public void apply_manual_toggle_skill(char_skill p_skill)
    {
        foreach (ui_skill_group sg in _lst_sg)
        {
            sg.apply_toggle(p_skill);
        }
    }

    public void apply_manual_reset_skill(char_skill p_skill)
    {
        foreach (ui_skill_group sg in _lst_sg)
        {
        }
    }

    public void set_process_external(bool p_val)
    {
        foreach (ui_skill_group sg in _lst_sg)
        {
            sg.set_process_external(p_val);
        }
    }

    public void process_external(float p_delta)
    {
        foreach (ui_skill_group sg in _lst_sg)
        {
            sg.process_external(p_delta);
        }
    }

    public override void request_hide()
    {
        if (!m_b_start)
            return;

        //---------------------------------
        if (m_b_request_finish)
            return;
        //---------------------------------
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

        // Slides back from the recorded end point to the start point without fading.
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
            finish();
            return;
        }

        // The reverse of request_hide, using the start easing.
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
        // The tween calls finish by name once the fade-out slide completes.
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

        // The blackboard and its saved panel info are read without null checks, so both must exist
        // when the panel starts.
        obj_control con = mgr_obj.singleton.get_self_control();
        ui_panel_info save_info = mgr_blackboard.singleton._save_pl_info;

        List<char_skill> lst_char_skill = save_info._lst_skill;
        // Outside collection views, every team slot from 0 up to the slot count is visited, and
        // empty slots or containers without skills are skipped.
        if (ui_panel_info.e_type._collection != save_info._e_type)
        {
            if (null != con)
            {
                obj_avatar_team avatar_team = con.get_active_avatar_team();
                if (null != avatar_team)
                {
                    for (int i = 0; i < obj_avatar_team.get_number_of_team_slots(); ++i)
                    {
                        obj_container con_hf = avatar_team.get_avatar_container_from_team_slot(i);
                        if (null != con_hf && null != con_hf._skill)
                        {
                            if (null != con_hf._skill._active)
                            {
                                // Active then assistant, each placed by add_skill_in_empty into
                                // the first group that accepts it.
                                add_skill_in_empty(con_hf._skill._active);
                            }
                            //---------------------------------
                            if (null != con_hf._skill._assistant)
                            {
                                add_skill_in_empty(con_hf._skill._assistant);
                            }
                        }
                    }
                }
            }
        }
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
        // start is called by the tween at the end of the slide-in.
        m_tw_end_pos.callWhenFinished = "start";

        // Records the configured endpoints that request_hide, request_show and end_panel replay.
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
            // In collection views, the panel starts without processing, cooldowns or per-frame
            // ticking.
            if (ui_panel_info.e_type._collection == save_info._e_type)
            {
                base.start();
                return;
            }
        }
        // The order is: enable processing on the groups, apply the group cooldown, then let Update
        // tick them.
        set_process_external(true);
        apply_group_cool();
        _b_group_process = true;
        base.start();
    }

    public override void request_finish()
    {
        base.request_finish();
    }

    public override void finish()
    {
        if (null != mgr_gui.singleton)
        {
        }

        // Turns off external processing on each group before the callback and the base finish.
        set_process_external(false);
        if (_query != null)
        {
            _query.Invoke();
        }
        base.finish();
    }

}
