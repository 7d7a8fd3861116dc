/*
 * Fades a panel in before start and out before finish by driving the base class's m_tw_end_alpha
 * from 0 to 1 or from 1 to 0 over _t_duration. When there is no tween, it calls start or finish
 * directly. Callbacks in _query and _qy_p1_bool run once and are then cleared. Without
 * _b_fade_in_out, the panel registers as mgr_gui's current fade panel until request_finish. With
 * it, start requests finish at once, and _b_val chooses between setting the time scale to 1 at
 * start and reapplying the saved 2x speed at finish.
 */
using UnityEngine;

public class ui_panel_fade : ui_panel_base 
{
    public UISprite _spr_bg;

    public query_empty _query;
    public query_p1_bool _qy_p1_bool;

    public bool _b_fade_in_out = false;
    public bool _b_val = false;

    public float _t_duration = 0.5f;

    void Start()
    {

    }

    void Update()
    {

    }

    public override void start_panel()
    {
        if (!_b_fade_in_out)
        {
            mgr_gui.singleton._pl_fade = this;
        }

        int i_depth = 25;
        i_depth = mgr_gui.singleton.get_popup_depth();
        mgr_gui.adjust_depth(gameObject, i_depth);

		if(_b_fade_in_out && _b_val)
		{
			Time.timeScale = 1.0f;
		}
		
        if (null == m_tw_end_alpha)
        {
            start();
        }
        else
        {
            m_tw_end_alpha.eventReceiver = gameObject;
            // The tween calls this method by name on the receiver when it completes, so renaming
            // start or finish breaks the chain.
            m_tw_end_alpha.callWhenFinished = "start";
            m_tw_end_alpha.from = 0.0f;
            m_tw_end_alpha.to = 1.0f;
			m_tw_end_alpha.duration = _t_duration;
            m_tw_end_alpha.ResetToBeginning();
            m_tw_end_alpha.enabled = true;
        }
    }

    public override void start()
    {
        if (null != _query)
        {
            _query();
        }
        // Cleared here, so finish only runs _query if something assigns it again after start.
        _query = null;

        if (null != _qy_p1_bool)
        {
            _qy_p1_bool(_b_val);
            _qy_p1_bool = null;
        }

        base.start();

        if (_b_fade_in_out)
        {
            request_finish();
        }
        
    }

    public override void request_finish()
    {
        if (!_b_fade_in_out)
        {
            mgr_gui.singleton._pl_fade = null;
        }
        
        base.request_finish();
    }

    public override void end_panel()
    {
        if (null == m_tw_end_alpha)
        {
            finish();
        }
        else
        {
            m_tw_end_alpha.eventReceiver = gameObject;
            m_tw_end_alpha.callWhenFinished = "finish";
            m_tw_end_alpha.from = 1.0f;
			m_tw_end_alpha.to = 0.0f;
			m_tw_end_alpha.duration = _t_duration;
            m_tw_end_alpha.ResetToBeginning();
            m_tw_end_alpha.enabled = true;
        }
    }

    public override void finish()
    {
        if (null != _query)
        {
            _query();
        }
        _query = null;

        if (_b_fade_in_out && !_b_val)
        {
            // A stored value above 0 sets the time scale to mgr_gui's _val_2x; the value defaults
            // to 0 when the key is missing.
            int i_val = PlayerPrefs.GetInt("PLAY_SPEED_2X", 0);
            if (i_val > 0)
            {
                Time.timeScale = mgr_gui.singleton._val_2x;
            }
        }

        base.finish();
    }
}
