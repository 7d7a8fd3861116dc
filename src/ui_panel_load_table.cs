/*
 * Loads all game data tables one per frame while showing progress, then builds the local player's
 * control object and hands off to game setup. start_panel sets the panel depth and the explain
 * text, then start initializes the charge manager and launches the load_table coroutine. Each step
 * of load_table raises _progress_cur, and Update turns that counter into the label text and the
 * slider value. When load_table sets _b_complete, the next Update calls request_finish once.
 * finish, reached through end_panel, then requests the game center connection and starts game
 * initialization.
 */
using UnityEngine;
using System.Collections;

public class ui_panel_load_table : ui_panel_base
{
	public UILabel					m_lbl_explain;
	public GameObject				m_ui_processer;
	public UILabel					m_lbl_progress;
	public UISlider					m_sl_bar;
	/// <summary>
	/// Format string for the progress label; a {0} placeholder in it receives the whole percentage
	/// computed in Update.
	/// </summary>
	public string					m_str_progress = string.Empty;

	/// <summary>
	/// Set only by load_table after its last step; Update consumes it and clears it.
	/// </summary>
	public bool						_b_complete = false;

	float							_progress_cur = 0f;
	/// <summary>
	/// Must match the number of increments in load_table.
	/// </summary>
	float							_progress_total = 26f;

	void Awake()
	{
	}
	
	void Start()
	{
		if( null != m_sl_bar )
		{
			m_sl_bar.sliderValue = 0f;
		}
	}

	void Update()
	{
		// Fraction of finished steps, e.g. 13 of 26 gives 0.5, shown as 50; the int cast
		// truncates, so 1 of 26 (about 0.038) shows 3.
		float value = _progress_cur / _progress_total;

		if( null != m_lbl_progress )
		{
			int progress = (int)(value * 100);
			m_lbl_progress.text = string.Format( m_str_progress, progress );
		}

		if( null != m_sl_bar )
		{
			m_sl_bar.sliderValue = value;
		}

		if( false == _b_complete )
		{
			return;
		}

		request_finish();
		// Cleared after the call so one completed load does not run request_finish again on later
		// frames.
		_b_complete = false;
	}

	public void on_connect_gs()
	{
		GameObject obj_panel = mgr_gui.singleton.create_ui_by_path( "res_ui_base/panel/panel_connect_gs", e_ui_anchor._e_center );
		if( null != obj_panel )
		{
			ui_panel_connect_gs panel_result = obj_panel.GetComponent< ui_panel_connect_gs >();
			if( null != panel_result )
			{
				panel_result.start_panel();
			}
		}
	}

	public void on_connect_game_server()
	{
		GameObject obj_panel = mgr_gui.singleton.create_ui_by_path( "res_ui_base/panel/panel_connect_server", e_ui_anchor._e_center );
		if( null != obj_panel )
		{
			Debug.Log("on_connect_game_server ------------------------show_title 1");
			ui_panel_connect_server panel_result = obj_panel.GetComponent< ui_panel_connect_server >();
			if( null != panel_result )
			{
				panel_result.start_panel();
			}
		}
	}

	public void on_connect_web_server()
	{
		GameObject obj_panel = mgr_gui.singleton.create_ui_by_path( "res_ui_base/panel/panel_connect_web", e_ui_anchor._e_center );
		if( null != obj_panel )
		{
			ui_panel_connect_web panel_result = obj_panel.GetComponent< ui_panel_connect_web >();
			if( null != panel_result )
			{
				panel_result.start_panel();
			}

		}
	}

