/*
 * Drives the siege-mode HUD panel: avatar selection slots, an auto-skill toggle and a map-name
 * label. start_panel fills free slots from the player's active team, sets the auto-skill label,
 * then fades the panel in and slides it into place. When that slide ends, start is called by name
 * and writes the scene name. Selection goes through _con_select. request_sel_avatar passes the
 * choice on to mgr_input, while request_sel_avatar_by_input only moves the slot highlight.
 * end_panel plays the slide backwards, and finish runs the _query callback before handing off to
 * the base class.
 */
using System.Collections.Generic;
using UnityEngine;

public class ui_panel_hud_siege_skill : ui_panel_base {
    //---------------------------------------
    //---------------------------------------
    
    public query_empty _query = null;

    /// <summary>
    /// Slot widgets. Null entries are skipped in every loop, but add_avatar indexes the list
    /// directly.
    /// </summary>
    public List<ui_sel_avatar> _lst_slot = new List<ui_sel_avatar>();
    
    public UILabel _lbl_auto_skill = null;

    /// <summary>
    /// Current auto-skill state. It survives between openings of the panel and is shown as "ON" or
    /// "OFF" on _lbl_auto_skill.
    /// </summary>
    public bool _b_auto_skill = false;

    /// <summary>
    /// Container currently selected. Selections are compared by reference, so asking for the same
    /// container again returns false and changes nothing.
    /// </summary>
    public obj_container _con_select = null;

    public UILabel      _lbl_map_name   = null;

    void Awake()
    {
    }

    // Use this for initialization
    void Start () {

	}
	
    // Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Locks control through mgr_input while the button is held. on_release_auto_skill unlocks it,
    /// so a press must always be followed by a release.
    /// </summary>
    public void on_press_auto_skill()
    {
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(true);
        }
    }

    public void on_release_auto_skill()
    {
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(false);
        }

        // Flips the state first and then sends the new value, so a false state sends true to
        // mgr_gui and the label shows ON.
        _b_auto_skill = !_b_auto_skill;

        mgr_gui.singleton.request_auto_skill(_b_auto_skill);

        if (_b_auto_skill)
        {
            if (null != _lbl_auto_skill)
            {
                _lbl_auto_skill.text = "ON";
            }            
        }
        else
        {
            if (null != _lbl_auto_skill)
            {
                _lbl_auto_skill.text = "OFF";
            }
            
        }
    }

    /// <summary>
    /// Returns true only when p_con is non-null, not dead and not already selected. It turns off
    /// every slot highlight without lighting a new one, stores the selection and passes it to
    /// mgr_input.
    /// </summary>
    public bool request_sel_avatar(obj_container p_con)
    {
        if(null == p_con)
        {
            return false;
        }

        

        if (null == _con_select || false == ReferenceEquals(_con_select, p_con))
        {
            // 죽어 있으면 선택 불가
            if (true == p_con.is_dead())
            {
                return false;
            }

            foreach (ui_sel_avatar l_sel in _lst_slot)
            {
                if (null == l_sel)
                {
                    continue;
                }

                l_sel.off_highlight();
            }

            _con_select = p_con;

            // request_sel_avatar_by_input does not make this call to the input manager.
            mgr_input.singleton.select_player(_con_select);

            return true;

        }

        return false;
    }

    /// <summary>
    /// Runs the same checks as request_sel_avatar, but lights the slot whose _con_owner is p_con.
    /// If no slot owns it, every highlight stays off and the selection is still stored.
    /// </summary>
    public bool request_sel_avatar_by_input(obj_container p_con)
    {
        if (null == p_con)
        {
            return false;
        }

        if (null == _con_select || false == ReferenceEquals(_con_select, p_con))
        {
            // 죽어 있으면 선택 불가
            if (true == p_con.is_dead())
            {
                return false;
            }

            ui_sel_avatar l_hl_sel = null;
            foreach (ui_sel_avatar l_sel in _lst_slot)
            {
                if (null == l_sel)
                {
                    continue;
                }                

                // If several slots hold the same container, the last one in the list is
                // highlighted.
                if (true == ReferenceEquals(p_con, l_sel._con_owner))
                {
                    l_hl_sel = l_sel;
                }

                l_sel.off_highlight();
            }

            if (null != l_hl_sel)
            {
                l_hl_sel.on_highlight();
            }
           
            _con_select = p_con;
            
            return true;

        }

        return false;
    }

    public obj_container get_select()
    {
        return _con_select;
    }

    /// <summary>
    /// p_slot must be a valid list index, or the List indexer throws. Unlike add_avatar_in_empty,
    /// this does not activate the slot's GameObject.
    /// </summary>
    public void add_avatar(int p_slot, obj_container p_con)
    {
        ui_sel_avatar l_sel = _lst_slot[p_slot];
        if (null == l_sel)
        {
            return;
        }

        l_sel.set_info(p_con);
    }

    /// <summary>
    /// Fills the first non-null slot that has no owner and activates it. If every slot is taken,
    /// the container is not shown.
    /// </summary>
    public void add_avatar_in_empty(obj_container p_con)
    {
        foreach (ui_sel_avatar l_sel in _lst_slot)
        {
            if (null != l_sel && null == l_sel._con_owner)
            {
                l_sel.set_info(p_con);
                l_sel.gameObject.SetActive(true);
                return;
            }
        }
    }

    /// <summary>
    /// Passes p_con to every occupied slot, so each slot decides for itself whether the value is
    /// its own.
    /// </summary>
    public void set_hp(obj_container p_con, float p_val)
    {
        foreach (ui_sel_avatar l_sel in _lst_slot)
        {
            if (null != l_sel && null != l_sel._con_owner)
            {
                l_sel.set_hp(p_con, p_val);
            }
        }
    }

    /// <summary>
    /// Fades alpha from 1 to 0 and slides back from _v_to to _v_from, the values start_panel
    /// recorded, so start_panel must run first. finish is called by name when the slide ends, or at
    /// once if either tween is missing.
    /// </summary>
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

        m_tw_end_alpha.from = 1.0f;
        m_tw_end_alpha.to = 0.0f;

        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_end_pos.method = _tw_e_method;
        m_tw_end_pos.eventReceiver = gameObject;
        m_tw_end_pos.callWhenFinished = "finish";
        m_tw_end_pos.from = _v_to;
        m_tw_end_pos.to = _v_from;

        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    public override void start_panel()
    {        
        // Depth 10 puts this HUD below the reward panel, which uses 20.
        int l_v = 10;

        mgr_gui.adjust_depth(this.gameObject, l_v);

        ui_panel_info l_info = mgr_blackboard.singleton._save_pl_info;
        obj_control l_self = mgr_obj.singleton.get_self_control();
        // Team slots are read in index order and each goes into the next empty UI slot, so empty
        // team slots leave no gaps in the HUD.
        if (l_info._e_type != ui_panel_info.e_type._collection && null != l_self)
        {
            obj_avatar_team l_team = l_self.get_active_avatar_team();
            if (null != l_team)
            {
                for (int ix = 0; ix < obj_avatar_team.get_number_of_team_slots(); ++ix)
                {
                    obj_container l_con = l_team.get_avatar_container_from_team_slot(ix);
                    if (null != l_con)
                    {
                        add_avatar_in_empty(l_con);
                    }
                }
            }
        }
        
        if (_b_auto_skill)
        {
            if (null != _lbl_auto_skill)
            {
                _lbl_auto_skill.text = "ON";
            }
        }
        else
        {
            if (null != _lbl_auto_skill)
            {
                _lbl_auto_skill.text = "OFF";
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

        m_tw_end_alpha.from = 0.0f;
        m_tw_end_alpha.to = 1.0f;

        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_end_pos.method = _tw_s_method;
        m_tw_end_pos.eventReceiver = gameObject;
        m_tw_end_pos.callWhenFinished = "start";
        // Records the slide's configured endpoints so end_panel can play them in reverse.
        _v_from = m_tw_end_pos.from;
        _v_to = m_tw_end_pos.to;

        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;

    }

    /// <summary>
    /// Reached when the intro slide finishes. The map label is set only when both the scene info
    /// and the label exist.
    /// </summary>
    public override void start()
    {

        scene_info l_info = mgr_loader.singleton._scene_info;

        if( l_info != null && _lbl_map_name != null)
        {
            _lbl_map_name.text = l_info.get_name();
        }



        base.start();
    }
    
    public override void request_finish()
    {
        base.request_finish();
    }

    /// <summary>
    /// The callback runs before base.finish.
    /// </summary>
    public override void finish()
    {
        if (null != this._query)
        {
            this._query();
        }

        base.finish();
    }
}
