/*
 * Lists the player's avatars, one scroll-view row per avatar container in the self control's
 * inventory. The panel's start_panel leads to InitScene, which adds a top menu wired to on_exit,
 * then to drawUnit. drawUnit recreates the scroll view, registers hero_init as the unit callback
 * and has drawList add the rows. Each row keeps its container, which hero_init reads back to set
 * up the row's ui_unit_hero. Input is locked from Start until request_finish, and on_exit shows
 * the lobby main again.
 */
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

public class ui_hero_row_container : ui_unit_row_container
{
    public obj_container _obj_con;
    public ui_unit_hero _unit_hero;
    void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Keeps the container on the row, where hero_init reads it back, then runs the base InitUnit
    /// with the row index as its code.
    /// </summary>
    public void InitUnit(int p_code, obj_container p_con)
    {
        _obj_con = p_con;
        InitUnit(p_code);
    }
}

public class ui_panel_hero : ui_panel_base
{
    enum e_button_mapping
    {
        back, // 0~
    }

    public GameObject pf_topmenu;
    public GameObject pf_scrollview;
    public GameObject obj_scroll;
    public List<UILabel> textList;

    public UILabel _lbl_title;
    public Transform _transform_back; // back

    public int _panel_depth = -1;

    void Awake()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        // Input stays locked until request_finish.
        mgr_input.singleton.set_lock_control(true);
        set_text();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void set_depth(int p_depth)
    {
        if (p_depth < 0)
        {
            return;
        }
        _panel_depth = p_depth;
    }
    void set_text()
    {
        _lbl_title.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.AVATAR);
    }
    /// <summary>
    /// Replaces any previous scroll view, with the root one depth above the panel and its
    /// ScrollView child two above; a missing child leaves objScrollView unset.
    /// </summary>
    void createScrollView(GameObject p_scrollview)
    {
        if (obj_scroll != null)
        {
            Destroy(obj_scroll);
        }
        obj_scroll = NGUITools.AddChild(gameObject, p_scrollview);
        mgr_gui.adjust_depth(obj_scroll, (_panel_depth + 1));
        UIScrollViewExtension _sve = obj_scroll.GetComponent<UIScrollViewExtension>();

        Transform _tail = obj_scroll.transform.Find("ScrollView");
        if ( _tail == null)
        {
            Debug.Log("null scrollview");
            return;
        }
        _sve.objScrollView = _tail.gameObject;
        mgr_gui.adjust_depth(_tail.gameObject, (_panel_depth + 2));
    }
    /// <summary>
    /// The top menu's exit goes through on_exit, so closing from it also restores the lobby main
    /// and unlocks input.
    /// </summary>
    void InitScene()
    {
        GameObject new_topmenu =NGUITools.AddChild(gameObject, pf_topmenu);
        new_topmenu.GetComponent<ui_top_menu>().obj_parent = gameObject;
        new_topmenu.GetComponent<ui_top_menu>()._query_exit = on_exit;
        new_topmenu.GetComponent<ui_top_menu>().lbl_title.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ACHIEVEMENT);

        drawUnit();
    }

    /// <summary>
    /// Stops quietly when there is no self control or no container list; rows are numbered 0, 1, 2
    /// and so on in list order.
    /// </summary>
    void drawList()
    {
        Transform _tail = obj_scroll.transform.Find("ScrollView");

        UIScrollViewExtension _sve = obj_scroll.GetComponent<UIScrollViewExtension>();

        //***************************
        // 캐릭터 추가
        //***************************

        int idx = 0;
        obj_control _self = mgr_obj.singleton.get_self_control();

        if ( _self == null)
        {
            return;
        }
        List<obj_container> _list = _self.get_avatar_container_list_from_inven();
        if (_list == null)
        {
            return;
        }
        foreach (obj_container _avatar_con in _list)
        {
            CreateUnit(idx, _avatar_con, _sve, _tail.GetComponent<UIScrollView>());
            idx++;
        }

        _tail.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// Callback for each unit: given the row root and its unit object, it links the unit to the
    /// row's container and this panel, then stores the unit back on the row. A null unit object is
    /// skipped.
    /// </summary>
    void hero_init(GameObject root, GameObject obj, int idx, int p_code)
    {

        if (obj != null)
        {
            ui_hero_row_container _rc = root.GetComponent<ui_hero_row_container>();
            ui_unit_hero _uh = obj.GetComponent<ui_unit_hero>();
            _uh.Init_normal(_rc._obj_con, this);
            _rc._unit_hero = _uh;
        }
    }


    /// <summary>
    /// If addRowUnit returns null, no row is initialized for this container, but the scroll
    /// position is still reset.
    /// </summary>
    void CreateUnit(int p_index, obj_container p_con, UIScrollViewExtension sve, UIScrollView scr)
    {
        GameObject newObj;
        if ((newObj = sve.addRowUnit((p_index), 0, false)) != null) // 처음 생성
        {
            ui_hero_row_container _rc = newObj.GetComponent<ui_hero_row_container>();
            _rc.InitUnit(p_index, p_con);
        }
        scr.ResetPosition();
    }

    /// <summary>
    /// Loading is marked unfinished while the list is cleared and rebuilt. hero_init is set before
    /// SetUnitInfo and before the rows are added, and the result is always true.
    /// </summary>
    bool drawUnit()
    {
        createScrollView(pf_scrollview);

        UIScrollViewExtension _sve = obj_scroll.GetComponent<UIScrollViewExtension>();
        _sve.mLoadFinish = false;
        _sve.mpreScrollValue = -1.0f;
        _sve.DeleteItemAll();

        
        _sve.func_unit_init = hero_init;
        _sve.SetUnitInfo();
        
        drawList();
        _sve.mLoadFinish = true;
        return true;
    }

    /// <summary>
    /// Shows the lobby main again, undoing what start_panel hid, before closing.
    /// </summary>
    public void on_exit()
    {
        mgr_gui.singleton.check_main_scene_and_set_active_lobby_main(true);
        request_finish();
    }

    public void on_finish_scale()
    {

    }

    //***********************************************************************
    // overridable functions
    //***********************************************************************

    public override void start_panel()
    {
        // If either tween is missing, the panel finishes at once without registering as _pl_hero
        // or building its contents.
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
            mgr_gui.singleton._pl_hero = this;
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

    public override void start()
    {
        InitScene();

        base.start();
    }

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
    /// Indices outside the enum log an error and return null; apply_ui_by_index ignores them
    /// silently.
    /// </summary>
    public override Transform get_ui_tf_by_index(int p_idx)
    {
        e_button_mapping _e_map = (e_button_mapping)p_idx;

        switch (_e_map)
        {
            case e_button_mapping.back: return _transform_back;
        }
        log_reporter.ReportError("ui_panel_hero : get_ui_tf_by_index : invalid button index.");
        return null;
    }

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
        return type_name();
    }

    public static string type_name()
    {
        return "pl_hero";
    }
}