	/// <summary>
	/// Every yield hands control back for one frame, so Update can redraw the progress between
	/// loads that each run inside a single frame. Tables load in this fixed order, and each step
	/// adds exactly one to the counter whether the increment comes before or after its load call.
	/// </summary>
	public IEnumerator load_table()
	{
		_progress_cur ++;
		yield return 0;
		table_shop_product.singleton.load_data( "game_data/info_shop_product" );			// 입힙 소모템 + 코인 충전 정보
		_progress_cur ++;
		yield return 0;
		table_item.singleton.load_item( "game_data/info_item" );
		_progress_cur ++;
		yield return 0;
		table_scene.singleton.load_data( "game_data/info_scene" );			// 씬 데이타
		_progress_cur ++;
		yield return 0;
		table_buff.singleton.load_data( "game_data/info_buff" );			// 버프 정보
		_progress_cur ++;
		yield return 0;
		_progress_cur ++;
		table_skill_res.singleton.load_data( "game_data/info_skill_res" );	// 스킬 리소스 테이블
		yield return 0;
		_progress_cur ++;
		table_skill.singleton.load_data( "game_data/info_skill" );			// 스킬 테이블
		yield return 0;
		_progress_cur ++;
		table_avatar.singleton.load_data( "game_data/info_avatar" );		// 스킨 테이블
		yield return 0;

		_progress_cur ++;
		table_common.singleton.load_data( "game_data/info_common" );		// 공통 테이블
		yield return 0;
		_progress_cur ++;
		table_enemy.singleton.load_data( "game_data/info_enemy" );			// 몬스터 테이블
		yield return 0;
		_progress_cur ++;
		table_quest.singleton.load_data( "game_data/info_quest" );			// 퀘스트 테이블
		yield return 0;
		_progress_cur ++;
		table_quest_form.singleton.load_data( "game_data/info_quest_form" );				// 퀘스트 방식
		yield return 0;
		_progress_cur ++;
		table_pre_load.singleton.load_data( "game_data/info_preload" );				// pre 데이타
		yield return 0;
		_progress_cur ++;
		table_player.singleton.load_data( "game_data/info_player" );			// 유저 테이블 
		yield return 0;
		_progress_cur ++;
		table_buff_string.singleton.load_data( "game_data/info_buff_string" );	// 버프 텍스트 표시
		yield return 0;
		table_skill_price.singleton.load_data( "game_data/info_skill_price" );
		_progress_cur ++;
		yield return 0;
		
		_progress_cur ++;
		table_str_result.singleton.load_data( "game_data/info_str_result" );		// 결과 테이블 결과 셋팅
		yield return 0;
		_progress_cur ++;
		table_dgs.singleton.load_data( "game_data/data_dgs" );				// dialogs
		yield return 0;
		_progress_cur ++;
		table_achieve.singleton.load_data( "game_data/info_achieve" );		// missions
		yield return 0;
		_progress_cur ++;
		table_reward.singleton.load_data( "game_data/info_reward" );
		yield return 0;
		_progress_cur ++;
		table_gachapon.singleton.load_data( "game_data/info_gachapon" );
		yield return 0;
		_progress_cur ++;
		table_outland.singleton.load_data( "game_data/info_outland" );		// after info_quest
		yield return 0;
		_progress_cur ++;
		table_trial_dungeon.singleton.load_data( "game_data/info_trial_dungeon" );
		yield return 0;
		_progress_cur ++;
		table_weekly_dungeon.singleton.load_data( "game_data/info_weekly_dungeon" );
		yield return 0;
		_progress_cur ++;
		table_hidden_dungeon.singleton.load_data( "game_data/info_hidden_dungeon" );
		yield return 0;
		_progress_cur ++;
		table_tip.singleton.load_data( "game_data/info_tip" );
		yield return 0;

		// Raised only after all 26 increments, so the bar already reads 100 when Update starts the
		// finish path.
		_b_complete = true;
		yield return 0;
	}

	public void set_base_data()
	{
		// Creates the self character at the origin under the game root. It copies the logged-in
		// user data into it, marks it as self and registers it with mgr_obj. The start button is
		// requested even if creation returned null.
		obj_control obj_cur = mgr_obj.singleton.create_obj_control( mgr_msg_process.singleton._self_user._id, Vector3.zero, Quaternion.identity, mgr_obj.singleton._root_game );
		if( null != obj_cur )
		{
			Debug.Log("create_obj_control");
			obj_cur._type = e_ctl_type._e_char;
			obj_cur._sto_user.copy( mgr_msg_process.singleton._self_user );
			obj_cur._b_self = true;

			mgr_obj.singleton.set_self_control( obj_cur );
		}

		mgr_gui.singleton.request_show_btn_start();
	}


	////////////////////////////////////////////////////////////////////////////////////
	//
	public override void end_panel()
	{
		finish();
	}

	public override void start_panel()
	{
		int depth = 10;

		mgr_gui.adjust_depth( this.gameObject, depth );
		if( null != m_lbl_explain )
		{
			m_lbl_explain.text = table_string.singleton.get_string_by_key( 2066 );
		}

		start();
	}

	public override void start()
	{
		// The charge manager is initialized before the table coroutine starts, and base.start runs
		// only after the coroutine is already running.
		mgr_charge.singleton.Initailize();

		StartCoroutine( load_table() );

		base.start();
	}

	public override void request_finish()
	{
		// User info is reset before set_base_data builds the self control, and both happen before
		// the base class finishes the request.
		FenteRio.web.singleton._user_info.init();

		set_base_data();
		base.request_finish();
	}

	public override void finish()
	{
		mgr_gui.singleton.request_connect_gameCenter();

		// The loader flag is set before game_initailize runs, and base.finish closes the panel
		// last.
		mgr_loader.singleton._db_zone_pd_cam = true;
		mgr_loader.singleton.game_initailize();

		base.finish();
	}
}
