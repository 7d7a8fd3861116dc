/*
 * Lower-left lobby panel that fades in with its alpha tween while its position tween plays, then
 * runs start to refresh stamina through ui_stamina_group and begin a timed loop. Unity's Start
 * triggers start_panel; closing is left to the base class.
 */
using UnityEngine;
using System.Collections;

public class ui_panel_lb_down : ui_panel_base
{
    // member :
    public ui_stamina_group m_stamina_group;

    public UILabel m_lbl_cash;
    public UILabel m_lbl_gold;
    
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

    IEnumerator coroutine_update()
    {
        // Repeats every m_wait_time seconds until Unity stops the object's coroutines.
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
    
    // ui_base :
    public override void start_panel()
    {
        // alpha     
        if (null == m_tw_alpha)
        {
            // Both tweens are required: if either is missing, the panel finishes without start
            // ever running.
            finish();
            return;
        }

        if (null == m_tw_end_pos)
        {
            finish();
            return;
        }

        m_tw_alpha.eventReceiver = gameObject;
        // The alpha tween's finish message calls start by name; the position tween just runs with
        // its authored endpoints.
        m_tw_alpha.callWhenFinished = "start";
        m_tw_alpha.from = 0.0f;
        m_tw_alpha.to = 1.0f;
        m_tw_alpha.enabled = true;
        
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

    public override void end_panel()
    {
        base.end_panel();
    }

    public override void finish()
    {
        base.finish();
    }
}
