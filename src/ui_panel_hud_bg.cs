/*
 * A HUD background strip slides and fades in on open and plays the same slide in reverse on close.
 * While open it is listed in the GUI manager's `_lst_hud_bg`. `_query` fires after the open tween,
 * not on close.
 */
using UnityEngine;

public class ui_panel_hud_bg : ui_panel_base {
    /// <summary>
    /// Fired from `start` once the open animation completes; cleared by `request_finish`.
    /// </summary>
    public query_empty _query;

	// Use this for initialization
	void Awake () {
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public override void end_panel()
    {
        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }
        
        // Both the alpha and position tweens must exist; otherwise the panel finishes at once.
        if (null ==  m_tw_end_pos)
        {
            finish();
            return;
        }
        
        m_tw_end_alpha.from = 1f;
        m_tw_end_alpha.to = 0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;
        
        m_tw_end_pos.method = _tw_e_method;
        m_tw_end_pos.eventReceiver = gameObject;
        m_tw_end_pos.callWhenFinished = "finish";
        // Plays the position tween backwards using the endpoints saved in `start_panel`.
        m_tw_end_pos.from = _v_to;
        m_tw_end_pos.to = _v_from;
        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    public override void start_panel()
    {
        int depth = 5;
        mgr_gui.adjust_depth(gameObject, depth);
        // Added to the manager's list before the tween check, so the panel is listed even when it
        // finishes at once.
        mgr_gui.singleton._lst_hud_bg.Add(this);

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

        m_tw_end_alpha.from = 0f;
        m_tw_end_alpha.to = 1f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_end_pos.method = _tw_s_method;
        m_tw_end_pos.eventReceiver = gameObject;
        m_tw_end_pos.callWhenFinished = "start";

        // Saves the tween's authored endpoints so `end_panel` can swap them for the exit slide.
        _v_from = m_tw_end_pos.from;
        _v_to = m_tw_end_pos.to;
        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    public override void start()
    {
        if (null != _query)
        {
            _query();
        }

        base.start();
    }

    public override void request_finish()
    {
        // Dropped so a close requested before the open tween ends does not fire the callback.
        _query = null;

        base.request_finish();
    }
	
	public override void finish()
    {
        base.finish();
    }
}
