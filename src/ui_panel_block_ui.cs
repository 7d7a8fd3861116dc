/*
 * A blocking overlay panel: it sits at depth 155 and registers itself with the GUI manager while
 * open. `request_finish` clears that registration. On close it fades out, and the fade callback
 * reaches `finish`, which fires `_query`.
 */
using UnityEngine;

public class ui_panel_block_ui : ui_panel_base {
    /// <summary>
    /// Fired from `finish` whenever the overlay closes.
    /// </summary>
    public query_empty _query;

	public GameObject m_ui_start;
	public UILabel m_lbl_start;

	public GameObject _ui_top_layer;
    public Collider _col_enter;

	// Use this for initialization
	void Awake () {
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void on_select_process () {
    }

    public override void end_panel()
    {
        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }
        
        m_tw_end_alpha.from = 1f;
        m_tw_end_alpha.to = 0f;
        m_tw_end_alpha.eventReceiver = gameObject;
        // The fade tween calls `finish` by name once alpha reaches 0.
        m_tw_end_alpha.callWhenFinished = "finish";
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;
    }

    public override void start_panel()
    {
        int depth = 25;
        // Depth 155, which puts it above the other panels here (at 5 to 20).
        mgr_gui.adjust_depth(gameObject, depth + 130);
        // The GUI manager keeps this reference until `request_finish` clears it.
        mgr_gui.singleton._pl_block_ui = this;
        start();
    }

    public override void start()
    {
        base.start();
    }

    public override void request_finish()
    {
        mgr_gui.singleton._pl_block_ui = null;
        base.request_finish();
    }

    public override void finish() {
        if (null != _query)
        {
            _query();
        }

        base.finish();
	}
}
