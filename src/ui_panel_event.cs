//
using UnityEngine;

/// <summary>
/// Pages through the notice URLs held in mgr_wrap_native.singleton._notice_info, indexed by
/// _sequence. Every finish asks mgr_gui for the notice panel again.
/// </summary>
public class ui_panel_event : ui_panel_base
{
	public UISprite		_spr_frame;

    public int          _sequence;          // ui_panel_notice의 버튼에서 세팅해줌

    web_notice_info     _notice_info;

	//---------------------------------------------------------------------------------------------------
	// Use this for initialization
	void Start()
	{
	}


	// Update is called once per frame
	void Update()
	{

	}

    /// <summary>
    /// Each close advances _sequence, and the panel closes only when the new index has no URL. For
    /// example, with URLs at 0 and 1, starting at 0: the first close moves to 1 and the panel
    /// stays, and the second close moves to 2, finds no URL and calls request_finish.
    /// </summary>
    public void on_btn_close()
    {
	//-----------------
	// 비활성화
	//-----------------

        _sequence++;

		// past the last page the notice closes
		if(string.IsNullOrEmpty(_notice_info.get_url(_sequence)) == true)
		{			
			request_finish();
		}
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
		int set_depth = 20;
		
		// Depth 20 places this panel in the 10–60 range described above, below the input collider
		// at 30.
		mgr_gui.adjust_depth(gameObject, set_depth);			
		
		start();
	}

    //---------------------------------------------------------------------------------------------------
    public override void request_finish()
	{
		//-------------------------
		base.request_finish();
	}

    public override void start()
	{
		int height = 100;
		if(null != _spr_frame) height = _spr_frame.height;

        // The notice info is read from mgr_wrap_native each time start runs. If there is no URL at
        // the starting sequence, the panel finishes at once and base.start is never called.
        _notice_info = mgr_wrap_native.singleton._notice_info;  

        string url = _notice_info.get_url(_sequence);          
                
        if(string.IsNullOrEmpty(url) == true)
        {
            finish();
            return;
        }

		base.start();
	}

    //---------------------------------------------------------------------------------------------------
    public override void end_panel()
	{        
        finish();
    }

    public override void finish()
	{
        // Every finish, including the early one from start, requests the notice panel before the
        // base class finishes.
        mgr_gui.singleton.request_panel_notice();

		base.finish();
	}
    #endregion
//---------------------------------------------------------------------------------------------------
}
