/*
 * Runs the small top-right lobby panel, whose menu button hides or shows the top-right lobby
 * panel. The state is tracked in mgr_gui's _b_hide_right_ui flag, and the button sprite mirrors
 * it. start_panel slides the panel in with its tween, but starts it at once when a dungeon_ready
 * panel is already on mgr_gui's panel stack.
 */
using UnityEngine;
using FenteRio;
using System.Collections.Generic;
using System;

public class ui_panel_lobby_right : ui_panel_base
{
    public query_empty _query;
    public UIButton _btn_menu;
    public UISprite _sp_view_menu;
    public UISprite _sp_hide_menu;
    public List<Transform> _list_trsTutorialUnit;
    web.on_req__callback _req_callback = null;
    /// <summary>
    /// A value of -1 means unset: start_panel then uses 10, otherwise it keeps a depth assigned
    /// from outside.
    /// </summary>
    public int _depth = -1;



    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {
        
    }

    #region INPUT , BUTTON
    public void on_press()
    {
        if( null != mgr_input.singleton )
            mgr_input.singleton._lock = true;
    }

    public void on_release()
    {
        if( null != mgr_input.singleton )
            mgr_input.singleton._lock = false;
    }

    /// <summary>
    /// Toggles the top-right panel. With the flag true it calls on_view, clears the flag and shows
    /// the view sprite; with it false it calls on_disappear, sets the flag and shows the hide
    /// sprite.
    /// </summary>
    public void on_view()
    {
        if (mgr_gui.singleton._obj_ui_top_right == null)
            return;

        ui_panel_lobby_top_right l_sc = mgr_gui.singleton._obj_ui_top_right.GetComponent<ui_panel_lobby_top_right>();
        if ( mgr_gui.singleton._b_hide_right_ui )
        {
            l_sc.on_view();
            mgr_gui.singleton._b_hide_right_ui = false;
            _btn_menu.normalSprite = _sp_view_menu.spriteName;
        }

        else
        {
            l_sc.on_disappear();
            mgr_gui.singleton._b_hide_right_ui = true;
            _btn_menu.normalSprite = _sp_hide_menu.spriteName;
        }
            
    }

    /// <summary>
    /// Changes only the button sprite; _b_hide_right_ui is left as it is.
    /// </summary>
    public void update_ui_change()
    {
        _btn_menu.normalSprite = _sp_hide_menu.spriteName;
    }
    #endregion INPUT , BUTTON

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

        finish();
    }

    public override void start_panel()
    {
        if( _depth == -1 )
        {
            _depth = 10;
        }

        mgr_gui.adjust_depth( this.gameObject , _depth );

        if ( null == m_tw_end_alpha )
        {
            finish();
            return;
        }

        if( null == m_tw_end_pos )
        {
            finish();
            return;
        }

        // A dungeon_ready entry on the panel stack means the panel opens without a slide, and
        // _v_from and _v_to are not captured on that path.
        bool l_bIsAssist = ( null == mgr_gui.singleton.get_panel_stack_data_with_panel_type( mgr_gui.e_ui_panel_type.dungeon_ready ) ) ? false : true;

        if( l_bIsAssist )
            start();

        else
        {
            m_tw_end_pos.method = _tw_s_method;

            m_tw_end_pos.eventReceiver = this.gameObject;
            m_tw_end_pos.callWhenFinished = "start";

            _v_from = m_tw_end_pos.from;
            _v_to = m_tw_end_pos.to;
            m_tw_end_pos.ResetToBeginning();
            m_tw_end_pos.enabled = true;
        }
    }

    public override void start()
    {
        base.start();
    }

    public override void request_finish()
    {

        if ( null != mgr_gui.singleton )
        {
        }

        base.request_finish();
    }

    public override void finish()
    {
        if (mgr_gui.singleton != null)
        {
        }

        if( null != _query )
            _query();

        base.finish();
    }
    public override Transform get_ui_tf_by_index(int p_idx)
    {
        if (null == _list_trsTutorialUnit)
            return null;

        if (0 >= _list_trsTutorialUnit.Count)
            return null;

        if (_list_trsTutorialUnit.Count <= p_idx)
            return null;

        if (null != _list_trsTutorialUnit[p_idx])
            return _list_trsTutorialUnit[p_idx];

        return null;
    }
    public override void apply_ui_by_index(int p_idx)
    {
    }

    public override string type()
    {
        return type_name();
    }

    public static string type_name()
    {
        return ("pl_lobby_top_right_s");
    }
}
