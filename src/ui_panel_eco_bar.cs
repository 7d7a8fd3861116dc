/*
 * Economy bar panel that registers itself as mgr_gui's _pl_eco_bar, slides in with its position
 * tween, refreshes stamina through ui_stamina_group and offers an exit callback. Unity's Start
 * triggers start_panel, and the tween's finish message then calls start. end_panel plays the same
 * tween backwards before finish, and request_finish clears the registration.
 */
using UnityEngine;
using System.Collections;

public class ui_panel_eco_bar : ui_panel_base
{
	// member :
    public ui_stamina_group	m_stamina_group;

    public UILabel m_lbl_cash;
    public UILabel m_lbl_gold;

	// variable :
	public query_empty		_query_exit	= null;

	// variable :
	public float            m_wait_time = 1.0f;

    // member :
    void Awake()
    {
    }
    
    void Start()
    {
        start_panel();
    }

    // Update is called once per frame
    void Update()
    {

    }
    
    /// <summary>
    /// Waits m_wait_time seconds per pass and has no exit, so it runs until Unity stops the
    /// object's coroutines.
    /// </summary>
    IEnumerator coroutine_update()
    {
        for (; ; )
        {
            yield return new WaitForSeconds(m_wait_time);
        }
    }

    public override void calc_stamina()
    {
        if (null == m_stamina_group)
            return;

        m_stamina_group.set_stamina();
    }

    public void on_shop_stamina()
    {
    }

    public void on_btn_cash()
    {
        if (m_lock_button == true)
            return;
    }

    public void on_btn_gold()
    {
        if (m_lock_button == true)
            return;
    }

    public void recalc_cash_gold()
    {
        if (null != m_lbl_gold)
        {
        }

        if (null != m_lbl_cash)
        {
        }
    }

	// query : on exit
	public void on_exit()
	{
		Debug.Log("ui_panel_eco_bar : on_exit");

		// If no exit callback was assigned, nothing happens.
		if( null != _query_exit )
		{
			_query_exit();
		}
	}

    // ui_base :
    public override void start_panel()
    {
        int invoke_depth = 15;

        mgr_gui.adjust_depth(gameObject, invoke_depth);

        // Registered here and cleared in request_finish, so mgr_gui holds this bar only while it
        // is open.
        mgr_gui.singleton._pl_eco_bar = this;
        if (null == m_tw_end_pos)
        {
             // Without a tween, start runs immediately instead of after the slide.
             start();
             return;
        }
        m_tw_end_pos.eventReceiver = gameObject;
        m_tw_end_pos.callWhenFinished = "start";
        
        // Saves the endpoints swapped so end_panel can replay the same path backwards; here the
        // tween plays as authored.
        _v_from = m_tw_end_pos.to;
        _v_to = m_tw_end_pos.from;
        m_tw_end_pos.enabled = true;
    }

    public override void start()
    {
        if (null != m_lbl_gold)
        {
        }

        if (null != m_lbl_cash)
        {
        }

        calc_stamina();
        StartCoroutine(coroutine_update());
        base.start();
    }

	public override void request_finish()
	{
        mgr_gui.singleton._pl_eco_bar = null;
		base.request_finish();
	}

    public override void end_panel()
    {
        if (null == m_tw_end_pos)
        {
            finish();
            return;
        }
        m_tw_end_pos.eventReceiver = gameObject;
        m_tw_end_pos.callWhenFinished = "finish";

        // Uses the swapped endpoints from start_panel, moving from the authored end back to the
        // authored start, then calls finish.
        m_tw_end_pos.to = _v_to;
        m_tw_end_pos.from = _v_from;
        m_tw_end_pos.enabled = true;
        m_tw_end_pos.ResetToBeginning();
    }

    public override void finish()
    {
        base.finish();
    }
}
