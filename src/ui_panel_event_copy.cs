//
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Downloads one image in a coroutine and shows it on m_texture_evt. The coroutine only stores the
/// texture and raises _b_complete, and Update applies it on the next frame.
/// </summary>
public class ui_panel_event_copy : ui_panel_base
{
	public UILabel		m_lbl_invite_count;
    public UITexture    m_texture_evt;

    public Texture2D    m_dw_tx_event;

    /// <summary>
    /// Handoff flag between the download coroutine and Update. Update clears it, so each completed
    /// download is applied once.
    /// </summary>
    public bool         _b_complete                         = false;
    /// <summary>
    /// Once set by a failed request it stays true. A later download on the same panel would then
    /// never store its texture.
    /// </summary>
    public bool         _b_error                            = false;

    /// <summary>
    /// If this is empty, the download coroutine ends without making a request.
    /// </summary>
    public string       _url                                = "http://event-images.example/FH/pic/20130927/03.jpg";

	//---------------------------------------------------------------------------------------------------
	// Use this for initialization
	void Start()
	{
		// The panel starts itself from Unity's Start rather than waiting for a caller.
		start_panel();
	}


	// Update is called once per frame
	void Update()
	{
        if(_b_complete == false)
        {
            return;
        }

        _b_complete = false;

        if(null != m_texture_evt && null != m_dw_tx_event)
        {
            if(null == m_texture_evt.material)
            {
                 // If the widget has no material, one is created with the Unlit/Transparent
                 // Colored shader before the texture is assigned.
                 m_texture_evt.material = new Material(Shader.Find("Unlit/Transparent Colored"));
            }
            
            m_texture_evt.mainTexture = m_dw_tx_event;
            // Resizes the widget to the downloaded texture's native pixel size.
            m_texture_evt.MakePixelPerfect();
        }
    }

    public void reset_invite_count()
    {
    }

    IEnumerator down_load_reward_invite()
    {
        if(string.IsNullOrEmpty(_url) == true)
        {
            yield break;
        }

        WWW www = new WWW(_url);

        yield return www;

        // A request error marks the panel as failed. The texture is then not stored and
        // _b_complete is not raised.
        if(www.error != null)
        {
            _b_error = true;
        }

        if(_b_error == false &&
            www.texture != null)
        {
            m_dw_tx_event = www.texture;                            

            _b_complete = true;
        }

        // The WWW object is disposed whether or not the download succeeded.
        www.Dispose();
        
    }

	// 닫기 버튼
	public void on_btn_close()
	{
		//-------------------------
		// cur panel finish
		//-------------------------
		request_finish();
    }

    #region Override Method

    //---------------------------------------------------------------------------------------------------
    public override void start_panel()
	{
		//-------------------------
		base.start_panel();
	}

    //---------------------------------------------------------------------------------------------------
    public override void request_finish()
	{
		//-------------------------
		base.request_finish();
	}

    public override void start()
	{
        // The download is started before base.start runs, and it finishes on later frames.
        StartCoroutine(down_load_reward_invite());

		base.start();
	}

    //---------------------------------------------------------------------------------------------------
    public override void end_panel()
	{
		//-------------------------
		// tween 정지		
		//-------------------------
		if(null == m_tw_end_alpha)						{ finish(); return; }
		// Both tweens are required. If either is missing, the panel finishes at once without
		// animating.
		if(null == m_tw_start_scale)					{ finish(); return; }

		//-------------------------		
		m_tw_end_alpha.from			= 1f;
		m_tw_end_alpha.to			= 0f;
		m_tw_end_alpha.ResetToBeginning();
		m_tw_end_alpha.enabled		= true;
				
		m_tw_start_scale.eventReceiver		= gameObject;
		// The scale tween, not the alpha tween, calls "finish" by name when done. The panel fades
		// from 1 to 0 alpha while collapsing vertically from y 1 to 0.01.
		m_tw_start_scale.callWhenFinished	= "finish";
		m_tw_start_scale.from.x				= 1f;
		m_tw_start_scale.from.y				= 1f;		
		m_tw_start_scale.from.z				= 1f;
		m_tw_start_scale.to.x				= 1f;
		m_tw_start_scale.to.y				= 0.01f;
		m_tw_start_scale.to.z				= 1f;
		m_tw_start_scale.ResetToBeginning();
		m_tw_start_scale.enabled			= true;
	}

    public override void finish()
	{
        // Closing this panel always asks mgr_gui to show the start button before the base finish.
        mgr_gui.singleton.request_show_btn_start();

		base.finish();
	}
    #endregion
//---------------------------------------------------------------------------------------------------
}
