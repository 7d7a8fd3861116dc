/*
 * Runs the bottom HUD bar: a row of avatar selection slots, a set of skill groups, siege team
 * buttons, a select-all toggle and an auto-skill toggle. start_panel hides everything, fills slots
 * from the active avatar team (or the tutorial friend list), turns on skill-group processing,
 * restores auto skill from PlayerPrefs and then plays alpha and position tweens that call start by
 * name when done. end_panel plays the same position tween in reverse and ends in finish. Each
 * frame, Update ticks the skill groups and consumes a one-shot flag on the blackboard's panel info
 * to add the collection avatar. Every press handler locks input control and the matching release
 * handler unlocks it again.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Bottom HUD panel; slots are matched to avatars by their _con_owner, and a slot whose _con_owner
/// is null counts as empty.
/// </summary>
public class ui_panel_hud_bottom : ui_panel_base
{
    /// <summary>
    /// Invoked from finish, when set, before the base panel finishes.
    /// </summary>
    public query_empty _query;

    //key config
    public UILabel _lbl_auto_skill;
    /// <summary>
    /// Mirrors the stored "PLAY_AUTO_SKILL" value (any value above 0 means on); written by
    /// apply_auto_skill and on_release_auto_skill.
    /// </summary>
    public bool _b_auto_skill = false;
    public UIToggle _tg_auto_skill;
    /// <summary>
    /// Effect object kept active only while auto skill is on.
    /// </summary>
    public GameObject _ef_auto_skill;

    /// <summary>
    /// Hidden at every start_panel and shown again only when the quest has a fellowship and team 0
    /// has a member at index 0.
    /// </summary>
    public ui_sel_fellowship _fellowship_slot;

    /// <summary>
    /// Avatar slots in display order; add_avatar_in_empty fills the first empty one, and the
    /// index-based methods below address this list directly.
    /// </summary>
    public List<ui_sel_avatar> _lst_slot = new List<ui_sel_avatar>();

    /// <summary>
    /// Currently selected container; only request_sel_avatar_by_input changes it.
    /// </summary>
    public obj_container _con_select;

    /// <summary>
    /// Team buttons, activated only when the panel info type is _siege.
    /// </summary>
    public List<GameObject> _lst_btn_team = new List<GameObject>();
    /// <summary>
    /// Check marks for the three siege teams; the team handlers index entries 0, 1 and 2 directly,
    /// so the list needs at least three entries.
    /// </summary>
    public List<UISprite> _lst_check_team = new List<UISprite>();

    /// <summary>
    /// Skill groups; every skill call below is broadcast to all of them in list order.
    /// </summary>
    public List<ui_skill_group> _lst_sg = new List<ui_skill_group>();

    public UILabel _lbl_map_name;

    public float _ratio_alert_heal = 0.2f;

    /// <summary>
    /// When true, start_panel fills the slots from the prologue's tutorial friend list instead of
    /// the active team.
    /// </summary>
    public bool bTutorial = false;

    /// <summary>
    /// Tutorial targets built in Awake, one per non-null slot in slot order; because null slots are
    /// skipped, an index here can differ from the same avatar's index in _lst_slot.
    /// </summary>
    List<tut_idx_data> _lst_tut = new List<tut_idx_data>();

	private void Awake()
	{
        foreach (ui_sel_avatar p_slot in _lst_slot)
        {
            if (null == p_slot)
            {
                continue;
            }

            tut_idx_data new_data = new tut_idx_data();
            new_data._tm = p_slot.transform;
            // Storing the slot's on_release lets apply_ui_by_index act as a release on that slot.
            new_data._callback = p_slot.on_release;

            _lst_tut.Add(new_data);
        }
    }

	private void Start()
	{
	}

    /// <summary>
    /// Set to true by start_panel outside collection and avatar-information modes; while it is set,
    /// Update advances every skill group by Time.deltaTime.
    /// </summary>
    public bool _b_group_process = false;
    private void Update()
    {
        if (_b_group_process)
        {
            process_external(Time.deltaTime);
        }

        if (null == mgr_blackboard.singleton)
        {
            return;
        }

        ui_panel_info l_panel_info = mgr_blackboard.singleton._save_pl_info;
        if (null == l_panel_info)
        {
            return;
        }        

        // One-shot request: the flag is cleared after handling whatever the panel type, so each
        // raise adds the collection avatar at most once.
        if (l_panel_info._update_skill)
        {
            if (l_panel_info._e_type == ui_panel_info.e_type._collection ||
                l_panel_info._e_type == ui_panel_info.e_type._avatar_information)
            {
                Debug.Log("ui_panel_hud_left --------------> collection add avatar");
            
                if( null != mgr_blackboard.singleton._con_collection )
                {
                    obj_container p_con = mgr_blackboard.singleton._con_collection;
                    if(null != p_con)
                    {
                        // Goes into the first empty slot; if every slot is occupied, nothing is
                        // added.
                        add_avatar_in_empty(p_con);                        
                    }                    
                }
            }

            l_panel_info._update_skill = false;
        }
    }
    //---

    public void on_press()
    {
        // Pairs with the release handlers, which unlock control again.
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(true);
        }
    }

    /// <summary>
    /// Flips _b_select_all on each release. Turning it on pushes the owner of every filled slot
    /// into the input manager's select-all list in slot order, while turning it off clears that
    /// list.
    /// </summary>
    public void on_release_select_all()
    {
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(false);
        }

        if (_b_select_all == true)
        {
            _b_select_all = false;
        }
        else
        {
            _b_select_all = true;
        }

        if (_b_select_all == true)
        {            
            //마우스로 선택 되어진 avatar drawer의 정보를 queue에 차곡차곡 쌓은 후
            for (int i = 0; i < _lst_slot.Count; ++i)
            {
                ui_sel_avatar l_ui = _lst_slot[i];
                if (null == l_ui || l_ui._con_owner == null)
                {
                    continue;
                }
                // Empty slots are skipped, so with slots [A, empty, B] the list receives A and
                // then B.
                mgr_input.singleton.add_con_to_lst_select_all(l_ui._con_owner);                
            }            
        }
        else
        {
            //초기화
            mgr_input.singleton.clear_lst_select_all();
        }
    }
    public UIToggle _tg_select_all;
    public bool _b_select_all = false;
    /// <summary>
    /// Forces select-all off from outside. If it is already off, only the toggle is synced and the
    /// mark is hidden. If it is on, the flag, the toggle and the input manager's list are all
    /// cleared.
    /// </summary>
    public void request_release_select_all()
    {
        if (null == _tg_select_all)
        {
            return;
        }

        if (_b_select_all == false)
        {
            _tg_select_all.value = _b_select_all;
            mgr_input.singleton.active_select_all_mark(false);
            return;
        }

        {
            _b_select_all = false;
            _tg_select_all.value = _b_select_all;
            mgr_input.singleton.clear_lst_select_all();
        }
    }
    //---
    public void on_press_team()
    {
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(true);
        }
    }

    /// <summary>
    /// Switches the siege team to index 0. Nothing happens when team 0 is already active or when
    /// the switch request is refused. On success, it updates the check marks and stops the leader
    /// distance check. It then resets the slots and refills them from the new active team. Finally,
    /// it resets the siege leader and restarts the distance check, so the check never runs while
    /// the slots are being rebuilt.
    /// </summary>
    public void on_release_team_1()
    {
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(false);
        }

        obj_control self = mgr_obj.singleton.get_self_control();
        if (self == null)
        {
            return;
        }

        if (self._idx_siege_team == 0)
        {
            return;
        }

        bool result = self.request_change_siege_active_team(0);
        if( result == false)
        {
            return;
        }

        if (null != _lst_check_team[0])
        {
            _lst_check_team[0].enabled = true;
        }
        if (null != _lst_check_team[1])
        {
            _lst_check_team[1].enabled = false;
        }
        if (null != _lst_check_team[2])
        {
            _lst_check_team[2].enabled = false;
        }

        //체크 동작을 끈다.
        mgr_blackboard.singleton.stop_check_dist_from_siege_leader();
        // reset also hides the skill slot through mgr_gui.
        reset();

        obj_avatar_team t = self.get_active_avatar_team();
        if (t != null)
        {
            // Team slots are copied in order into the first empty HUD slots, so a null team slot
            // leaves no gap: team [A, null, B] fills HUD slots 0 and 1.
            for (int i = 0; i < obj_avatar_team.get_number_of_team_slots(); ++i)
            {
                obj_container p_c = t.get_avatar_container_from_team_slot(i);
                if (null != p_c)
                {
                    add_avatar_in_empty(p_c);
                }
            }
        }

        mgr_input.singleton.reset_siege_leader();
        mgr_blackboard.singleton.request_check_dist_from_siege_leader();
    }

    /// <summary>
    /// Same sequence as on_release_team_1, with team index 1 and check mark 1.
    /// </summary>
    public void on_release_team_2()
    {
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(false);
        }

        obj_control self = mgr_obj.singleton.get_self_control();
        if (self == null)
        {
            return;
        }

        if (self._idx_siege_team == 1)
        {
            return;
        }

        bool result = self.request_change_siege_active_team(1);
        if (result == false)
        {
            return;
        }

        if (null != _lst_check_team[0])
        {
            _lst_check_team[0].enabled = false;
        }
        if (null != _lst_check_team[1])
        {
            _lst_check_team[1].enabled = true;
        }
        if (null != _lst_check_team[2])
        {
            _lst_check_team[2].enabled = false;
        }

        //체크 동작을 끈다.
        mgr_blackboard.singleton.stop_check_dist_from_siege_leader();
        reset();

        obj_avatar_team t = self.get_active_avatar_team();
        if (t != null)
        {
            for (int i = 0; i < obj_avatar_team.get_number_of_team_slots(); ++i)
            {
                obj_container p_c = t.get_avatar_container_from_team_slot(i);
                if (null != p_c)
                {
                    add_avatar_in_empty(p_c);
                }
            }
        }

        mgr_input.singleton.reset_siege_leader();
        mgr_blackboard.singleton.request_check_dist_from_siege_leader();
    }

    /// <summary>
    /// Same sequence as on_release_team_1, with team index 2 and check mark 2.
    /// </summary>
    public void on_release_team_3()
    {
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(false);
        }

        obj_control self = mgr_obj.singleton.get_self_control();
        if (self == null)
        {
            return;
        }

        if (self._idx_siege_team == 2)
        {
            return;
        }

        bool result = self.request_change_siege_active_team(2);
        if (result == false)
        {
            return;
        }

        if (null != _lst_check_team[0])
        {
            _lst_check_team[0].enabled = false;
        }
        if (null != _lst_check_team[1])
        {
            _lst_check_team[1].enabled = false;
        }
        if (null != _lst_check_team[2])
        {
            _lst_check_team[2].enabled = true;
        }

        //체크 동작을 끈다.
        mgr_blackboard.singleton.stop_check_dist_from_siege_leader();
        reset();

        obj_avatar_team t = self.get_active_avatar_team();
        if (t != null)
        {
            for (int i = 0; i < obj_avatar_team.get_number_of_team_slots(); ++i)
            {
                obj_container p_c = t.get_avatar_container_from_team_slot(i);
                if (null != p_c)
                {
                    add_avatar_in_empty(p_c);
                }
            }
        }

        mgr_input.singleton.reset_siege_leader();
        mgr_blackboard.singleton.request_check_dist_from_siege_leader();
    }
    //---
    public void on_press_auto_skill()
    {
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(true);
        }
    }

    /// <summary>
    /// Flips the stored PlayerPrefs value rather than _b_auto_skill, so the saved setting decides
    /// the new state: a stored 1 becomes 0 and turns auto skill off. The result is then sent to
    /// mgr_gui and the effect object.
    /// </summary>
    public void on_release_auto_skill()
    {
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(false);
        }

        int val = PlayerPrefs.GetInt("PLAY_AUTO_SKILL", 0);
        if (val > 0)
        {
            _b_auto_skill = false;            
            PlayerPrefs.SetInt("PLAY_AUTO_SKILL", 0);
        }
        else
        {
            _b_auto_skill = true;
            PlayerPrefs.SetInt("PLAY_AUTO_SKILL", 1);
        }

        mgr_gui.singleton.request_auto_skill(_b_auto_skill);

        if (_ef_auto_skill != null)
        {
            if ( _b_auto_skill )
            {
                _ef_auto_skill.SetActive(true);
            }
            else
            {
                _ef_auto_skill.SetActive(false);
            }
        }
    }
    //---
    public bool request_sel_avatar(obj_container p_con)
    {
        // Returns false for any input; selection by input goes through
        // request_sel_avatar_by_input.
        return false;
    }

    /// <summary>
    /// Returns true only when p_con is a different, living container from the current selection.
    /// Selecting the same container again, or a dead or null one, returns false and changes
    /// nothing.
    /// </summary>
    public bool request_sel_avatar_by_input(obj_container p_con)
    {
        if (null == p_con)
        {
            return false;
        }

        if (null == _con_select || _con_select != p_con)
        {
            //사망
            if (p_con.is_dead())
            {
                return false;
            }

            //1. ui
            ui_sel_avatar new_ui = null;
            foreach (ui_sel_avatar l_ui in _lst_slot)
            {
                if (null == l_ui)
                {
                    continue;
                }

                // There is no break here, so every slot still passes through off_highlight and at
                // most the matching slot is lit afterwards.
                if (p_con == l_ui._con_owner)
                {
                    new_ui = l_ui;
                }

                l_ui.off_highlight();
            }

            // If no slot owns p_con, no slot is highlighted, but the selection below still
            // changes.
            if (null != new_ui)
            {
                new_ui.on_highlight();
            }

            //2. skill
            _con_select = p_con;
            // During the tutorial, the skill slot is requested only once the prologue allows
            // skills to be shown.
            if (mgr_prologue.singleton._b_isTutorial)
            {
                if (mgr_prologue.singleton._b_show_skill == true)
                {
                    mgr_gui.singleton.request_skill_slot(_con_select);
                }
            }
            else
            {
                mgr_gui.singleton.request_skill_slot(_con_select);
            }
            

            return true;
        }

        return false;
    }

    public obj_container get_select()
    {
        return _con_select;
    }

    /// <summary>
    /// Writes into the given slot whether or not it is occupied, and unlike add_avatar_in_empty it
    /// leaves the slot's active state as it is.
    /// </summary>
    public void add_avatar(int p_slot, obj_container p_con)
    {
        ui_sel_avatar p_ui = _lst_slot[p_slot];
        if (null == p_ui)
        {
            return;
        }

        p_ui.set_info(p_con);
    }

    public void add_avatar_in_empty(obj_container p_con)
    {
        foreach (ui_sel_avatar p_ui in _lst_slot)
        {
            if (null == p_ui)
            {
                continue;
            }

            if (null == p_ui._con_owner)
            {
                p_ui.set_info(p_con);
                p_ui.gameObject.SetActive(true);

                break;
            }
        }
    }

    /// <summary>
    /// Also reuses a slot whose owner is dead. The slot is reset before the new container is set,
    /// and its hp is taken from the container's current ratio.
    /// </summary>
    public void add_avatar_in_empty_and_dead(obj_container p_con)
    {
        foreach (ui_sel_avatar p_ui in _lst_slot)
        {
            if (null == p_ui)
            {
                continue;
            }

            if (null == p_ui._con_owner || p_ui._con_owner.is_dead())
            {
                p_ui.reset();
                p_ui.set_info(p_con);

                p_ui.set_hp(p_con, p_con.get_hp_ratio());
                p_ui.gameObject.SetActive(true);

                break;
            }
        }
    }

    /// <summary>
    /// Passes the same container and value to every occupied slot rather than only the one that
    /// owns p_con.
    /// </summary>
    public void set_hp(obj_container p_con, float p_val)
    {
        foreach (ui_sel_avatar p_ui in _lst_slot)
        {
            if (null == p_ui)
            {
                continue;
            }

            if (null == p_ui._con_owner)
            {
                continue;
            }

            p_ui.set_hp(p_con, p_val);
        }
    }

    /// <summary>
    /// Returns the first slot whose owner equals p_con; a null p_con therefore matches the first
    /// empty slot.
    /// </summary>
    public ui_sel_avatar get_ui_avatar(obj_container p_con)
    {
        foreach (ui_sel_avatar p_ui in _lst_slot)
        {
            if (null == p_ui)
            {
                continue;
            }

            if (p_con != p_ui._con_owner)
            {
                continue;
            }

            return p_ui;
        }

        return null;
    }
    //---

    public void add_skill(int p_slot, char_skill p_skill)
    {
    }

    /// <summary>
    /// Offers the skill to each group in turn and stops at the first group that accepts it; if no
    /// group accepts it, the skill is dropped.
    /// </summary>
    public void add_skill_in_empty(char_skill p_skill)
    {
        foreach (ui_skill_group p_ui in _lst_sg)
        {
            if (p_ui.add_skill_in_empty(p_skill))
            {
                return;
            }
        }
    }

    public void set_auto_skill(bool p_val)
    {
        foreach (ui_skill_group p_ui in _lst_sg)
        {
            p_ui.set_auto_skill(p_val);
        }
    }

    public void apply_group_cool()
    {
        foreach (ui_skill_group p_ui in _lst_sg)
        {
            p_ui.apply_group_cool();
        }
    }

    public void apply_manual_skill(char_skill p_skill)
    {
        foreach (ui_skill_group p_ui in _lst_sg)
        {
            p_ui.apply_manual_skill(p_skill);
        }
    }

    public void apply_manual_toggle_skill(char_skill p_skill)
    {
        foreach (ui_skill_group p_ui in _lst_sg)
        {
            p_ui.apply_toggle(p_skill);
        }
    }

    public void apply_manual_reset_skill(char_skill p_skill)
    {
        foreach (ui_skill_group p_ui in _lst_sg)
        {
            // The skill's _cid is passed alongside the skill itself.
            p_ui.apply_reset_manual_skill(p_skill._cid, p_skill);
        }
    }

    public void apply_manual_reset_skill()
    {
        foreach (ui_skill_group p_ui in _lst_sg)
        {
            p_ui.apply_reset_manual_skill();
        }
    }

    public void set_process_external(bool p_val)
    {
        foreach (ui_skill_group p_ui in _lst_sg)
        {
            p_ui.set_process_external(p_val);
        }
    }

    /// <summary>
    /// Called from Update once per frame while _b_group_process is true.
    /// </summary>
    public void process_external(float p_delta)
    {
        foreach (ui_skill_group p_ui in _lst_sg)
        {
            p_ui.process_external(p_delta);
        }
    }
    //---

    public obj_container get_avatar_by_idx(int p_idx)
    {
        // Rejects indices at or beyond the slot count, which includes every index when the list is
        // empty.
        if (p_idx >= _lst_slot.Count || _lst_slot.Count == 0)
        {
            return null;
        }

        ui_sel_avatar p_ui = _lst_slot[p_idx];
        return p_ui._con_owner;
    }

    /// <summary>
    /// Uses the same index guard as get_avatar_by_idx; a null slot is skipped.
    /// </summary>
    public void request_fill_skill_cost(int p_idx)
    {
        if (p_idx >= _lst_slot.Count || _lst_slot.Count == 0)
        {
            return;
        }

        ui_sel_avatar p_ui = _lst_slot[p_idx];
        if (null != p_ui)
        {
            p_ui.request_fill_skill_cost();
        }
    }

    /// <summary>
    /// Returns false for an out-of-range index or a null slot; otherwise it returns the slot's
    /// answer.
    /// </summary>
    public bool is_fill_skill_cost(int p_idx)
    {
        if (p_idx >= _lst_slot.Count || _lst_slot.Count == 0)
        {
            return false;
        }

        ui_sel_avatar p_ui = _lst_slot[p_idx];

        if( null != p_ui )
        {
            return p_ui.is_fill_skill_cost();
        }
        return false;
    }

    /// <summary>
    /// Same guard and fallback as is_fill_skill_cost.
    /// </summary>
    public bool enable_skill_use(int p_idx)
    {
        if (p_idx >= _lst_slot.Count || _lst_slot.Count == 0)
        {
            return false;
        }

        ui_sel_avatar p_ui = _lst_slot[p_idx];
        if (null != p_ui)
        {
            return p_ui.enable_skill_use();
        }

        return false;
    }

    /// <summary>
    /// Ignores an out-of-range index or a null slot.
    /// </summary>
    public void set_enable_skill_use(int p_idx, bool p_val)
    {
        if (p_idx >= _lst_slot.Count || _lst_slot.Count == 0)
        {
            return;
        }

        ui_sel_avatar p_ui = _lst_slot[p_idx];
        if (null != p_ui)
        {
            p_ui.set_enable_skill_use(p_val);
        }
    }

    //---
    public void reset()
    {
        // The skill slot is hidden first, then every slot is reset.
        mgr_gui.singleton.disappear_skill_slot();

        foreach (ui_sel_avatar p_ui in _lst_slot)
        {
            p_ui.reset();
        }
    }

    /// <summary>
    /// Runs pre_setting on every skill group and every non-null slot and deactivates them; a slot
    /// becomes active again only when one of the add_avatar_in_empty methods fills it.
    /// </summary>
    public void pre_setting()
    {
        foreach (ui_skill_group p_ui in _lst_sg)
        {
            p_ui.pre_setting();
            p_ui.gameObject.SetActive(false);
        }

        for (int i = 0; i < _lst_slot.Count; ++i)
        {
            ui_sel_avatar p_ui = _lst_slot[i];
            if (null == p_ui)
            {
                continue;
            }
            p_ui.pre_setting();
            p_ui.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Restores the saved auto-skill state without flipping it. The value is copied to the toggle,
    /// mgr_gui and the effect object, and any positive stored value counts as on.
    /// </summary>
    void apply_auto_skill()
    {
        int val = PlayerPrefs.GetInt("PLAY_AUTO_SKILL", 0);

        if (val > 0)
        {
            _b_auto_skill = true;

            if (null != _tg_auto_skill)
            {
                _tg_auto_skill.value = true;
            }
        }
        else
        {
            _b_auto_skill = false;

            if (null != _tg_auto_skill)
            {
                _tg_auto_skill.value = false;
            }
        }

        mgr_gui.singleton.request_auto_skill(_b_auto_skill);

        if (_ef_auto_skill != null)
        {
            if ( _b_auto_skill )
            {
                _ef_auto_skill.SetActive(true);
            }
            else
            {
                _ef_auto_skill.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// If either tween is missing, the panel finishes at once. Otherwise alpha fades from 1 to 0
    /// while position runs from _v_to back to _v_from, the pair captured in start_panel, and finish
    /// is called by name when the position tween ends.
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
        m_tw_end_pos.eventReceiver = this.gameObject;
        m_tw_end_pos.callWhenFinished = "finish";

        m_tw_end_pos.from = _v_to;
        m_tw_end_pos.to = _v_from;

        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    public override void start_panel()
    {
        // Must come first: it hides all slots and groups before the fill below activates the
        // occupied ones.
        pre_setting();

        int gui_depth = 10;
        mgr_gui.adjust_depth(gameObject, gui_depth);

        ui_panel_info pl_info = mgr_blackboard.singleton._save_pl_info;

        obj_control self = mgr_obj.singleton.get_self_control();

        if (bTutorial)
        {
            foreach(obj_container p_c in mgr_prologue.singleton._lst_tut_friend)
            {
                if (null == p_c)
                {
                    continue;
                }

                add_avatar_in_empty(p_c);
            }
        }
        else
        {
            // Collection and avatar-information modes skip the team fill; in those modes Update
            // adds the collection avatar when the panel info raises _update_skill.
            if (pl_info._e_type != ui_panel_info.e_type._collection &&
                pl_info._e_type != ui_panel_info.e_type._avatar_information &&
                null != self)
            {
                obj_avatar_team t = self.get_active_avatar_team();

                if (t != null)
                {
                    for (int i = 0; i < obj_avatar_team.get_number_of_team_slots(); ++i)
                    {
                        obj_container p_c = t.get_avatar_container_from_team_slot(i);
                        if (null != p_c)
                        {
                            add_avatar_in_empty(p_c);
                        }
                    }
                }
            }

        }


        if (pl_info._e_type ==ui_panel_info.e_type._siege)
        {
            foreach (GameObject p_ui in _lst_btn_team)
            {
                if (null == p_ui)
                {
                    continue;
                }

                p_ui.SetActive(true);
            }
        }

        // Skill processing and the group cool are started only outside collection and
        // avatar-information modes.
        if (pl_info != null && 
            pl_info._e_type != ui_panel_info.e_type._collection &&
            pl_info._e_type != ui_panel_info.e_type._avatar_information)
        {
            //skill
            set_process_external(true);
            apply_group_cool();
            
            _b_group_process = true;
        }

        apply_auto_skill();

        //fellowship
        if (null != _fellowship_slot)
        {
            _fellowship_slot.gameObject.SetActive(false);

            if (mgr_quest.singleton._b_fellowship)
            {
                qt_team_data t = mgr_quest.singleton.get_qt_team_data(0);
                if (t != null)
                {
                    qt_char_data p_ch = t.get_team_member(0);
                    if (p_ch != null)
                    {
                        _fellowship_slot.gameObject.SetActive(true);
                        _fellowship_slot.set_info(p_ch._char);
                    }
                }
            }
        }

        // With a tween missing, the panel goes straight to finish, which also invokes _query.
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
        m_tw_end_pos.eventReceiver = this.gameObject;
        // When the position tween ends, "start" is called by name on this object, which runs the
        // start override below.
        m_tw_end_pos.callWhenFinished = "start";

        // The forward endpoints are saved so that end_panel can play the same tween in reverse.
        _v_from = m_tw_end_pos.from;
        _v_to = m_tw_end_pos.to;

        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    /// <summary>
    /// Shows the loaded scene's name on the map label, when both exist, before the base start runs.
    /// </summary>
    public override void start()
    {
        scene_info l_info = mgr_loader.singleton._scene_info;
        if (null != l_info && null != _lbl_map_name)
        {
            _lbl_map_name.text = l_info.get_name();
        }

        base.start();
    }

    /// <summary>
    /// Clears mgr_gui's reference to this panel and the tutorial targets before the base finish
    /// request.
    /// </summary>
    public override void request_finish()
    {
        if (null != mgr_gui.singleton)
        {
            mgr_gui.singleton._pl_hud_bottom = null;
        }

        _lst_tut.Clear();

        base.request_finish();
    }

    /// <summary>
    /// _query runs before the base finish.
    /// </summary>
    public override void finish()
    {
        if ( _query != null )
        {
            _query();
        }

        base.finish();
    }

    public override string type()
    {
        return type_name();
    }
    /// <summary>
    /// new hides the base class's static type_name; type() returns this name.
    /// </summary>
    public static new string type_name() { return "ui_panel_hud_bottom"; }


    /// <summary>
    /// Looks up a tutorial target by its index in _lst_tut; a negative or out-of-range index
    /// returns null.
    /// </summary>
    public override Transform get_ui_tf_by_index(int p_idx)
    {
        if (p_idx >= _lst_tut.Count || p_idx < 0)
        {
            return null;
        }

        return _lst_tut[p_idx]._tm;
    }

    /// <summary>
    /// Runs the stored slot release callback for that tutorial index; an out-of-range index or a
    /// null callback does nothing.
    /// </summary>
    public override void apply_ui_by_index(int p_idx)
    {
        if (p_idx >= _lst_tut.Count || p_idx < 0)
        {
            return;
        }

        if( _lst_tut[p_idx]._callback != null )
        {
            _lst_tut[p_idx]._callback();
        }        
    }
}
