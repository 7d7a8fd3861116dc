/*
 * Shows five skill slots and a scrollable list of the player's skills, and lets a skill picked
 * from the list be placed in a slot. start_panel registers the panel and runs InitScene, which
 * fills the slots from mgr_storage and the user's skill list before building the list. on_equip
 * arms a ui_unit_skill and shows the arrow; a slot button then calls do_equip, which writes the
 * change to storage and the local slot dictionary. Input stays locked from Start until
 * request_finish, and on_start uses the quest given to initialize to load the dungeon scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

public class ui_panel_equip : ui_panel_base
{
    /// <summary>
    /// Maps the generic button indices of get_ui_tf_by_index and apply_ui_by_index; only back, at
    /// 0, exists.
    /// </summary>
    enum e_button_mapping
    {
        back, // 0~
    }

    public ui_top_menu _topMenu;
    public GameObject obj_skill_scroll;
    public GameObject _obj_arrow;
    public UILabel _lbl_title;

    public UILabel labelGold;
    public UILabel labelCash;

    public Transform _transform_back; // back

    /// <summary>
    /// Skill unit armed by on_equip and waiting for a slot; null when none is armed.
    /// </summary>
    private ui_unit_skill _req_unit;
    private info_quest _info_quest;

    /// <summary>
    /// Stays -1 until set_depth gets a non-negative value; child views are placed at offsets from
    /// it (+1, +2, +5).
    /// </summary>
    public int _panel_depth = -1;

    void Awake()
    {

    }

    /// <summary>
    /// Indexed by slot 0 to 4, so it needs at least five entries.
    /// </summary>
    public List<UISprite> _list_skill_icon = new List<UISprite>();
    /// <summary>
    /// Slot index to the skill shown in it, kept in step with mgr_storage's slots.
    /// </summary>
    Dictionary<int, st_skill> _dic_equip_skill = new Dictionary<int, st_skill>();

    // Start is called before the first frame update
    void Start()
    {
        // Locks input while the panel is open; request_finish unlocks it.
        mgr_input.singleton.set_lock_control(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void set_depth(int p_depth)
    {
        // Negative depths are ignored and the previous depth is kept.
        if (p_depth < 0)
        {
            return;
        }
        _panel_depth = p_depth;
    }

    /// <summary>
    /// bLoop is never cleared, so this refreshes both labels every 0.3 s until the coroutine is
    /// stopped or the panel is destroyed.
    /// </summary>
    IEnumerator RefreshGameData()
    {
        bool bLoop = true;
        do
        {
            // N0 adds group separators and drops decimals, e.g. 12345 shows as 12,345 under an
            // English culture.
            labelCash.text = string.Format("{0:N0}", FenteRio.web.singleton._user_info._cash);
            labelGold.text = string.Format("{0:N0}", FenteRio.web.singleton._user_info._coin);
            yield return new WaitForSeconds(0.3f);
        }
        while (bLoop);
    }

    public void update_currency()
    {
        labelCash.text = string.Format("{0:N0}", FenteRio.web.singleton._user_info._cash);
        labelGold.text = string.Format("{0:N0}", FenteRio.web.singleton._user_info._coin);
    }
    void set_text()
    {
        _lbl_title.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.EQUIP_WEAPON);
    }

    public void initialize(int p_depth, info_quest p_info)
    {
        set_depth(p_depth);
        _info_quest = p_info;
    }

    /// <summary>
    /// Replaces any previous scroll view. The root goes one depth above the panel and its
    /// ScrollView child two above; if that child is missing, objScrollView is left unset.
    /// </summary>
    void createSkillScrollView(GameObject p_scrollview)
    {
        if (obj_skill_scroll != null)
        {
            Destroy(obj_skill_scroll);
        }

        obj_skill_scroll = NGUITools.AddChild(gameObject, p_scrollview);
        mgr_gui.adjust_depth(obj_skill_scroll, (_panel_depth + 1));
        UIScrollViewExtension _sve = obj_skill_scroll.GetComponent<UIScrollViewExtension>();

        Transform _tail = obj_skill_scroll.transform.Find("ScrollView");
        if (_tail == null)
        {
            Debug.Log("null scrollview");
            return;
        }
        _sve.objScrollView = _tail.gameObject;
        mgr_gui.adjust_depth(_tail.gameObject, (_panel_depth + 2));
    }
    /// <summary>
    /// Slots are filled before the list is drawn, and labels and currency come last.
    /// </summary>
    void InitScene()
    {
        set_skill_slot(); // 우선 스킬 슬롯 장착 후 
        DrawUnit(); // 스킬 중 선택
        set_text();
        update_currency();
    }

    public void set_skill_slot()
    {
        // Storage returns a skill index per slot, and zero or below means the slot is empty.
        for (int i = 0; i < 5; i++)
        {
            int skill_inx = mgr_storage.singleton.get_skill_slot(i);
            if (skill_inx <= 0)
            {
                continue;
            }

            // A linear search of the owned skills; a stored index that matches none leaves the
            // slot out of the dictionary and its icon unchanged.
            foreach (st_skill _st in FenteRio.web.singleton._user_info._st_skill_list)
            {
                if ((int)_st._index == skill_inx)
                {
                    _dic_equip_skill.Add(i, _st);
                    info_skill _is_info = table_skill.singleton.find_data((int)_st._index);
                    _list_skill_icon[i].spriteName = _is_info.info_icon;
                }
            }
        }
    }

    public void DrawUnit()
    {
        GameObject newObj = null;

        // Relies on obj_skill_scroll already being set; the list is cleared and one unit is added
        // per owned skill at horizontal positions 0, 1, 2 and so on.
        UIScrollViewExtension _sve = obj_skill_scroll.GetComponent<UIScrollViewExtension>();
        _sve.DeleteItemAll();

        int index = 0;

        List<st_skill> _req = FenteRio.web.singleton._user_info._st_skill_list;
        foreach (st_skill _st in _req)
        {
            newObj = _sve.addUnitInHorizon(index, 0);
            ui_unit_skill _uis = newObj.GetComponent<ui_unit_skill>();
            _uis.Init_equip(_st, this);
            index++;
        }

        Transform _tail = obj_skill_scroll.transform.Find("ScrollView");
        _tail.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// The visible arrow marks the armed state, and do_equip acts only while it is shown.
    /// </summary>
    public void on_equip( ui_unit_skill p_unit )
    {
        _obj_arrow.SetActive(true);
        _req_unit = p_unit;
    }

    public void off_equip()
    {
        _obj_arrow.SetActive(false);
        _req_unit = null;
    }

    /// <summary>
    /// Nothing happens without an armed unit.
    /// </summary>
    void do_equip(int p_inx)
    {
        if ( _req_unit == null )
        {
            return;
        }

        // A skill that is already in any slot is ignored, so one skill never fills two slots; e.g.
        // with skill 7 in slot 0, arming 7 and tapping slot 2 changes nothing.
        foreach ( st_skill _st in _dic_equip_skill.Values)
        {
            if (_req_unit._st_skill._index == _st._index )
            {
                return;
            }
        }
        // Hiding the arrow disarms the panel: _req_unit is kept, but further slot taps do nothing
        // until on_equip runs again.
        if (_obj_arrow.activeSelf)
        {
            _obj_arrow.SetActive(false);
            _list_skill_icon[p_inx].spriteName = _req_unit.if_skill.info_icon;
            // The state is written to storage before the local dictionary is updated, so a later
            // InitScene reads the same slots back; a skill taken out of the slot is owned, not
            // equipped.
            if (_dic_equip_skill.ContainsKey(p_inx))
            {
                mgr_storage.singleton.set_skill_state((int)_dic_equip_skill[p_inx]._index, e_equip_state.RELEASE);
            }
            mgr_storage.singleton.set_skill_state((int)_req_unit._st_skill._index, e_equip_state.EQUIP);
            mgr_storage.singleton.set_skill_slot(p_inx, (int)_req_unit._st_skill._index);
            // Replaces the slot's entry, or adds one if the slot was empty.
            update_skill_ui(p_inx, _req_unit._st_skill);
        }
        
    }
    /// <summary>
    /// The five slot buttons map to zero-based slot indices 0 to 4.
    /// </summary>
    public void on_slot_1()
    {
        do_equip(0);
    }

    public void on_slot_2()
    {
        do_equip(1);
    }

    public void on_slot_3()
    {
        do_equip(2);
    }

    public void on_slot_4()
    {
        do_equip(3);
    }

    public void on_slot_5()
    {
        do_equip(4);
    }

    void update_skill_ui(int p_slot, st_skill p_skill)
    {
        if (_dic_equip_skill.ContainsKey(p_slot))
        {
            _dic_equip_skill[p_slot] = p_skill;
        }
        else
        {
            _dic_equip_skill.Add(p_slot, p_skill);
        }
    }
    // The hero and friend roster and the skill list open in front of this panel, as the main menu
    // opens this one.
    public void Equip_Hero()
    {
        GameObject goPanel = mgr_gui.singleton.create_ui_by_path("prefabs_ui/panel_hero", e_ui_anchor._e_center);
        if (null != goPanel)
        {
            ui_panel_hero panel = goPanel.GetComponent<ui_panel_hero>();
            if (null != panel)
            {
                // Five depth steps above this panel keep it above this panel's scroll view at +1
                // and +2.
                panel.set_depth(_panel_depth + 5);
                panel.start_panel();
            }
        }
    }

    public void Equip_Skill()
    {
        GameObject goPanel = mgr_gui.singleton.create_ui_by_path("prefabs_ui/panel_skill", e_ui_anchor._e_center);
        if (null != goPanel)
        {
            ui_panel_skill panel = goPanel.GetComponent<ui_panel_skill>();
            if (null != panel)
            {
                panel.set_depth(_panel_depth + 5);
                panel.start_panel();
            }
        }
    }

    /// <summary>
    /// Stops with a message when stamina is zero or below, and stops with an error log when there
    /// is no self control. Otherwise it readies the team, closes this panel (unlocking input) and
    /// copies the quest into mgr_ingame before Init_dungeon, which reads it from there.
    /// </summary>
    public void on_start()
    {
        if (FenteRio.web.singleton._user_info._stamina <= 0)
        {
            string st_msg = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.MSG_CANNOT_START_QUEST_DUE_TO_NOT_ENOUGH_STAMINA);
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, st_msg, e_ui_msg._e_ok);

            return;
        }

        obj_control _z_self = mgr_obj.singleton.get_self_control();
        if (null == _z_self)
        {
            log_reporter.ReportError("null == _z_self");
            return;
        }
        _z_self.ready_to_battle__my_team();

        request_finish();

        mgr_ingame.singleton._info_quest = _info_quest;
        Init_dungeon();
    }


    /// <summary>
    /// The next scene is requested only when a quest form exists for the quest id, but the main
    /// menu is closed and the HUD requested either way.
    /// </summary>
    void Init_dungeon()
    {
        info_quest_form _ifo = table_quest_form.singleton.find_quest_form(mgr_ingame.singleton._info_quest.info_id);
        if (_ifo != null)
        {
            mgr_loader.singleton.request_next_scene(_ifo.load_scene, e_panel_type._e_invalid);
        }
        if (mgr_gui.singleton._pl_main_menu != null)
        {
            mgr_gui.singleton._pl_main_menu.request_finish();
        }

        mgr_gui.singleton.request_hud();
    }
    public void on_exit()
    {
        request_finish();
    }

    public override bool on_back()
    {
        request_finish();
        return true;
    }

    public void on_finish_scale()
    {

    }

    //***********************************************************************
    // overridable functions
    //***********************************************************************

    public override void start_panel()
    {
        // If either tween is missing, the panel finishes at once without registering as _pl_equip
        // or building its contents. The lobby main has already been hidden and the quest music
        // started by then.
        mgr_gui.adjust_depth(gameObject, _panel_depth);
        mgr_gui.singleton.check_main_scene_and_set_active_lobby_main(false);
        mgr_sound.singleton.play_quest_bgmusic();

        //start체크
        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }
        if (null == m_tw_start_scale)
        {
            finish();
            return;
        }

        if (null != mgr_gui.singleton)
        {
            mgr_gui.singleton._pl_equip = this;
        }

        start();

    }

    /// <summary>
    /// Input is unlocked before the base close runs.
    /// </summary>
    public override void request_finish()
    {
        mgr_input.singleton.set_lock_control(false);
        base.request_finish();
    }

    /// <summary>
    /// Every path calls finish exactly once.
    /// </summary>
    public override void end_panel()
    {
        //end체크
        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }
        if (null == m_tw_start_scale)
        {
            finish();
            return;
        }
        finish();
    }

    /// <summary>
    /// Builds the slots and the list before handing over to base.start.
    /// </summary>
    public override void start()
    {
        InitScene();

        base.start();
    }

    /// <summary>
    /// Switches off the loader camera's rtt if the camera exists, then runs the base finish.
    /// </summary>
    public override void finish()
    {
        dh_camera _dh_cam = mgr_loader.singleton._dh_cam;
        if (null != _dh_cam)
        {
            _dh_cam.set_active_rtt(false);
        }

        base.finish();
    }

    /// <summary>
    /// Indices outside the enum log an error and return null.
    /// </summary>
    public override Transform get_ui_tf_by_index(int p_idx)
    {
        e_button_mapping _e_map = (e_button_mapping)p_idx;

        switch (_e_map)
        {
            case e_button_mapping.back: return _transform_back;
        }
        log_reporter.ReportError("ui_panel_skill : get_ui_tf_by_index : invalid button index.");
        return null;
    }

    /// <summary>
    /// Indices other than back are ignored without a log.
    /// </summary>
    public override void apply_ui_by_index(int p_idx)
    {
        e_button_mapping _e_map = (e_button_mapping)p_idx;

        switch (_e_map)
        {
            case e_button_mapping.back: on_exit(); break;
        }
    }

    public override string type()
    {
        return ui_panel_skill.type_name();
    }

    public static string type_name()
    {
        return "pl_skill";
    }
}
