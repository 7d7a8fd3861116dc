/*
 * Builds and drives the in-game overlay panels of this partial GUI manager: the three-part top
 * menu, HUD panels, check popups, boss, timer, skip, block, fade and reward displays. Almost every
 * request method follows the same path: create a prefab through create_ui or create_ui_by_path at
 * a screen anchor, fetch its panel component, set callbacks or data, then call start_panel. The
 * matching disappear, reset and active methods act only on cached panel references such as _pl_hud
 * or _pl_hud_reward and return quietly when the reference is null. Anchor-indexed HUD panels are
 * stored in _lst_game_hud. The top menu is driven by the bitmask kept in _current_top_menu_type,
 * so request_top_menu must come before initialize_top_menu__after_first_update and
 * request_finish_top_menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using FenteRio;

using Random = UnityEngine.Random;

public partial class mgr_gui : MonoBehaviour 
{ 	
	/// <summary>
	/// Stops the pending press coroutine before anything else, so a tooltip can no longer be
	/// created after a finish has been requested. An open tooltip is then asked to finish only when
	/// _tooltip_created is set and _panel_tooltip still exists.
	/// </summary>
	public void request_finish_tooltip()
	{
		if(_coroutine__press_for_tooltip != null) {
			StopCoroutine( _coroutine__press_for_tooltip );
			_coroutine__press_for_tooltip = null;
		}

		if(_tooltip_created) {
			if(null == _panel_tooltip)
				return;
			
			_panel_tooltip.request_finish_this();
		}
	}

	/// <summary>
	/// Tracks only whether _panel_tooltip is set. A tooltip that is finishing still counts as
	/// active until that reference is cleared.
	/// </summary>
	public bool is_tooltip_activated()
	{
		return (null != _panel_tooltip);
	}

	#region 던전 시작 직후에 이 메서드 호출 :*:
	/// <summary>
	/// Steps back twice. It first leaves dungeon_ready, then reads the panel type now second from
	/// the top of the stack and moves back to it with the flag set to true.
	/// </summary>
	public void move_to_prev_panel_from_dungeon_ready()
	{
		this.move_to_prev_ui_in_hierarchy( e_ui_panel_type.dungeon_ready );

		var prev_panel_type = this.get_2nd_from_top_panel_type();
		move_to_prev_ui_in_hierarchy( prev_panel_type, true );
	}

	/// <summary>
	/// Restores the screen stored in a stack entry. The lobby case rebuilds the lobby itself and
	/// ends by clearing the whole UI stack, so that entry's inner callback is never invoked. Every
	/// other type, including lobby_square after it reloads avatars, unlocks input and shows the 3D
	/// square, reopens through the entry's _callback__request_inner with true.
	/// </summary>
	void show_prev_ui( panel_stack_data p_prev_panel_data )
	{
		switch( p_prev_panel_data._panel_type )
		{
		case e_ui_panel_type.lobby:
			{
				// The left lobby UI is created only when it is missing, so returning to the lobby
				// more than once does not stack duplicate copies.
				if( null == singleton._obj_ui_left )
					singleton.request_lobby_main_ui( e_ui_anchor._e_left );

				mgr_obj.singleton.unload_all_container();

				// 뉴가 표시된 유닛들의 정비소 이펙트를 제거해주어야 한다.
				web.singleton._user_info._lobby_ui_new_info.clear_hero_new();

				// 마이홈으로 복귀하면 'LOAD_LOBBY_MAIN' 요청을 보내고
				// 로비 씬을 돌아가도록 한다.
				load_main_scene_and_set_active_lobby_main();

				// This runs last, after the main scene load has been requested, so the stack is
				// empty once the lobby is active.
				clear_current_ui_stack();
			}
			break;
			
		case e_ui_panel_type.lobby_square:
			{
				obj_control self_control = mgr_obj.singleton.get_self_control();
				self_control.load_unloaded_avatar_in_active_team();

				mgr_input.singleton.set_lock_control( false );
				singleton.view_square_3d( true );

				p_prev_panel_data._callback__request_inner( p_prev_panel_data, true );
			}
			break;
			
		default:
			p_prev_panel_data._callback__request_inner( p_prev_panel_data, true );
			break;
		}
	}

	public Transform get_back_button_transform()
	{
		return get_ui_top_menu_back().get_back_button_transform();
	}
	#endregion
	
	#region 최상단 정보
	private ui_top_menu_back get_ui_top_menu_back()
	{
		return _ui_top_menu_back;
	}
	
	private ui_top_menu get_ui_top_menu()
	{
		return _ui_top_menu;
	}
	
	private ui_top_menu_base get_ui_top_menu__right__personale_siege_stamina()
	{
		return _ui_top_menu__right__energy;
	}

	/// <summary>
	/// Creates each of the three top-menu containers the first time its anchor is asked for, then
	/// reuses the cached component. Only top_left, top and top_right have a case. start_panel runs
	/// on every call, including for a cached container.
	/// </summary>
	private ui_panel_top_menu_base get_top_menu_panel( e_ui_anchor p_anchor_type )
	{
		ui_panel_top_menu_base	panel = null;
		GameObject container = null;

		switch( p_anchor_type )
		{
		case e_ui_anchor._e_top_left:
			if( null == _panel_top_left )
			{
				container = singleton.create_ui( (int)mgr_res.e_cmn.ui__top_menu__left__container, e_ui_anchor._e_top_left );

				_panel_top_left = container.GetComponent<ui_panel_top_menu_base>();
			}
			panel = _panel_top_left;
			break;

		case e_ui_anchor._e_top:
			if( null == _panel_top_center )
			{
				container = singleton.create_ui( (int)mgr_res.e_cmn.ui__top_menu__center__container, e_ui_anchor._e_top );
				
				_panel_top_center = container.GetComponent<ui_panel_top_menu_base>();
			}
			panel = _panel_top_center;
			break;

		case e_ui_anchor._e_top_right:
			if( null == _panel_top_right )
			{
				container = singleton.create_ui( (int)mgr_res.e_cmn.ui__top_menu__right__container, e_ui_anchor._e_top_right );

				_panel_top_right = container.GetComponent<ui_panel_top_menu_base>();
			}
			panel = _panel_top_right;
			break;
		}

		panel.start_panel();

		return panel;
	}

	/// <summary>
	/// Moves each active top-menu widget under _container_inactive instead of destroying it, so the
	/// same widget can be attached again on the next request. Only the widgets whose bits are set
	/// in _current_top_menu_type are moved, and the mask is then reset to none.
	/// </summary>
	public void request_finish_top_menu()
	{
		if( 0 != ( _current_top_menu_type & e_top_menu_type.back ) )
			util_common.set_parent( _container_inactive.transform, _ui_top_menu_back.transform );

		if( 0 != ( _current_top_menu_type & e_top_menu_type.finance_state ) )
			util_common.set_parent( _container_inactive.transform, _ui_top_menu.transform );

		if( 0 != ( _current_top_menu_type & e_top_menu_type.right_energy ) )
			util_common.set_parent( _container_inactive.transform, _ui_top_menu__right__energy.transform );

		_current_top_menu_type = e_top_menu_type.none;
	}

	/// <summary>
	/// The mask is stored before any part is built, because request_finish_top_menu and
	/// initialize_top_menu__after_first_update read it later. For example, back | finance_state
	/// builds the left and center parts and leaves the right one alone. Any widget from an earlier
	/// mask stays attached until request_finish_top_menu runs.
	/// </summary>
	public void request_top_menu( e_top_menu_type p_top_menu_type, int p_depth, UnityEngine.MonoBehaviour p_event_target, string p_callback_name__back )
	{
		_current_top_menu_type = p_top_menu_type;

		if( 0 != ( p_top_menu_type & e_top_menu_type.back ) )
			this.request_top_menu__left( p_depth, p_event_target, p_callback_name__back );

		if( 0 != ( p_top_menu_type & e_top_menu_type.finance_state ) )
			this.request_top_menu__center( p_depth );

		if( 0 != ( p_top_menu_type & e_top_menu_type.right_energy ) )
			this.request_top_menu__right( p_depth );
	}

	/// <summary>
	/// Meant to run after the first update following request_top_menu. Of the three parts, only the
	/// back widget has any post-update step.
	/// </summary>
	public void initialize_top_menu__after_first_update()
	{
		if( ( _current_top_menu_type & e_top_menu_type.back ) != 0 )
			_ui_top_menu_back.initialize_after_first_update();

		if( ( _current_top_menu_type & e_top_menu_type.finance_state ) != 0 )
		{
			
		}

		if( ( _current_top_menu_type & e_top_menu_type.right_energy ) != 0 )
		{
		}
	}
	
	/// <summary>
	/// Order matters here: the container is initialised with the depth first, the back widget is
	/// then reparented into it, and only then is the widget initialised with that panel plus the
	/// event target and callback name used for the back button. If the back widget is missing, the
	/// container is still initialised but left empty.
	/// </summary>
	private void request_top_menu__left( int p_depth, UnityEngine.MonoBehaviour p_event_target, string p_callback_name__back )
	{
		e_ui_anchor anchor = e_ui_anchor._e_top_left;
		ui_panel_top_menu_base top_menu_panel = this.get_top_menu_panel( anchor );
		if( null == top_menu_panel )
		{
			log_reporter.ReportError( "failed to get top menu panel." );
			return;
		}
		
		top_menu_panel.initialize( p_depth );
		
		ui_top_menu_back top_menu_back = this.get_ui_top_menu_back();
		if( null == top_menu_back )
			return;
		
		Transform target = top_menu_panel._container.transform;
		
		util_common.set_parent( target, top_menu_back.transform );

		top_menu_back.initialize( top_menu_panel, p_event_target, p_callback_name__back );
	}
	
	/// <summary>
	/// Same order as the left part, except that the finance widget is restarted after reparenting
	/// instead of being given the panel.
	/// </summary>
	private void request_top_menu__center( int p_depth )
	{
		e_ui_anchor anchor = e_ui_anchor._e_top;
		ui_panel_top_menu_base top_menu_panel = this.get_top_menu_panel( anchor );
		if( null == top_menu_panel )
		{
			log_reporter.ReportError( "failed to get top menu panel." );
			return;
		}
		
		top_menu_panel.initialize( p_depth );
		
		ui_top_menu top_menu = get_ui_top_menu();
		if( null == top_menu )
			return;
		
		Transform target = top_menu_panel._container.transform;
		
		util_common.set_parent( target, top_menu.transform );
		
		top_menu.restart();
	}
	
	/// <summary>
	/// Same order as the left part. The energy widget is initialised with the container panel after
	/// it has been reparented.
	/// </summary>
	private void request_top_menu__right( int p_depth )
	{
		e_ui_anchor anchor = e_ui_anchor._e_top_right;
		ui_panel_top_menu_base top_menu_panel = this.get_top_menu_panel( anchor );
		if( null == top_menu_panel )
		{
			log_reporter.ReportError( "failed to get top menu panel." );
			return;
		}
		
		top_menu_panel.initialize( p_depth );
		
		ui_top_menu_base top_menu_base = this.get_ui_top_menu__right__personale_siege_stamina();
		if( null == top_menu_base )
			return;
		
		Transform target = top_menu_panel._container.transform;
		
		util_common.set_parent( target, top_menu_base.transform );

		top_menu_base.initialize( top_menu_panel );
	}

	#endregion
	#region check popup
	
	private void initialize__check_popup_related_data()
	{
		clear_check_popup_releated_data();
	}

	/// <summary>
	/// Drops every queued popup without showing any of them.
	/// </summary>
	public void clear_check_popup_releated_data()
	{
		_check_popup_type_list.Clear();
	}

	/// <summary>
	/// Returns null for any popup type other than the two best-record types.
	/// </summary>
	public check_popup_data create_check_popup_data( e_check_popup_type p_check_popup_type )
	{
		check_popup_data	data = null;

		switch( p_check_popup_type )
		{
		case e_check_popup_type.pvp_new_best_record:		data = new check_popup_data__pvp_new_best_record(); break;
		case e_check_popup_type.team_pvp_new_best_record:	data = new check_popup_data__team_pvp_new_best_record(); break;
		}

		return data;
	}

	public void push_check_popup_data( check_popup_data p_data )
	{
		_check_popup_type_list.Add( p_data );
	}

	/// <summary>
	/// Works as a stack: the last entry pushed is the first removed. It returns null on an empty
	/// list instead of throwing.
	/// </summary>
	private check_popup_data pop_check_popup_data()
	{
		int count = _check_popup_type_list.Count;
		if( 0 >= count )
			return null;

		int last_index = count - 1;
		check_popup_data	data = _check_popup_type_list[last_index];
		
		_check_popup_type_list.RemoveAt( last_index );

		return data;
	}

	/// <summary>
	/// Shows at most one popup per call. For example, after pushing A then B, the first call shows
	/// B and the second shows A; a third call does nothing.
	/// </summary>
	public void check__check_popup_data()
	{
		check_popup_data	data = this.pop_check_popup_data();
		if( null == data )
			return;

		data.show_ui();
	}
	#endregion
	
	#region HUD ::
	//! base ui
	public void request_hud()
	{
		// Guards against a second base HUD. Once _pl_hud is set, further requests are ignored.
		if(_pl_hud != null)
			return;
		
		GameObject go = singleton.create_ui( (int) mgr_res.e_cmn.ui__hud__base, e_ui_anchor._e_center );
		if(null != go)
		{
			ui_panel_hud panel = go.GetComponent<ui_panel_hud>();
			if(null != panel)
				panel.start_panel();
		}
	}
	//! stay
	public void disappear_hud()
	{
		if(null == _pl_hud)
			return;
		
		_pl_hud.request_finish();
	}
	//! stay
	public void reset_hud()
	{
		if(null == _pl_hud)
			return;
		
		_pl_hud.reset();
	}

	/// <summary>
	/// Unlike request_hud, this does not check _pl_hud first. bTutorial is set before start_panel,
	/// so the flag is already in place when the panel starts, and the tutorial top-left HUD is
	/// requested right after.
	/// </summary>
	public void request_tut_hud_char()
	{
		GameObject go = singleton.create_ui( (int) mgr_res.e_cmn.ui__hud__base, e_ui_anchor._e_center);
		if( null != go)
		{
			ui_panel_hud panel = go.GetComponent<ui_panel_hud>();
			if( null != panel )
			{
				go.GetComponent<ui_panel_hud>().bTutorial = true;
				panel.start_panel();
			}
		}
		this.request_hud_tut_ui(e_ui_anchor._e_top_left);
	}

	public void disappear_tut_hud_char()
	{
		if(null == _pl_hud)
			return;
		
		_pl_hud.request_finish();
		this.disappear_hud_ui(e_ui_anchor._e_top_left);
	}

	/// <summary>
	/// The tutorial top-left prefab is created at the bottom-right anchor but stored in the
	/// top_left slot. Later lookups and disappear_hud_ui therefore use top_left. Any other anchor
	/// leaves the panel null and nothing is stored.
	/// </summary>
	public void request_hud_tut_ui(e_ui_anchor p_anchor)
	{
		GameObject go = null;
		ui_panel_base panel = null;
		
		// TUTORIAL
		if (p_anchor == e_ui_anchor._e_top_left) {
			go = singleton.create_ui( (int) mgr_res.e_tut.ui__hud__base__top_left, e_ui_anchor._e_bottom_right);
			if(null != go) {
				panel = go.GetComponent<ui_panel_hud_top_left>();
			}
		}

		if(null != panel)
		{
			panel.start_panel();
			_lst_game_hud[(int) p_anchor] = panel;
		}
	}

	//! container
	public void request_hud_ui( e_ui_anchor p_anchor )
	{
		// Each HUD slot in _lst_game_hud is indexed by the anchor's integer value, and a
		// successful request writes its panel there. The top-right panel is created only when the
		// saved panel info is the collection or avatar-information type. For any other saved type,
		// or an unhandled anchor, nothing is created and the slot keeps its old value.
		ui_panel_info sc_panel_info = mgr_blackboard.singleton._save_pl_info;

		GameObject go = null;
		ui_panel_base panel = null;
		
		switch( p_anchor ) {
		case e_ui_anchor._e_bottom:
			go = singleton.create_ui( (int) mgr_res.e_cmn.ui__hud__base__top_left, e_ui_anchor._e_bottom);
			if(null != go) {
				panel = go.GetComponent<ui_panel_hud_top_left>();
			}
			break;

		case e_ui_anchor._e_top_right:
			{
				if (sc_panel_info._e_type == ui_panel_info.e_type._collection || sc_panel_info._e_type == ui_panel_info.e_type._avatar_information) {
					go = singleton.create_ui( (int) mgr_res.e_cmn.ui__hud__prev_setting, e_ui_anchor._e_top_right);
					if( null != go )
					{
						panel = go.GetComponent<ui_panel_hud_prev_setting>();
					}
				}
			}
			break;
			
		case e_ui_anchor._e_bottom_left:
			go = singleton.create_ui( (int) mgr_res.e_cmn.ui__hud__base__bottom_left, e_ui_anchor._e_bottom_left);
			if(null != go) {
				panel = go.GetComponent<ui_panel_hud_bottom_left>();
			}
			break;
		}
		
		if(null != panel)
		{
			panel.start_panel();
			_lst_game_hud[(int) p_anchor] = panel;
		}
	}
	
	//! ui_anchor_slot(skill)
	public void request_skill_slot( obj_container p_con )
	{
	}
	
	//! stay
	public void disappear_skill_slot()
	{
		if(null == _pl_skill_slot)
			return;
		
		_pl_skill_slot.request_finish();
	}

	/// <summary>
	/// Clears the slot after asking the panel to finish, so that active_hud_ui and repeated
	/// disappear calls on this anchor become no-ops.
	/// </summary>
	public void disappear_hud_ui( e_ui_anchor p_anchor )
	{
		ui_panel_base panel = _lst_game_hud[(int) p_anchor];
		if(null == panel)
			return;
		
		panel.request_finish();
		_lst_game_hud[(int) p_anchor] = null;
	}
	
	//! ui_anchor_slot(hp)
	public void request_ui_hp( obj_container p_con, float p_val )
	{
		ui_panel_base panel = _lst_game_hud[(int) e_ui_anchor._e_top_left];
		if(null == panel)
			return;

		ui_panel_hud_top_left top_left = (ui_panel_hud_top_left) panel;

	}
	
	public obj_container get_avatar_by_idx( int p_idx ) { return null; }



	public void request_fill_skill_cost( int p_idx )
	{
		if(null == _pl_hud_top_left)
			return;

	}
	
	public bool is_fill_skill_cost( int p_idx )
	{
		return false;
	}
	
	public bool enable_skill_use( int p_idx )
	{
		return false;
	}
	
	public void set_enable_skill_use( int p_idx, bool p_val )
	{
		if(null == _pl_hud_top_left)
			return;

	}

	/// <summary>
	/// Grades outside 1 to 6 return null before any resource lookup. The prefab id comes from
	/// get_grade_res, and a result of 0 or less means no resource exists.
	/// </summary>
	public GameObject request_grade( int p_grade, GameObject p_parent )
	{
		if( 0 >= p_grade || 6 < p_grade )
			return null;

		string	res_path = string.Format( "prefabs/ui/char/grade/spr_gd_{0}", p_grade );

		int cmn_res = get_grade_res( p_grade, false );
		if( 0 >= cmn_res )
			return null;
		
		GameObject	go = create_ui( cmn_res, p_parent );

		return go;
	}

	public GameObject request_grade_3d( int p_grade, GameObject p_parent = null )
	{
		if( 0 >= p_grade || 6 < p_grade )
			return null;
		
		string	res_path = string.Format( "prefabs/ui/char/grade_3d/spr_gd3_{0}", p_grade );

		int cmn_res = get_grade_res( p_grade, true );
		if( 0 >= cmn_res )
			return null;
		
		GameObject	go = create_ui( cmn_res, p_parent );

		return go;
	}

	/// <summary>
	/// Maps a grade from 1 to 6 to the matching 2D or 3D resource id; for example, grade 3 with
	/// p_b_3d true gives ui__charinfo__grade_3d_3. Out-of-range grades give 0, which both
	/// request_grade methods treat as failure.
	/// </summary>
	public int get_grade_res( int p_grade, bool p_b_3d )
	{
		if( 0 >= p_grade || 6 < p_grade )
			return 0;
		
		if( 1 == p_grade ) 
		{
			if( p_b_3d ) return (int) mgr_res.e_cmn.ui__charinfo__grade_3d_1;
			else return (int) mgr_res.e_cmn.ui__charinfo__grade_1;
		}
		else if( 2 == p_grade )
		{
			if( p_b_3d ) return (int) mgr_res.e_cmn.ui__charinfo__grade_3d_2;
			else return (int) mgr_res.e_cmn.ui__charinfo__grade_2;
		}
		else if( 3 == p_grade )
		{
			if( p_b_3d ) return (int) mgr_res.e_cmn.ui__charinfo__grade_3d_3;
			else return (int) mgr_res.e_cmn.ui__charinfo__grade_3;
		}
		else if( 4 == p_grade )
		{
			if( p_b_3d ) return (int) mgr_res.e_cmn.ui__charinfo__grade_3d_4;
			else return (int) mgr_res.e_cmn.ui__charinfo__grade_4;
		}
		else if( 5 == p_grade )
		{
			if( p_b_3d ) return (int) mgr_res.e_cmn.ui__charinfo__grade_3d_5;
			else return (int) mgr_res.e_cmn.ui__charinfo__grade_5;
		}
		else if( 6 == p_grade )
		{
			if( p_b_3d ) return (int) mgr_res.e_cmn.ui__charinfo__grade_3d_6;
			else return (int) mgr_res.e_cmn.ui__charinfo__grade_6;
		}
		
		return 0;
	}

	#endregion

	#region SELECTION :: 보상선택 ui, 이펙트 ui
	//! reward
	public ui_panel_reward_select request_ui_reward_select()
	{
		// Unlike most requests here, the reward-select panel is returned without calling
		// start_panel.
		GameObject go = singleton.create_ui_by_path( "prefabs/ui/panel/panel_reward_select", e_ui_anchor._e_center );
		if(null != go)
		{
			ui_panel_reward_select panel = go.GetComponent<ui_panel_reward_select>();
			return panel;
		}
		
		return null;
	}

	public void disappear_ui_reward_select()
	{
	}
	#endregion

	#region PROCESS ::
	public void quit_process_query_scene( scene_info _info )
	{
		Debug.Log( string.Format("{0}", _info.info_sc_name) );
	}	

	//! 전투 도중에 뜨는 쿼리 팝업 ui 출력
	public void request_battle_msg( int p_str_id, query_empty p_cb )
	{
		// The callback and message string id are set before start_panel, so both are already on
		// the panel when it starts.
		GameObject go = singleton.create_ui( (int) mgr_res.e_cmn.ui__battle_msg, e_ui_anchor._e_center );
		if( null != go )
		{
			ui_panel_battle_msg panel = go.GetComponent<ui_panel_battle_msg>();
			if( null != panel )
			{
				panel._query = p_cb;
				panel.set_info( p_str_id );
				panel.start_panel();
			}
		}
	}

	//! 쿨타임
	public void request_group_cool()
	{
		if(null != _pl_hud_top_left) {
		}
	}
	
	//! 스킬 자동실행
	public void request_auto_skill( bool p_val )
	{
		if(null != _pl_hud_top_left) {
		}
	}
	
	//! 스킬 토글 (클라 슬롯에 설정한 스킬을 실행)
	public void request_manual_skill( st_skill p_skill )
	{
	}
	
	//! 초기 설정 스킬 <-> 슬롯에 설정한 스킬 (해당 스킬의 활성화 여부에 따라 슬롯에 설정한 스킬이 초기화 됨)
	public void request_manual_reset_skill_all()
	{
		if(null != _pl_hud_top_left) {
		}
	}
	
	//! 초기 설정 스킬 <-> 슬롯에 설정한 스킬
	public void request_toggle_manual_skill( char_skill p_skill )
	{
		if(null != _pl_hud_top_left) {
		}
		
		if(null != _pl_skill_slot)
		{
			_pl_skill_slot.apply_manual_toggle_skill( p_skill );
		}
	}
	
	//! 슬롯에 설정한 스킬 해제시킴 (=스킬ui clear)
	public void request_reset_manual_skill( char_skill p_skill )
	{
		if(null != _pl_hud_top_left) {
		}
		
		if(null != _pl_skill_slot)
		{
			_pl_skill_slot.apply_manual_reset_skill( p_skill );
		}
	}
	
	//! 슬롯에 설정한 스킬을 모두 해제시킴 (=스킬ui clear)
	public void request_reset_manual_skill()
	{
		if(null != _pl_hud_top_left) {
		}
		
		if(null != _pl_skill_slot)
		{
			_pl_skill_slot.apply_manual_reset_skill();
		}

		mgr_blackboard.singleton.reset_skill();
	}

	//! 캐릭추가 << 캐릭터 부활시 호출됨
	public void add_avatar_in_empty( obj_container p_con )
	{
		if(null != _pl_hud_top_left) {
		}
	}
	
	//! 캐릭추가 << 캐릭터 사망시 호출됨
	public void add_avatar_in_empty_and_dead( obj_container p_con )
	{
		if(null != _pl_hud_top_left) {
		}
	}
	
	public void set_fellowship_button( bool p_val )
	{
		if(null != _pl_hud_top_left) {
		}
	}
	#endregion
	
	#region BOSS :: 보스 체력 ui
	/// <summary>
	/// The boss's container data is given to the panel before start_panel. hp updates then go
	/// through request_ui_hero_hp on the cached _pl_hud_boss.
	/// </summary>
	public ui_panel_hud_boss request_hud_boss( obj_container p_con )
	{
		GameObject go = singleton.create_ui( (int) mgr_res.e_cmn.ui__hud__boss, e_ui_anchor._e_top );
		if(null != go)
		{
			ui_panel_hud_boss panel = go.GetComponent<ui_panel_hud_boss>();
			panel.set_info( p_con );
			panel.start_panel();
			return panel;
		}
		
		return null;
	}

	//! stay
	public void reset_hud_boss()
	{
		if(null == _pl_hud_boss)
			return;
		
		_pl_hud_boss.reset();
	}
	
	//! stay
	public void disappear_hud_boss()
	{
		if(null == _pl_hud_boss)
			return;
		
		_pl_hud_boss.request_finish();
	}

	public void request_ui_hero_hp( obj_container p_con, float p_val )
	{
		if(null == _pl_hud_boss)
			return;
		
		_pl_hud_boss.set_hp( p_con, p_val );
	}
	#endregion
	
	#region EVENT :: 이벤트 ui
	public void request_panel_event()
	{
		GameObject go = singleton.create_ui_by_path( "res_ui_base/panel/panel_event", e_ui_anchor._e_bottom );
		if(null != go)
		{
			ui_panel_event panel = go.GetComponent<ui_panel_event>();
			if(null != panel)
				panel.start_panel();
		}
	}
	#endregion
	
	#region NOTICE :: 공지 ui
	/// <summary>
	/// Does nothing when there are no "NORM" notices. Otherwise it uses mgr_reset's _b_show_notice
	/// flag so the notice panel opens only once while that flag stays set.
	/// </summary>
	public void request_panel_notice()
	{
		List<service_info.st_notice> lst_notice = service_info.singleton.get_notice_list( "NORM" );
		if(null == lst_notice || 0 >= lst_notice.Count )
			return;

		// The flag is set before the panel is created, so a failed creation still counts as shown.
		if( mgr_reset.singleton._b_show_notice )
			return;
		else
			mgr_reset.singleton._b_show_notice = true;

		GameObject go = singleton.create_ui_by_path( "res_ui_base/panel/panel_notice", e_ui_anchor._e_top );
		if(null != go)
		{
			ui_panel_notice panel = go.GetComponent<ui_panel_notice>();
			if(null != panel)
				panel.start_panel();
		}
	}
	
	/// <summary>
	/// Converts screen pixels to NGUI virtual units: for example, an activeHeight of 720 on a
	/// 1440-pixel-high screen gives 0.5. The result is also cached in _screen_ratio, and a UIRoot
	/// must exist among this object's parents.
	/// </summary>
	public float get_screen_ratio()
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(this.gameObject);
		_screen_ratio = (float)root.activeHeight / (float)Screen.height;

		return _screen_ratio;
	}

	#endregion
	
	#region TIME :: 타이머
	public void request_hud_time( query_empty p_cb, bool p_reset )
	{
		GameObject go = singleton.create_ui( (int) mgr_res.e_cmn.ui__hud__time, e_ui_anchor._e_top );
		if(null != go)
		{
			ui_panel_hud_time panel = go.GetComponent<ui_panel_hud_time>();
			if(null != panel)
			{
				// Resetting the expire time before start_panel lets the caller choose between a
				// fresh countdown and continuing the previous one.
				if( p_reset )
					panel.reset_expire_time();
				panel._query = p_cb;
				panel.start_panel();
			}
		}
	}
	
	//! stay
	public void reset_hud_time()
	{
		if(null == _pl_hud_time)
			return;

		_pl_hud_time.reset();
	}
	
	//! stay
	public void disappear_hud_time()
	{
		if(null == _pl_hud_time)
			return;
		
		_pl_hud_time.request_finish();
	}
	#endregion
	
	#region MINIMAP
	public void request_hud_minimap( query_empty p_cb )
	{
	}
	
	//! stay
	public void disappear_hud_minimap()
	{
		if(null == _pl_hud_minimap)
			return;
		
		_pl_hud_minimap.request_finish();
	}
	
	public void remove_info_minimap()
	{
		if(null != _info_minimap)
			GameObject.DestroyObject( _info_minimap );
	}
	
	public void request_release_select_all()
	{
	}
	#endregion

	#region SKIP :: 연출스킵
	public void request_pl_skip( query_empty p_cb )
	{
		GameObject go = singleton.create_ui( (int) mgr_res.e_cmn.ui__hud__skip, e_ui_anchor._e_top_right );
		if(null != go)
		{
			ui_panel_skip panel = go.GetComponent<ui_panel_skip>();
			if(null != panel)
			{
				panel._query = p_cb;
				panel.start_panel();
			}
		}
	}
	
	//! stay
	public void disappear_pl_skip()
	{
		if(null == _pl_skip)
			return;
		
		// The stored callback is cleared before finishing, so the panel no longer holds it while
		// it closes.
		_pl_skip._callback = null;
		_pl_skip.request_finish();
	}
	#endregion

	#region 입력 막기
	//! 입력 막기.
	public void request_pl_block_ui()
	{
		GameObject go = singleton.create_ui( (int) mgr_res.e_cmn.ui__hud__block_ui, e_ui_anchor._e_center );
		if(null != go)
		{
			ui_panel_block_ui panel = go.GetComponent<ui_panel_block_ui>();
			if(null != panel)
				panel.start_panel();
		}
	}	
	//! 입력 막기 끄기.
	public void disappear_pl_block_ui()
	{
		if(null == _pl_block_ui)
			return;
		
		_pl_block_ui.request_finish();
	}
	#endregion

	#region LEFT_MSG :: 좌측 말풍선식 메시지.
	//! 좌측 메시지.
	public void request_left_msg( string p_msg )
	{
		// Any existing left message is finished first, so at most one new message panel is created
		// per call.
		this.disappear_lef_msg();

		GameObject go = singleton.create_ui( (int) mgr_res.e_cmn.ui__hud__msg_left, e_ui_anchor._e_bottom_right );
		if(null != go)
		{
			ui_panel_msg_left panel = go.GetComponent<ui_panel_msg_left>();
			if(null != panel)
				panel.start_panel();
		}
	}	
	public void disappear_lef_msg()
	{
		if(null == _pl_msg_left)
			return;
		
		_pl_msg_left.request_finish();
	}
	#endregion

	#region REWARD
	//! reward
	public void request_hud_reward( query_empty p_cb )
	{
		GameObject go = singleton.create_ui( (int) mgr_res.e_cmn.ui__hud__reward, e_ui_anchor._e_top_left );
		if(null != go)
		{
			ui_panel_hud_reward panel = go.GetComponent<ui_panel_hud_reward>();
			if(null != panel)
			{
				panel._query = p_cb;
				panel.start_panel();
			}
		}
	}
	
	public void reset_hud_reward()
	{
		if(null == _pl_hud_reward)
			return;
		
		_pl_hud_reward.reset();
	}
	
	public void disappear_hud_reward()
	{
		if(null == _pl_hud_reward)
			return;
		
		_pl_hud_reward.request_finish();
	}
	
	public void request_next_stage()
	{
		if(null == _pl_hud_reward)
			return;
		
		_pl_hud_reward.next_stage();
	}

	/// <summary>
	/// Returns -1 when no reward HUD exists, which keeps that case apart from any stage number the
	/// panel reports.
	/// </summary>
	public int get_cur_stage()
	{
		if(null == _pl_hud_reward)
			return -1;

		return _pl_hud_reward.get_cur_stage();
	}
	
	public manual_drop_info request_manual_drop_reward()
	{
		if( null == _pl_hud_reward )
			return null;
		return _pl_hud_reward.request_reward();
	}
	
	public drop_elem request_manual_drop_elem()
	{
		if( null == _pl_hud_reward )
			return null;
		return _pl_hud_reward.request_element();
	}

	//! reward. chestbox
	public void request_chestbox_up( int p_val )
	{
		if(null == _pl_hud_reward)
			return;
		
		_pl_hud_reward.request_chestbox_up( p_val );
	}
	
	//! coin
	public void request_coin_up( int p_val )
	{
		if(null == _pl_hud_reward)
			return;
		
		_pl_hud_reward.request_coin_up( p_val );
	}
	
	//! ruby
	public void request_ruby_up( int p_val )
	{
		if(null == _pl_hud_reward)
			return;
		
		_pl_hud_reward.request_ruby_up( p_val );
	}
	
	//! stamina
	public void request_stamina_up( int p_val )
	{
		if(null == _pl_hud_reward)
			return;
		
		_pl_hud_reward.request_stamina_up( p_val );
	}
	
	/// <summary>
	/// Rolls one drop per pass, and the do-while guarantees at least one pass. BONUS gameplay
	/// raises guarantee_count to 2, giving two independent rolls.
	/// </summary>
	public void request_reward_up( info_enemy p_info )
	{
		int guarantee_count = 1;
		if( mgr_ingame.singleton._info_quest.info_gameplay_type == ZENVOVIA.e_gameplay_type.BONUS )
			guarantee_count = 2;

		int count = 0;
		do
		{
			// Range on ints excludes the upper bound, so random is 0 to 99. Values 0 to 4 (5%)
			// grant ruby, 5 to 14 (10%) grant gold, and 15 to 99 grant nothing. A chosen reward is
			// skipped when the enemy's amount for it is zero or less.
			int random = UnityEngine.Random.Range( 0, 100 );
			
			if( random < 5 )
			{
				if( 0 < p_info.info_reward_ruby )
					singleton.request_ruby_up( p_info.info_reward_ruby );
			}
			else if( random < 15 )
			{
				if( 0 < p_info.info_reward_gold )
					singleton.request_coin_up( p_info.info_reward_gold );
			}

			++count;
		}
		while( count < guarantee_count );
	}
	#endregion

	#region FADE
	/// <summary>
	/// The duration and callback are set before start_panel, so the fade-in runs with them from its
	/// first frame.
	/// </summary>
	public void request_fade_in( query_empty p_cb, float p_time )
	{
		GameObject go = singleton.create_ui( (int) mgr_res.e_cmn.ui__hud__fade, e_ui_anchor._e_center );
		if(null != go)
		{
			ui_panel_fade panel = go.GetComponent<ui_panel_fade>();
			if(null != panel)
			{
				panel._t_duration = p_time;
				panel._query = p_cb;
				panel.start_panel();
			}
		}
	}
	
	/// <summary>
	/// Reuses the panel opened by request_fade_in. The new duration and callback replace the ones
	/// given at fade-in, and the call does nothing if no fade panel exists.
	/// </summary>
	public void request_fade_out( query_empty p_cb, float p_time )
	{
		if(null == _pl_fade)
			return;
		
		_pl_fade._t_duration = p_time;
		_pl_fade._query = p_cb;
		_pl_fade.request_finish();
	}
	
	
	/// <summary>
	/// The bool callback and p_val are stored on the panel together with _b_fade_in_out, so the
	/// panel carries the value for that callback.
	/// </summary>
	public void request_fade_in_out( float p_duration, query_p1_bool p_cb, bool p_val )
	{
		GameObject container = singleton.create_ui( 44000040, e_ui_anchor._e_center );
		if( null != container )
		{
			ui_panel_fade panel = container.GetComponent<ui_panel_fade>();
			if( null != panel )
			{
				panel._qy_p1_bool = p_cb;
				panel._b_val = p_val;
				panel._b_fade_in_out = true;
				panel._t_duration = p_duration;
				panel.start_panel();
			}
		}
	}
	#endregion

	//! VISIBLE ************************
	public void active_hud_ui( e_ui_anchor p_anchor, bool p_val )
	{
		// Only toggles the GameObject's active state. The slot reference stays set, so the panel
		// can be shown again without being recreated.
		ui_panel_base panel = _lst_game_hud[(int) p_anchor];
		if(null == panel)
			return;

		panel.gameObject.SetActive( p_val );
	}

	public void active_hud_reward( bool p_val )
	{
		if(null == _pl_hud_reward)
			return;

		_pl_hud_reward.gameObject.SetActive( p_val );
	}
	
	public void active_hud_time( bool p_val )
	{
		if(null == _pl_hud_time)
			return;
		
		_pl_hud_time.gameObject.SetActive( p_val );
	}
	
	public void active_hud_minimap( bool p_val )
	{
		if(null == _pl_hud_minimap)
			return;
		
		_pl_hud_minimap.gameObject.SetActive( p_val );
	}

	/// <summary>
	/// Covers the bottom-left, bottom-right and top-left slots plus the timer and minimap. The
	/// top-right slot and the reward HUD are left as they are.
	/// </summary>
	public void active_hud_for_pd( bool p_val )
	{
		singleton.active_hud_ui( e_ui_anchor._e_bottom_left, p_val );
		singleton.active_hud_ui( e_ui_anchor._e_bottom_right, p_val );
		singleton.active_hud_ui( e_ui_anchor._e_top_left, p_val );
		singleton.active_hud_time( p_val );
		singleton.active_hud_minimap( p_val );
	}

	/// <summary>
	/// Same as active_hud_for_pd, plus the top-right slot and the reward HUD.
	/// </summary>
	public void active_all_hud_for_pd( bool p_val )
	{
		singleton.active_hud_ui( e_ui_anchor._e_bottom_left, p_val );
		singleton.active_hud_ui( e_ui_anchor._e_bottom_right, p_val );
		singleton.active_hud_ui( e_ui_anchor._e_top_left, p_val );
		singleton.active_hud_ui( e_ui_anchor._e_top_right, p_val );
		singleton.active_hud_reward( p_val );
		singleton.active_hud_time( p_val );
		singleton.active_hud_minimap( p_val );
	}

	public ui_sel_avatar get_ui_avatar( obj_container p_con )
	{
		return null;
	}
}
