/*
 * Shop panel at depth 15 that opens by scaling its height from 0 to 1 while fading in, then calls
 * start. It closes by fading out and shrinking its height to 0.01, then calls finish. The apply
 * and exit buttons both close it.
 */
using UnityEngine;

public class ui_panel_qt_shop : ui_panel_base
{
    public GameObject pf_scrollview;
    GameObject obj_scroll;

    // Use this for initialization
    void Awake () {


	}
	
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {

	}

    public void on_btn_apply()
    {
        Debug.Log("ui_panel_qt_shop on_btn_apply");
        on_callback();
    }

    void InitScene(GameObject pf_scr)
    {
    }

    public void on_exit()
    {
        Debug.Log("ui_panel_qt_shop ----------------------- on_exit");
        request_finish();
    }

    //! the apply button closes the shop as exit does
    void on_callback()
    {
        request_finish();
    }

    public void on_finish_scale()
    {

    }

    public override void start_panel()
    {
        int depth = 15;
        mgr_gui.adjust_depth(gameObject, depth);

        // Both the alpha and the scale tween are required; if either is missing, the panel closes
        // at once.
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

        m_tw_end_alpha.from = 0;
        m_tw_end_alpha.to = 1;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_start_scale.eventReceiver = this.gameObject;
        m_tw_start_scale.callWhenFinished = "start";
        // Only the y scale changes, so the panel unfolds vertically.
        m_tw_start_scale.from.x = 1;
        m_tw_start_scale.from.y = 0;
        m_tw_start_scale.from.z = 1;

        m_tw_start_scale.to.x = 1;
        m_tw_start_scale.to.y = 1;
        m_tw_start_scale.to.z = 1;
        m_tw_start_scale.ResetToBeginning();
        m_tw_start_scale.enabled = true;
    }
    public override void request_finish()
    {
        base.request_finish();
    }
    public override void end_panel()
    {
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

        m_tw_end_alpha.from = 1;
        m_tw_end_alpha.to = 0;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_start_scale.eventReceiver = this.gameObject;
        m_tw_start_scale.callWhenFinished = "finish";
        m_tw_start_scale.from.x = 1;
        m_tw_start_scale.from.y = 1;
        m_tw_start_scale.from.z = 1;

        m_tw_start_scale.to.x = 1;
        // Only the y scale changes, and it shrinks to 0.01.
        m_tw_start_scale.to.y = 0.01f;
        m_tw_start_scale.to.z = 1;
        m_tw_start_scale.ResetToBeginning();
        m_tw_start_scale.enabled = true;

        // The lobby eco bar is hidden as soon as closing starts, not when it ends.
        mgr_gui.singleton.disappear_lobby_eco_bar();
    }

    public override void start()
    {
        InitScene(pf_scrollview);

        base.start();
    }

    public override void finish()
    {
        // Turns off render-to-texture on the loader's camera, if there is one, before base
        // closing.
        dh_camera dh_cam = mgr_loader.singleton._dh_cam;
        if(null != dh_cam)
        {
            dh_cam.set_active_rtt(false);
        }
        
        base.finish();
    }
}
