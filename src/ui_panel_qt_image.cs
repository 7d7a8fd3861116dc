/*
 * Shows a centered image for a dialog step. set_info stores the condition and, when the sprite is
 * assigned, sets its atlas and sprite name. is_same compares those image fields so the dialog can
 * reuse the panel. It fades in at depth 170 and then calls start, and fades out and then calls
 * finish.
 */
using UnityEngine;

public class ui_panel_qt_image : ui_panel_base {

    public obj_container _con_owner;

    public bool _b_init = false;
    dgs_condi _dgs_condi;

    public UISprite _ui_bg;
    public query_empty _query;
    public query_empty _query_start;

    public GameObject _bg_layer;

    // Use this for initialization
    void Awake () {


	}
	
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {

	}

    public void set_info(dgs_condi p_condi)
    {
        _dgs_condi = p_condi;
        // The condition is stored even without a sprite, so is_same still works.
        if (null == _ui_bg)
            return;

        _ui_bg.atlas = mgr_gui.singleton.get_ui_atlas(p_condi._ui_res_image_atl);
        _ui_bg.spriteName = p_condi._image_name;
    }

    /// <summary>
    /// True when the image name, image resource id and atlas id all match; set_info must have been
    /// called first.
    /// </summary>
    public bool is_same(dgs_condi p_condi)
    {
        if (p_condi._image_name == _dgs_condi._image_name && p_condi._ui_res_image == _dgs_condi._ui_res_image && p_condi._ui_res_image_atl == _dgs_condi._ui_res_image_atl)
        {
            return true;
        }

        return false;
    }

    public override void end_panel()
    {
        // Without a fade tween, finish runs at once.
        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }

        m_tw_end_alpha.from = 1;
        m_tw_end_alpha.to = 0;
        m_tw_end_alpha.eventReceiver = this.gameObject;
        m_tw_end_alpha.callWhenFinished = "finish";
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;
    }
    public override void start_panel()
    {
        int depth = 170;
        mgr_gui.adjust_depth(gameObject, depth);

        // Without a fade tween, the panel starts at once instead of fading in.
        if (null == m_tw_alpha)
        {
            start();
            return;
        }

        m_tw_alpha.from = 0;
        m_tw_alpha.to = 1;
        m_tw_alpha.eventReceiver = this.gameObject;
        m_tw_alpha.callWhenFinished = "start";
        m_tw_alpha.ResetToBeginning();
        m_tw_alpha.enabled = true;
    }

    public override void start()
    {
        // _query_start runs before the base start.
        if (null != _query_start)
            _query_start();

        base.start();
    }
    public override void request_finish()
    {
        base.request_finish();

    }
    public override void finish()
    {
        if (null != _bg_layer)
        {
            GameObject.DestroyObject(_bg_layer);
            _bg_layer = null;
        }

        // _query runs after the background layer is destroyed.
        if (null != _query)
            _query();

        base.finish();
    }
}
