/*
 * Holds test controls. Buttons flip cheat and unlimited-arrow flags on mgr_ingame, and text fields
 * set the stage shown on the main menu, the user's cash and coin, and the arrow interval. Input is
 * locked in Start and unlocked in request_finish. start_panel sets the depth and calls start
 * directly, with no tween. Every branch of end_panel ends in finish, which turns off the loader
 * camera's render-to-texture.
 */
using UnityEngine;

public class ui_panel_option : ui_panel_base
{
	public UILabel _lbl_title;

	public UIInput m_input_stage;
	public UIInput m_input_cash;
	public UIInput m_input_gold;
	public UIInput m_input_arrow_interval;
	
	public int _panel_depth = -1;
	// Use this for initialization
	void Awake()
	{
	}
	
	void Start()
	{
		set_text();
		mgr_input.singleton.set_lock_control(true);
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	public void set_depth(int p_depth)
	{
		if (p_depth < 0) return;
		
		_panel_depth = p_depth;
	}
	
	public void set_text()
	{
		_lbl_title.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.GAME_OPTION);
	}
	
	public void on_cheat_ON()
	{
		mgr_ingame.singleton._b_apply_test = true;
	}

	
	public void on_stage()
	{	
		// Text is stripped of NGUI symbol codes first. Empty input becomes stage 1, and text that
		// isn't an integer makes int.Parse throw.
		string input = NGUITools.StripSymbols(m_input_stage.text);
		
		if (string.IsNullOrEmpty(input))
		{
			input = "1";
		}
		
		int i_stage_num = int.Parse(input);
		foreach(info_quest v in table_quest.singleton._dic_info.Values)
		{
			// The first quest with a matching stage number goes to the main menu; with no match,
			// the main menu keeps its current quest.
			if (v.info_stage_num == i_stage_num)
			{
				mgr_gui.singleton._pl_main_menu._info_quest = v;	
				break;	
			}
		}
	}

	
	public void on_cash()
	{
		string input = NGUITools.StripSymbols(m_input_cash.text);
		
		if (string.IsNullOrEmpty(input))
		{
			input = "100";
		}
		
		// Parsed as int and then cast to ulong, so a negative entry wraps: -1 becomes
		// 18446744073709551615. Empty input gives 100 cash.
		FenteRio.web.singleton._user_info._cash = (ulong)int.Parse(input);
	}

	public void on_gold()
	{
		string input = NGUITools.StripSymbols(m_input_gold.text);
		
		if (string.IsNullOrEmpty(input))
		{
			input = "1000";
		}
		
		// Same parse and cast as on_cash; empty input gives 1000 coin.
		FenteRio.web.singleton._user_info._coin = (ulong)int.Parse(input);
	}
	
	public void on_set_interval()
	{
		string input = NGUITools.StripSymbols(m_input_arrow_interval.text);
		
		if (string.IsNullOrEmpty(input))
		{
			input = "0";
		}
		
		// Empty input sets the interval to 0 milliseconds; with the cheat on, the battle takes the
		// test interval.
		mgr_ingame.singleton._arrow_interval_ms = float.Parse(input);
		// All three interval fields receive the same parsed value.
		mgr_ingame.singleton._ts_arrow_interval_ms = mgr_ingame.singleton._arrow_interval_ms;
		mgr_ingame.singleton._base_arrow_interval_ms = mgr_ingame.singleton._arrow_interval_ms;
	}
	
	public void on_init()
	{
		// Clears the test flag along with resetting all stored data.
		mgr_ingame.singleton._b_apply_test = false;
		mgr_storage.singleton.reset_all_data();
	}

	
	public void on_cheat_OFF()
	{
		mgr_ingame.singleton._b_apply_test = false;
	}
	
	public void on_arrow_umlimit_on()
	{
		mgr_ingame.singleton._b_unlimit_arrow = true;
	}
	
	public void on_arrow_umlimit_off()
	{
		mgr_ingame.singleton._b_unlimit_arrow = false;
	}
	
	public void on_exit()
	{
		Debug.Log("ui_panel_option ----------------------- on_exit");
		request_finish();
	}
	
	public void on_finish_scale()
	{
	}
	
	public override void start_panel()
	{
		// A depth of 0 or below, including the default -1, becomes 15.
		if (_panel_depth <= 0) _panel_depth = 15;
		
		mgr_gui.adjust_depth(gameObject, _panel_depth);
		
		// Missing tweens close the panel at once; when both exist, start runs without playing
		// them.
		if (null == m_tw_end_alpha)
		{
			finish();
			return;			
		}
		
		if (null == m_tw_start_scale)
		{
			finish();
			return;			
		}
		
		start();
	}

	public override void request_finish()
	{
		// Releases the input lock taken in Start before the base close runs.
		mgr_input.singleton.set_lock_control(false);
		base.request_finish();
	}
	
	public override void end_panel()
	{
		if (null == m_tw_end_alpha)
		{
			finish();
			return;			
		}
		
		if (null == m_tw_start_scale)
		{
			finish();
			return;			
		}
		
		finish();
	}

	public override void start()
	{		
		mgr_gui.singleton._pl_option = this;
		
		base.start();
	}
	
	public override void finish()
	{
		dh_camera cam = mgr_loader.singleton._dh_cam;
		if (null != cam)
		{
			cam.set_active_rtt(false);
		}
		
		base.finish();
	}

	public override string type()
	{
		return type_name();
	}
	
	public static string type_name()
	{
		return "ui_panel_option";
	}
	
	/**on_back
	@return : true (해당 UI의 종료를 책임짐), false (UI의 종료를 책임지지 않음)*/
	public override bool on_back()
	{
		request_finish();
		
		return true;
	}
}
