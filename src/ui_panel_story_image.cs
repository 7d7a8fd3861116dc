/*
 * Image panel used during story lines. set_info picks the atlas and sprite from a dgs_condi.
 * start_panel fades the panel in and calls start when the fade ends, and start fires _query_start
 * so the story panel can begin revealing its text. end_panel fades the panel out and calls finish
 * by name, which removes the optional background layer and runs _query.
 */
using UnityEngine;

/**
* @brief 스토리 진행중 사용하는 이미지 스크립트.
*/
public class ui_panel_story_image : ui_panel_base
{
    public obj_container _con_owner = null;
    public bool _b_init = false;

    private dgs_condi _dgs_condi = null;

    public UISprite _ui_bg = null;

    public query_empty _query = null;
    public query_empty _query_start = null;
    public GameObject _bg_layer = null;

    void Awake()
    {

    }

    // Use this for initialization
    void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void set_info(dgs_condi p_condi)
    {
        _dgs_condi = p_condi;

        if (null == _ui_bg)
            return;

        // The atlas is fetched by the condition's string field, while is_same compares the numeric
        // resource ids.
        _ui_bg.atlas = mgr_gui.singleton.get_ui_atlas_direct(p_condi._ui_str_image_atl);
        _ui_bg.spriteName = p_condi._image_name;
    }

    public bool is_same(dgs_condi p_condi)
    {
        // Reads the stored condition, so set_info must have run before this is called.
        if (p_condi._image_name == _dgs_condi._image_name && 
            p_condi._ui_res_image == _dgs_condi._ui_res_image &&
            p_condi._ui_res_image_atl == _dgs_condi._ui_res_image_atl )
        {
            return true;
        }

        return false;
    }

    public override void end_panel()
    {
        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }

        m_tw_end_alpha.from = 1.0f;
        m_tw_end_alpha.to = 0.0f;
        m_tw_end_alpha.eventReceiver = this.gameObject;
        // The tween invokes the method by this name, so finish must keep it.
        m_tw_end_alpha.callWhenFinished = "finish";
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;
    }

    public override void start_panel()
    {
        //  깊이는 야무져야지.
        int depth = 170;
        mgr_gui.adjust_depth(this.gameObject, depth);

        // Without a fade tween, start runs immediately, so _query_start still fires.
        if (null == m_tw_alpha)
        {
            start();
            return;
        }

        m_tw_alpha.from = 0.0f;
        m_tw_alpha.to = 1.0f;
        m_tw_alpha.eventReceiver = this.gameObject;
        m_tw_alpha.callWhenFinished = "start";
        m_tw_alpha.ResetToBeginning();
        m_tw_alpha.enabled = true;
    }

    public override void start()
    {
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
            DestroyObject(_bg_layer);
            _bg_layer = null;
        }

        if (null != _query)
            _query();

        base.finish();
    }
}
