/*
 * The main HUD panel registers itself with the GUI manager and, outside tutorial mode, asks the
 * manager for the HUD pieces on `start`. It dismisses the same pieces on `request_finish`. It has
 * no tweens: opening calls `start` directly and closing calls `finish` directly.
 */
using UnityEngine;
using System;

public class ui_panel_hud : ui_panel_base {
    public GameObject _layer_top;
    /// <summary>
    /// When true, `start` and `request_finish` skip requesting and dismissing the HUD parts.
    /// </summary>
    public bool bTutorial;
    public UILabel _lbl_id;

    // Use this for initialization
	void Awake() {
	}

	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
	}

    public void on_start_game() {
        request_finish();
    }

    public void on_start_eco_bar()
    {
        // `on_exit` is passed as the eco bar's callback.
        mgr_gui.singleton.request_lobby_eco_bar(new query_empty(on_exit));
    }

    public void on_multi_list() {
        mgr_gui.singleton.request_lobby_multi_list();
    }

    /// <summary>
    /// Shows a fixed-text OK message with no receiver.
    /// </summary>
    public void on_exit()
    {
        String msg = "test......";
        mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, msg, e_ui_msg._e_ok, null, null, null);    
    }

    public void finish_info_char()
    {
        // Returns if the GUI manager singleton is null.
        if (null == mgr_gui.singleton)
        {
            return;
        }
        mgr_gui.singleton.request_lobby_eco_bar(new query_empty(on_exit));
    }

    public override void end_panel()
    {
        finish();
        
    }

    public override void start_panel()
    {
        int depth = 10;
        mgr_gui.adjust_depth(gameObject, depth);

        if (null != mgr_gui.singleton)
        {
            // The manager holds this reference until `request_finish` clears it.
            mgr_gui.singleton._pl_hud = this;
        }

        start();
    }

    //! the stage's HUD root becomes the HUD's top layer
    public void init_panel_by_reference(GameObject p_ref)
    {
        _layer_top = p_ref;
    }

    /// <summary>
    /// Asks the GUI manager to reset the reward, time and boss HUD parts.
    /// </summary>
    public void reset()
    {
        mgr_gui.singleton.reset_hud_reward();
        mgr_gui.singleton.reset_hud_time();
        mgr_gui.singleton.reset_hud_boss();
    }

    public override void start()
    {
        obj_control ctrl = mgr_obj.singleton.get_self_control();

        if (bTutorial == false)
        {
            if (null != _lbl_id)
            {
                _lbl_id.text = mgr_wrap_native.singleton._login._nickname;
            }

            mgr_gui.singleton.request_hud_top_bg();
            mgr_gui.singleton.request_hud_bottom_bg();
            mgr_gui.singleton.request_hud_ui(e_ui_anchor._e_bottom);

            mgr_gui.singleton.request_hud_time(null, true);
            // The boss display is requested for the in-game hero container.
            mgr_gui.singleton.request_hud_boss(mgr_ingame.singleton._con_hero);
            mgr_gui.singleton.request_hud_reward(null);
        }

        base.start();
    }
    /// <summary>
    /// Clears the registration first, then dismisses the HUD parts and finishes without a close
    /// tween or `base.request_finish`.
    /// </summary>
    public override void request_finish()
    {
        if (null != mgr_gui.singleton)
        {
            mgr_gui.singleton._pl_hud = null;
        }

        if (bTutorial == false)
        {
            mgr_gui.singleton.disappear_lobby_eco_bar();
            mgr_gui.singleton.disappear_hud_ui(e_ui_anchor._e_bottom);
            mgr_gui.singleton.disappear_hud_reward();
            mgr_gui.singleton.disappear_hud_time();
            mgr_gui.singleton.disappear_hud_boss();
            mgr_gui.singleton.disappear_hud_minimap();
            mgr_gui.singleton.disappear_hud_bg();
        }

        finish();
    }

    public override void finish()
    {
        base.finish();
    }
}
