//
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Timed message panel. set_info picks one of the _lst_type entries, and start runs that entry's
/// tween with request_hold_time as its start callback. Update then waits _t_hold seconds and calls
/// request_finish. request_push_up slides the panel upward by whole frame heights as messages
/// stack.
/// </summary>
public class ui_panel_infomation : ui_panel_base
{
	/// <summary>
	/// Seconds the message stays up once the hold has started; 1 by default.
	/// </summary>
	public float			_t_hold							= 1f;
	
	float					_t_cur							= 0;
	bool					_b_hold							= false;

    /// <summary>
    /// Only ever incremented here. Each push raises the target height by one more frame height.
    /// </summary>
    int                     _push_cnt                       = 0;                //쌓인 메세지 개수
    /// <summary>
    /// Setting this in the inspector shows a one-off test message in Update. It also sets
    /// _b_lock_del, which stops the hold timer, so the test panel stays up.
    /// </summary>
    public bool             _b_test                         = false;
    public bool             _b_lock_del                     = false;

    Vector3                 _v_height                       = Vector3.zero;
    Vector3                 _v_start                        = Vector3.zero;

    public int              _type;
    public int              _test_type;
    public Transform        _text_pos;

    ui_info_type            _select;
    public List<ui_info_type> _lst_type                      = new List<ui_info_type>();

	//---------------------------------------------------------------------------------------------------
	// Use this for initialization
	void Start()
	{
	}


	// Update is called once per frame
	void Update()
	{
        if(_b_test == true)
        {
            _b_test         = false;
            _b_lock_del     = true;

            if(null != _text_pos)
            {
                gameObject.transform.position	= _text_pos.position;
            }

            // The test message uses the inspector's _test_type index, which must be valid for
            // _lst_type.
            set_info(_test_type, "test000");

            start_panel();
        }

        // While deletion is locked, the hold timer never advances, so the panel does not close by
        // itself.
        if(_b_lock_del == true)
        {
            return;
        }

        if(false == _b_hold)		return;
        

		_t_cur += Time.deltaTime;
		// The timer accumulates frame time until it reaches _t_hold. For example, with _t_hold 1
		// and 0.016 s frames, the 63rd frame reaches 1.008, resets the timer, clears the hold and
		// requests finish.
		if(_t_cur >= _t_hold)
		{
			_t_cur = 0;
			_b_hold = false;			

            request_finish();
        }
    }

    public void request_push_up()
    {
        if(null == _select)
        {
            return;
        }

        // Without an end-position tween or a selected frame, nothing is pushed and the count stays
        // as it is.
        if(null == m_tw_end_pos || 
            null == _select._ui_frame)
        {
            return;
        }

        _push_cnt++;

        Vector3 from	 = transform.localPosition;
               

        if(_push_cnt == 1)
        {
            // The start position is captured only on the first push. Later targets are measured
            // from it, not from wherever the panel currently is.
            _v_start    = from;
        }

        _v_height       = _v_start;
        // Target y = start y + frame height × push count + 1. With a frame height of 40 and a
        // start y of 0, the first push targets 41 and the second targets 81.
        _v_height.y		= _v_start.y + (_select._ui_frame.height * _push_cnt) + 1f;


        //--------------------
        m_tw_end_pos.callWhenFinished	= string.Empty;
        m_tw_end_pos.from				= from;
        m_tw_end_pos.to					= _v_height;
        m_tw_end_pos.method				= _tw_e_method;

        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled			= true;
    }

    // infomation type 설정
    public void set_type(int p_idx)
    {        
        // Only stores the index. The one-argument set_info uses it.
        _type = p_idx;               
    }

    public void set_info(int p_type, string p_text)
    {       
        // With an empty list, the call leaves the panel unchanged. Otherwise every entry is hidden
        // first, so only the selected one shows.
        if(_lst_type.Count == 0)
        {
            return;
        }

        for(int i = 0; i < _lst_type.Count; ++i)
        {
            _lst_type[i].gameObject.SetActive(false);
        }

        _type           = p_type;
        // p_type must be a valid index into _lst_type.
        _select         = _lst_type[_type];

        if(null != _select)
        {
            _select.gameObject.SetActive(true);
            _select.set_text(p_text);
        }
    }

    public void set_info(string p_text)
    {
        // Uses the stored _type without hiding the other entries, so any entry shown earlier stays
        // visible.
        _select         = _lst_type[_type];

        if(null != _select)
        {
            _select.gameObject.SetActive(true);
            _select.set_text(p_text);
        }
    }

	// tween이 끝나면
	public void request_hold_time()
	{
        // Starts the hold countdown that Update checks.
        _b_hold = true;
    }

    #region Override Method

    //---------------------------------------------------------------------------------------------------
    public override void start_panel()
    {
		//-------------------------
		// depth change. 
		// depth : 10 <뒤로 <--> 앞으로> 60
		// input collider : 30
		//-------------------------
		int set_depth = 30;

		// Depth 30 is the input-collider level noted above.
		mgr_gui.adjust_depth(gameObject, set_depth);			
	
        start();
    }

    public override void start()
    {
        if(null != _select && null != _select._tw_pd)
        {
            // request_hold_time is registered as the tween's start callback. Without a selected
            // entry or tween, nothing here starts the hold timer.
            _select._tw_pd.set_callback_start(0, this, "request_hold_time");           
            _select._tw_pd.start_ui();
        }
        
        base.start();
    }

    public override void request_finish()
    {
        base.request_finish();
    }

    //---------------------------------------------------------------------------------------------------
    public override void end_panel()
    {
        if(null == m_tw_end_alpha)
        {
            finish();
            return;
        }

        // Both tweens must be present even though only the alpha tween is used. If either is
        // missing, the panel finishes at once.
        if(null == m_tw_start_scale)
        {
            finish();
            return;
        }

        //-------------------------
        // 동작 end 설정
        m_tw_end_alpha.from         = 1f;
        m_tw_end_alpha.to           = 0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled      = true;

        m_tw_end_alpha.eventReceiver = gameObject;
        // When the fade from 1 to 0 ends, the alpha tween calls "finish" by name on this
        // gameObject.
        m_tw_end_alpha.callWhenFinished = "finish";
    }

    public override void finish()
    {
        base.finish();
    }
        
    public override string type()
    {
        // Returns the same fixed name as the static type_name.
        return ui_panel_infomation.type_name();
    }

    public static new string type_name()
    {
        return "ui_panel_infomation";
    }
    #endregion
//---------------------------------------------------------------------------------------------------
}
