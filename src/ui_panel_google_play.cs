/*
 * Shows a panel at depth 15 over a separately created background panel at depth 14. Closing by
 * button or back key goes through request_finish, and finish destroys the background this panel
 * created.
 */
using UnityEngine;

public class ui_panel_google_play : ui_panel_base
{
    /// <summary>
    /// Created in start_panel and owned by this panel; destroyed and cleared in finish.
    /// </summary>
    public GameObject           _bg_layer;

    //---------------------------------------------------------------------------------------------------
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void on_btn_close()
    {
        request_finish();
    }

    public void on_google_achievement()
    {
    }

    public void on_google_leaderboard()
    {
    }
    
    public override string type()
    {
        return ui_panel_google_play.type_name();
    }

    public static new string type_name()
    {
        return "ui_panel_google_play";
    }

    #region Override Method

    /// <summary>
    /// The back key closes the panel the same way as the close button, then returns true.
    /// </summary>
    public override bool on_back()
    {
        //----------------------------
        // back btn on
        //----------------------------
        on_btn_close();
        return true;
    }
        
    //---------------------------------------------------------------------------------------------------
    public override void start_panel()
    {
		int set_depth = 15;

		mgr_gui.adjust_depth(gameObject, set_depth);	

        // bg panel
        _bg_layer = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_bg", e_ui_anchor._e_center);

        if(null != _bg_layer)
        {            
            // The background takes this panel's layer and a depth one lower, 15 - 1 = 14, so it
            // sits directly behind the panel.
            _bg_layer.layer = gameObject.layer;
            mgr_gui.adjust_depth(_bg_layer, (set_depth - 1));
        }

        start();
    }

    //---------------------------------------------------------------------------------------------------
    public override void request_finish()
    {
        base.request_finish();
    }

    //---------------------------------------------------------------------------------------------------
    public override void start()
    {
        base.start();
    }

    //---------------------------------------------------------------------------------------------------
    public override void end_panel()
    {        
        finish();
    }

    public override void finish()
    {
        if(null != _bg_layer)
        {
            // The field is cleared after destroying, so a second finish does not try to destroy it
            // again.
            DestroyObject(_bg_layer);
            _bg_layer = null;
        }

        base.finish();
    }
    #endregion
//---------------------------------------------------------------------------------------------------
}
