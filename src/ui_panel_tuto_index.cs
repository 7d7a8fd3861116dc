/*
 * Tutorial pointer panel that marks one UI element of a host panel, chosen by a condition's code,
 * and completes that condition. set_info links the host and the condition and routes the host's
 * callback to query_ui, so a forced close of the host still marks the condition complete. It also
 * hides the marker until Update finds the target transform, after which Update keeps the marker on
 * that transform every frame. Pressing locks camera control. Applying unlocks it, completes the
 * condition, tells the host to apply the indexed UI, plays the click sound and requests finish.
 */
using UnityEngine;

public class ui_panel_tuto_index : ui_panel_base
{
    public Collider _col;
    public GameObject _ui_index;
    //====================================
    /// <summary>
    /// link
    /// </summary>
    //====================================
    public qt_condi _condi;
    public ui_panel_base _pl_ui;
    public Transform _tf_target;
    public bool _b_select_target;
    public bool _b_init;

    /// <summary>
    /// Debug switch: each time it is set, Update flips the time scale between 0 and 1 and then
    /// clears the switch.
    /// </summary>
    public bool _b_test;

    void Awake()
    {
    }

    void Start()
    {
    }

    public override string type()
    {
        return type_name();
    }

    public static string type_name()
    {
        // Type identifier returned both by the static type_name and by the instance's type.
        return "pl_tuto_index";
    }

    void Update()
    {
        if (_b_test)
        {
            _b_test = false;
            if (Time.timeScale > 0.0f)
            {
                Time.timeScale = 0.0f;
                set_ignor_time(true);
            }
            else
            {
                Time.timeScale = 1.0f;
            }
        }
        //---------------------------------
        if (null == mgr_loader.singleton)
            return;
        //---------------------------------
        if (null != mgr_loader.singleton._db_scene && mgr_loader.singleton._db_scene._lock_view_slot)
        {
        }
        //---------------------------------
        if (null != _pl_ui && null != _condi)
        {
            // The target is re-read every frame, so the marker follows it if it moves; _ui_index
            // must be assigned once a target is found.
            _tf_target = _pl_ui.get_ui_tf_by_index(_condi._code);
            if (null != _tf_target)
            {
                _ui_index.transform.position = _tf_target.position;
                if (!_ui_index.activeSelf)
                {
                    _ui_index.SetActive(true);
                }
                // Once a target has been found, set_info ignores further calls.
                _b_init = true;
                
            }
        }
    }

    public void set_info(ui_panel_base p_owner, qt_condi p_condi)
    {
        if (_b_init)
        {
            return;
        }
        _pl_ui = p_owner;
        _condi = p_condi;
        // The host's callback now points here, and the condition's event receiver becomes the
        // host's object.
        _pl_ui._callback = new query_ui(query_ui);
        _condi._evt_reciver = _pl_ui.gameObject;
        if (null != _ui_index)
        {
            _ui_index.SetActive(false);
        }
        // The collider is enabled only for forced conditions, and _col must be assigned.
        _col.enabled = p_condi._force;
    }

    //====================================
    /// <summary>
    /// 클릭시 카메라 처리 잠그기
    /// </summary>
    //====================================
    public void on_press()
    {
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(true);
        }
    }

    public void on_btn_apply()
    {
        Debug.Log("ui_panel_tuto_index : on_btn_apply");
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(false);
        }
        //---------------------------------
        if (null != _condi)
        {
            // Completion is marked before the host is told, and the host is notified both with the
            // code and with the condition itself.
            _condi._complete = true;
            if (mgr_network.singleton._b_single)
            {
            }
            //---------------------------------
            if (null != _pl_ui && null != _condi)
            {
                _pl_ui.apply_ui_by_index(_condi._code);
                _pl_ui.apply_ui_by_index(_condi);
            }
        }
        //---------------------------------
        mgr_sound.singleton.play_btn_click_sound();

        // The sound and the finish run even when no condition is linked; mgr_sound.singleton is
        // used without a check.
        request_finish();
    }

    public void set_ignor_time(bool p_val)
    {
    }
    //====================================
    /// <summary>
    /// 뒤로 가기
    /// </summary>
    //====================================
    public override bool on_back()
    {
        return true;
    }

    //====================================
    /// <summary>
    /// 호스트 UI 강제 종료시 즉시 실행
    /// - query
    /// </summary>
    //====================================
    public void query_ui(ui_panel_base p_ui)
    {
        if (null != _condi)
        {
            _condi._complete = true;
        }
    }

    public override void start_panel()
    {
        // Depth 160 and an immediate start, with no opening animation.
        int start_depth = 160;
        mgr_gui.adjust_depth(gameObject, start_depth);
        start();
    }

    public override void start()
    {
        base.start();
    }

    public override void request_finish()
    {
        base.request_finish();
    }

    public override void end_panel()
    {
        // Closes at once, with no closing tween.
        finish();
    }

    public override void finish()
    {
        base.finish();
    }
}
