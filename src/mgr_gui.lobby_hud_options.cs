/*
 * Opens, tracks and closes lobby, room, loading and HUD panels for the GUI manager, and turns
 * stored options and cost or reward type strings into flags, sprite names and balance checks. Most
 * request_ methods follow one path: build a GameObject from a prefab path or numeric id at an
 * anchor, fetch its panel component, hand it data or callbacks, then call start_panel, with a null
 * object or component ending the call quietly. Some panels are kept in fields (_pl_request_loding,
 * _pl_request_button_lock, the _obj_ui_* objects, the anchor-indexed _lst_lobby_main slots) so the
 * matching stop, disappear, activate or depth methods can reach them later, and those return
 * without effect when the field is null. A list used as a stack records panel order for
 * pop-and-finish, and a HUD queue collects widgets for one refresh per update_hud call. Option
 * methods copy PlayerPrefs flags into fields and the sound manager, and the damage flag they set
 * gates request_damage and request_critical.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using FenteRio;
using qualalio;
using System.Linq;
using ZENVOVIA;
public partial class mgr_gui : MonoBehaviour
{
	public void request_lobby_eco_bar(query_empty p_query_exit)
	{
		// An eco bar already held in _pl_eco_bar is asked to finish before the new one is built at
		// the top anchor.
		disappear_lobby_eco_bar();
		GameObject l_obj = singleton.create_ui_by_path("prefabs/ui/panel/panel_eco_bar", e_ui_anchor._e_top);
		if( null != l_obj )
		{
			ui_panel_eco_bar l_pl = l_obj.GetComponent<ui_panel_eco_bar>();
			if( null != l_pl )
			{
				// The exit callback is set before start_panel so the panel has it from its first
				// frame of running.
				l_pl._query_exit = p_query_exit;
				l_pl.start_panel();
			}
		}
	}
	
	
	public void disappear_lobby_eco_bar()
	{
		if( null == _pl_eco_bar ) {
			return;
		}
		
		_pl_eco_bar.request_finish();
	}
	

	public void request_lobby_multi_list()
	{

		GameObject l_obj = singleton.create_ui_by_path("prefabs/ui/panel/panel_multi_list", e_ui_anchor._e_top);
        if (null != l_obj)
        {
            ui_panel_multi_list l_pl = l_obj.GetComponent<ui_panel_multi_list>();
            if (null != l_pl)
            {
                l_pl.start_panel();
			}
		}
	}

	public void request_lobby_room(int p_net_id, room_info p_info)
	{

		GameObject l_obj = singleton.create_ui_by_path("prefabs/ui/panel/panel_room", e_ui_anchor._e_top);
        if (null != l_obj)
        {
            ui_panel_room l_pl = l_obj.GetComponent<ui_panel_room>();
            if (null != l_pl)
            {
				// The local user is placed into the room panel before start_panel, using the
				// caller's network id and room info.
				l_pl.create_self_user(p_net_id, p_info);
                l_pl.start_panel();

            }
        }
	}
	
	public void request_reset_room()
	{

		GameObject l_obj = singleton.create_ui_by_path("prefabs/ui/panel/panel_room", e_ui_anchor._e_top);
		if( null != l_obj )
		{
			ui_panel_room l_pl = l_obj.GetComponent<ui_panel_room>();
		
			if( null != l_pl ) {
				// Unlike request_lobby_room, no self user is created here; mgr_obj.reset_room is
				// given the new panel to fill before it starts.
				mgr_obj.singleton.reset_room( l_pl );
				l_pl.start_panel();
			}
			
		}
	}

	public void request_lobby_change_host(int p_host_id) {
		// The room commands below act only on the room panel held in _pl_room and do nothing while
		// none is held.
		if( null == _pl_room ) {
			return;
		}

		_pl_room.change_host(p_host_id);
    }

	public void request_lobby_enter_room(int p_obj_id, st_pc p_st_pc, e_team_type p_type)
	{
		if(null == _pl_room ) {
			return;
		}

        _pl_room.create_user(p_obj_id, p_st_pc, p_type);
	}
	
	public void request_lobby_room_close_slot(int p_obj_id)
	{
		if(null == _pl_room ) {
			return;
		}
		
		_pl_room.close_slot_by_obj_id(p_obj_id);
	}

	public void request_lobby_create_room()
	{
        GameObject l_obj = singleton.create_ui_by_path("prefabs/ui/panel/panel_create_room", e_ui_anchor._e_center);
        if (null != l_obj)
		{
			ui_panel_create_room l_pl = l_obj.GetComponent<ui_panel_create_room>();
			if(null != l_pl)
			{
				l_pl.start_panel();
			}
		}
	}

	
	

	public void request_lobby_achieve__inner(panel_stack_data p_panel_stack_data, bool p_back_to_current )
	{
	}



	public void request_finish_achieve__inner()
	{
	}
	
	public void request_finish_achieve()
	{
		request_finish_achieve__inner();
	}
	
	public void request_achieve_update()
	{
	}
	
	
	/// <summary>
	/// Shows each content of a mission reward, which web.on_mission_get_reward_rep has already put
	/// in user_info, on the reward panel (its start_panel sets the depth).
	/// </summary>
	public void request_achieve_reward( packet_mission_get_reward.response p_resp, int p_depth )
	{
		if( null == p_resp._st_reward || null == p_resp._st_reward._st_content_create_list )
			return;

		// One reward panel is opened per content entry; each receives the whole response plus its
		// own entry, so a reward with three contents gives three panels.
		foreach( st_content_create _st_content_create in p_resp._st_reward._st_content_create_list )
		{
			ui_panel_reward_type_a l_pl = request_quest_reward_type_a( null );
			if( null != l_pl )
			{
				l_pl.set_info( p_resp, _st_content_create );
				l_pl.start_panel();
			}
		}
	}
	
	/// <summary>
	/// The mission progress a reply carries (web.route) goes to the user's missions.
	/// </summary>
	public void check_notice_achieve2( st_mission_prog_info p_Prog_mission)
	{
		FenteRio.web.singleton._user_info.update_achieve( p_Prog_mission );
	}
	
	private void Send_google_achievement(info_achieve p_ach)
	{
		if (p_ach.info_send_google == 1 && mgr_wrap_native.singleton._login._method != 2)
		{
			return;
		}
	}
	

	public void request_notice_achieve(float pWaitTime, int pAchieve_id )
	{
	}

	public void request_change_lang(int p_depth)
	{
		// The language panel is built from a numeric UI id rather than a prefab path.
		GameObject l_obj = singleton.create_ui(44000065, e_ui_anchor._e_center);
        if (null != l_obj)
		{
			Debug.Log("request_change_lang ------------------------show_title 1");

			ui_panel_change_lang l_pl = l_obj.GetComponent<ui_panel_change_lang>();
			if (null != l_pl)
			{
                // The panel sits two depth steps above the caller, so a caller at depth 10 puts it
                // at 12; the current language type is passed in before start_panel.
                l_pl.set_depth(p_depth + 2 );
                l_pl.InitScene(m_e_lan_type);
                l_pl.start_panel();
			}
		}

	}


    /// <summary>
    /// No attendance board panel is in the tree; with _b_auto_get the first day of the board that
    /// can be claimed now (check_attendance_recv: 1 the day, 2 its VIP bonus) is claimed at once.
    /// </summary>
    public void request_lobby_attendance(bool _b_auto_get, int p_depth = 0)
    {
        attend_reward_basis_info _basis_info = FenteRio.web.singleton._db_basis_info._attend_reward_basis_info;
        if (false == _b_auto_get || false == _basis_info._b_load_succeed)
            return;

        // Year and month come from the server clock converted to local time, so the claim is dated
        // by the server rather than the device.
        DateTime _now = FenteRio.util.server_now_localtime();
        foreach (info_attend_reward _info in _basis_info._attend_reward_dic.Values)
        {
            // The loop stops at the first entry whose check gives 1 or 2, so at most one claim
            // request is sent per call; the last argument is true only for result 2.
            int _recv = check_attendance_recv(_info);
            if (1 == _recv || 2 == _recv)
            {
                FenteRio.web.singleton.send_attend_req((uint)_now.Year, (uint)_now.Month, _info.info_day, 2 == _recv);
                return;
            }
        }
    }
    
    public ui_panel_base request_lobby_shop_cash()
    {
        // Shorthand for the depth-taking overload with a fixed depth of 28.
        return request_lobby_shop_cash_with_depth(28);
	}

	public ui_panel_base request_lobby_shop_cash_with_depth(int depth)
	{
		return null;
	}
	
	
	public void request_req_loading(float pWaitTime, query_empty query_process = null)
	{
		GameObject l_obj = singleton.create_ui_by_path("prefabs_ui/panel_req_loading", e_ui_anchor._e_top );
		if( null != l_obj )
		{
			Debug.Log("request_req_loading ------------------------show_title 1" + " , time : " + pWaitTime);
			ui_panel_req_loading l_pl = l_obj.GetComponent<ui_panel_req_loading>();
			if( null != l_pl ) {
				// The panel is kept in _pl_request_loding so web_pause_stop can finish it;
				// web_pause_start writes the same field, so only the latest of the two is
				// reachable.
				_pl_request_loding = l_pl;
				l_pl.fWaitTime = pWaitTime;
                l_pl._query_process = query_process;
                l_pl.start_panel();
			}
		}
	}
	
	public void request_req_button_lock(float pWaitTime, query_empty query_process)
	{
		// Button lock reuses the loading panel type but keeps its own field, so it is stopped
		// through stop_req_button_lock and not web_pause_stop.
		GameObject l_obj = singleton.create_ui(44000022, e_ui_anchor._e_top );
        if (null != l_obj)
		{
			Debug.Log("request_req_loading ------------------------show_title 1" + " , time : " + pWaitTime);
			ui_panel_req_loading l_pl = l_obj.GetComponent<ui_panel_req_loading>();
			if( null != l_pl ) {
				_pl_request_button_lock = l_pl;
				l_pl.fWaitTime = pWaitTime;
				l_pl._query_process = query_process;
				// Hiding the spinner object leaves an invisible blocker that only waits out
				// pWaitTime or a stop call.
				l_pl._trs_loaling.gameObject.SetActive(false);
				l_pl.start_panel();
			}
		}
	}

	public void stop_req_button_lock()
	{
		if( null != _pl_request_button_lock ) 
		{
			_pl_request_button_lock.finish_loading();
		}
	}

	
	public void web_pause_start( string _pid, float pWaitTime, query_string _time_out_callback )
	{
		// Same panel id as the button lock, but it stores a request id and a timeout callback that
		// takes a string instead of the plain process callback.
		GameObject l_obj = singleton.create_ui(44000022, e_ui_anchor._e_top );
		if( null != l_obj )
		{
			Debug.Log("request_req_loading ------------------------show_title 1");
			ui_panel_req_loading l_pl = l_obj.GetComponent<ui_panel_req_loading>();
			if( null != l_pl ) {
				_pl_request_loding = l_pl;
				l_pl._pid = _pid;
				l_pl.fWaitTime = pWaitTime;
				l_pl._time_out_callback = _time_out_callback;
				l_pl.start_panel();				
			}
		}
	}
	
	public void web_pause_stop()
	{
		if( null != _pl_request_loding ) 
		{
			_pl_request_loding.finish_loading();
		}
	}

	public void request_game_sel_turn()
	{
		GameObject l_obj = singleton.create_ui_by_path("prefabs/ui/panel/panel_sel_turn", e_ui_anchor._e_center);
		if( null != l_obj )
		{
			ui_panel_sel_turn l_pl = l_obj.GetComponent<ui_panel_sel_turn>();
		
			if( null != l_pl ) {
				l_pl.start_panel();
			}
			
		}
	}
	
	public void request_game_wait(query_empty p_query)
	{
		// The eco bar is asked to finish before the wait panel appears, as in
		// request_lobby_eco_bar.
		disappear_lobby_eco_bar();
		GameObject l_obj = singleton.create_ui_by_path("prefabs/ui/panel/panel_wait", e_ui_anchor._e_center);
		if( null != l_obj )
		{
			ui_panel_wait l_pl = l_obj.GetComponent<ui_panel_wait>();
		
			if( null != l_pl ) 
			{
				l_pl._query_result = p_query;
				l_pl.start_panel();
			}
		}
	}
	public void request_adjust_depth_of_lobby_main_ui(e_ui_anchor p_anchor, int p_depth)
	{
		// Only the left, right, top-left, top-right and bottom-right objects have their depth
		// changed, each only while its object exists; other anchors leave depths as they are.
		if( e_ui_anchor._e_free == p_anchor ) {
			
		}
		else if( p_anchor == e_ui_anchor._e_left ) {
			if( null == _obj_ui_left ) {
				return;
			}
			adjust_depth(_obj_ui_left.gameObject, p_depth);
		}
		else if( p_anchor == e_ui_anchor._e_right ) {
			if( null == _obj_ui_right ) {
				return;
			}
			adjust_depth(_obj_ui_right.gameObject, p_depth);
		}
		else if( p_anchor == e_ui_anchor._e_top ) {
			
		}
		else if( p_anchor == e_ui_anchor._e_bottom ) {
			
		}
		else if( p_anchor == e_ui_anchor._e_top_left ) {
			if( null == _obj_ui_top_left ) {
				return;
			}
			adjust_depth(_obj_ui_top_left.gameObject, p_depth);		
		}
		else if( p_anchor == e_ui_anchor._e_top_right ) {
			if( null == _obj_ui_top_right ) {
				return;
			}
			adjust_depth(_obj_ui_top_right.gameObject, p_depth);		
		}
		else if( p_anchor == e_ui_anchor._e_bottom_left ) {
			
		}
		else if( p_anchor == e_ui_anchor._e_bottom_right ) {
			if( null == _obj_ui_bottom_right ) {
				return;
			}
			adjust_depth(_obj_ui_bottom_right.gameObject, p_depth);		
		}
	}
	public void request_lobby_main_ui(e_ui_anchor p_anchor, int p_depth = -1)
	{
		// l_pl stays null for any anchor whose branch builds nothing, and then the final block
		// neither starts a panel nor fills a slot.
		GameObject l_obj = null;
		ui_panel_base l_pl = null;
		if( e_ui_anchor._e_free == p_anchor ) {
			
		}
		else if( p_anchor == e_ui_anchor._e_left ) {

			// The left panel has no existing-object check, so each call builds a new one and
			// overwrites _obj_ui_left.
			l_obj = singleton.create_ui(44000027, p_anchor);
			if( null != l_obj )
			{
				l_pl = l_obj.GetComponent<ui_panel_lobby_left>();
				_obj_ui_left = l_obj;
				// Stopping the named coroutine before starting it again leaves a single
				// disappear_left_ui timer running, restarted from zero.
				StopCoroutine("disappear_left_ui");
				StartCoroutine("disappear_left_ui");
			}
		}
		else if( p_anchor == e_ui_anchor._e_right ) {

		}
		else if( p_anchor == e_ui_anchor._e_top ) {

		}
		else if( p_anchor == e_ui_anchor._e_bottom ) {

		}
		else if( p_anchor == e_ui_anchor._e_top_left ) {
			// Top-left, top-right, bottom-left and bottom-right are built at most once: a held
			// object makes the call return before anything is created.
			if( null != _obj_ui_top_left ) {
				return;
			}
			l_obj = singleton.create_ui(44000028, p_anchor );
			if( null != l_obj )
			{
				l_pl = l_obj.GetComponent<ui_panel_lobby_top_left>();
				_obj_ui_top_left = l_obj;
			}
		}
		else if( p_anchor == e_ui_anchor._e_top_right ) {
			if( null != _obj_ui_top_right ) {
				return;
			}

			l_obj = singleton.create_ui(44000029, p_anchor );
			if( null != l_obj )
			{
				l_pl = l_obj.GetComponent<ui_panel_lobby_top_right>();
				_obj_ui_top_right = l_obj;
				StopCoroutine("disappear_topright_ui");
				StartCoroutine("disappear_topright_ui");
				// The top-right panel receives the caller's depth, which is -1 when the argument
				// is omitted.
				l_obj.GetComponent<ui_panel_lobby_top_right>()._depth = p_depth;
			}

		}
		else if( p_anchor == e_ui_anchor._e_bottom_left ) {
			if( null != _obj_ui_bottom_left ) {
				return;
			}
			l_obj = singleton.create_ui(44000030, p_anchor );
			if( null != l_obj )
			{
				l_pl = l_obj.GetComponent<ui_panel_lobby_bottom_left>();
				_obj_ui_bottom_left = l_obj;
			}
		}
		else if( p_anchor == e_ui_anchor._e_bottom_right ) {
			if( null != _obj_ui_bottom_right ) {
				return;
			}
			l_obj = singleton.create_ui(44000031, p_anchor );
			if( null != l_obj )
			{
				l_pl = l_obj.GetComponent<ui_panel_lobby_bottom_right>();
				_obj_ui_bottom_right = l_obj;
			}
		}
		
		if( null != l_pl ) {
			l_pl.start_panel();
			// The slot index is the anchor's enum value, so _lst_lobby_main needs a slot for every
			// anchor passed in, and a later panel for the same anchor replaces the earlier
			// reference.
			_lst_lobby_main[(int)p_anchor] = l_pl;
		}
	}
	
	public void active_lobby_main(bool p_val)
	{
		foreach(ui_panel_base l_pl in _lst_lobby_main)
		{
			if( null == l_pl ) {
				continue;
			}

			// SetActive is called only when the state would change; empty slots are skipped.
			if (l_pl.gameObject.activeSelf != p_val)
			{
				l_pl.gameObject.SetActive(p_val);
			}
		}
	}

	public void disappear_lobby_main_ui(e_ui_anchor p_anchor)
	{
		ui_panel_base l_pl = _lst_lobby_main[(int)p_anchor];
		if( null == l_pl ) {
			return;
		}
		
		// The slot is cleared after asking the panel to finish, so activation and start checks
		// stop counting it.
		l_pl.request_finish();
		_lst_lobby_main[(int)p_anchor] = null;
	}
	
	public void reset_text_main_ui(e_ui_anchor p_anchor)
	{
		ui_panel_base l_pl = _lst_lobby_main[(int)p_anchor];
		if( null == l_pl ) {
			return;
		}
		
		l_pl.reset_text();
	}
	
	/// <summary>
	/// Empty slots are ignored, so the result is true when every slot is empty and false as soon as
	/// one held panel has not reached m_b_start.
	/// </summary>
	public bool is_all_start_lobby_main()
	{
		foreach(ui_panel_base l_pl in _lst_lobby_main)
		{
			if( null == l_pl ) {
				continue;
			}
			
			if( false == l_pl.m_b_start ) {
				return false;
			}
		}
		
		return true;
	}
	
	public void set_active_lobby_main_ui(bool b_active)
	{
		// Shows or hides the lobby main UI without touching scene render objects or the team,
		// unlike set_active_lobby_main.
		if (b_active)
			singleton.request_lobby_main();
		else
			singleton.disappear_lobby_main();

		if( b_active ) {
			obj_control l_con = mgr_obj.singleton.get_self_control();
			if( null != l_con ) {

			}
		}
	}
	
	public void set_active_lobby_main_obj(bool b_active)
	{
		// Scene render objects follow the flag in every lobby type; the player's team is toggled
		// only in the 3D lobby and only when a self control exists.
		mgr_loader.singleton._db_scene.set_active_render_obj(b_active);
				
		if( mgr_gui.singleton._lobby_type == e_lobby_type.lobby_3d ) {
			obj_control l_con = mgr_obj.singleton.get_self_control();
			if( null != l_con ) {
				l_con.set_active_team(b_active);
			}
		}
	}
	
	public void set_active_lobby_main(bool b_active)
	{
		// Applies both halves in order: lobby UI first, then scene render objects, then the team
		// in the 3D lobby.
		if (b_active)
			singleton.request_lobby_main();
		else
			singleton.disappear_lobby_main();
		
		mgr_loader.singleton._db_scene.set_active_render_obj(b_active);
				
		if( mgr_gui.singleton._lobby_type == e_lobby_type.lobby_3d ) {
			obj_control l_con = mgr_obj.singleton.get_self_control();
			if( null != l_con ) {
				l_con.set_active_team(b_active);
			}
		}
	}
	
	public void load_main_scene_and_set_active_lobby_main()
	{
		set_active_lobby_main(true);
	}
	
	/// <summary>
	/// Skips when no scene database is loaded, whatever the lobby type.
	/// </summary>
	public void check_main_scene_and_set_active_lobby_main(bool p_active)
	{
		if (null == mgr_loader.singleton._db_scene)
		{
			return;
        }
        
		set_active_lobby_main(p_active);

	}
	
	public void query_scene__load_main_and_set_active_lobby_main(scene_info _info)
	{
		// The default scene is queried only when a loader exists, but the lobby is activated in
		// either case.
		if( null != mgr_loader.singleton ) {
			mgr_loader.singleton.query_def_scene( _info );
		}
		
		set_active_lobby_main(true);
	}
	
	public void set_lobby_2d()
	{
		set_active_lobby_main(true);
	}
	
	
	public void request_hud_bottom_left()
	{
		GameObject l_obj = singleton.create_ui_by_path("prefabs/ui/panel/panel_hud_bottom_left", e_ui_anchor._e_bottom_left );
		if( null != l_obj )
		{
            ui_panel_hud_bottom_left l_pl = l_obj.GetComponent<ui_panel_hud_bottom_left>();
			if( null != l_pl ) {
				l_pl.start_panel();
			}
		}
	}
	
	public void disappear_hud_bottom_left()
	{
		if( null == _pl_hud_bottom_left ) {
			return;
		}
		
		_pl_hud_bottom_left.request_finish();
	}
	
	
	public void push_stack(ui_panel_base p_panel)
	{
		// Panels are added at the end, and the end of the list is treated as the top of the stack.
		_lst_stack.Add(p_panel);
	}
	
	public ui_panel_base pop_stack()
	{
		int l_sz = _lst_stack.Count;
		// An empty stack returns null, which request_finish_current_panel treats as nothing to
		// close.
		if( 0 == l_sz ) {
			return null;
		}
		
		ui_panel_base l_pl = _lst_stack[l_sz-1];
		_lst_stack.Remove( l_pl );
		return l_pl;
	}
	
	public ui_panel_base get_last_panel()
	{
		int l_sz = _lst_stack.Count;
		if( 0 == l_sz ) {
			return null;
		}
		
		// Reads the top panel without removing it, unlike pop_stack.
		ui_panel_base l_pl = _lst_stack[l_sz-1];
		return l_pl;
	}
	
	public void remove_stack(ui_panel_base p_val)
	{
		_lst_stack.Remove( p_val );
	}
	
	public void clear_stack()
	{
		_lst_stack.Clear();
	}
	
	public void request_finish_current_panel()
	{
		
		// Taking the panel off the stack before finishing it means the stack no longer holds it
		// when request_finish runs.
		ui_panel_base l_pl_base = pop_stack();
		if( null != l_pl_base ) {
			l_pl_base.request_finish();
		}
	}
	
	public GameObject request_top_layer(int p_layer)
	{
		// The new background panel is set to the requested layer and all its NGUI depths are
		// raised by 30 through NGUITools.AdjustDepth.
		int l_depth = 30;
		GameObject l_obj = create_ui_by_path( "res_ui_base/panel/panel_bg", e_ui_anchor._e_center );
		l_obj.layer = p_layer;
		NGUITools.AdjustDepth( l_obj.gameObject, l_depth );
		return l_obj;
	}
	
	public void finish_top_layer()
	{
		// Destroys whatever _ui_top_layer holds; request_top_layer returns its object to the
		// caller and does not write this field.
		DestroyObject(_ui_top_layer);
	}
	
	public ui_char_info_3d request_char_info_3d(GameObject p_parent)
	{
		GameObject l_obj = null;

		// Always built under the 3D UI anchor m_ui_3d_anchor, whatever parent is passed.
		l_obj = singleton.create_ui(44000032, m_ui_3d_anchor);
		ui_char_info_3d l_pl = null;
		if( null != l_obj ) 
		{

			l_pl = l_obj.GetComponent<ui_char_info_3d>();
		}

		return l_pl;
	}

	public ui_char_info request_char_info(GameObject p_parent)
	{
		GameObject l_obj = null;

		// With a parent the info widget is built under it, otherwise at the centre anchor; the
		// result is null when creation or the component lookup fails.
		if( null != p_parent ) 
		{
			l_obj = singleton.create_ui(44000033, p_parent );
		}
		else 
		{
			l_obj = singleton.create_ui(44000033, e_ui_anchor._e_center );
		}
		ui_char_info l_pl = null;
		if( null != l_obj ) 
		{

			l_pl = l_obj.GetComponent<ui_char_info>();
		}

		return l_pl;
	}

	public ui_damage request_damage(GameObject p_parent)
	{
		// Returns null while the damage option is off; update_opt_graphic clears _b_opt_damage
		// when the stored "demage2" value is 1.
		if( false == singleton._b_opt_demage ) 
		{
			return null;
		}
		
		GameObject l_obj = null;
		if( null != p_parent ) 
		{
			// A cached prefab in _pf_ui_damage is preferred over loading by path, and the parent,
			// when given, replaces the centre anchor, giving four ways to build the same widget.
			if( null != _pf_ui_damage) 
			{
				l_obj = create_ui_by_prefabs( _pf_ui_damage, p_parent );
			}
			else 
			{
				l_obj = create_ui_by_path("prefabs/ui/char/ui_damage", p_parent );
			}
		}
		else 
		{
			if( null != _pf_ui_damage) 
			{
				l_obj = create_ui_by_prefabs( _pf_ui_damage, e_ui_anchor._e_center );
			}
			else 
			{
				l_obj = singleton.create_ui_by_path("prefabs/ui/char/ui_damage", e_ui_anchor._e_center );
			}
		}
		
		ui_damage l_pl = null;
		if( null != l_obj ) 
		{
			l_pl = l_obj.GetComponent<ui_damage>();
		}
		
		return l_pl;
	}

	/// <summary>
	/// Mirrors request_damage with the critical prefab and path, and is gated by the same damage
	/// option.
	/// </summary>
	public ui_damage request_critical(GameObject p_parent)
	{
		if( false == singleton._b_opt_demage ) 
		{
			return null;
		}
		GameObject l_obj = null;
		if( null != p_parent ) 
		{
			if( null != _pf_ui_critical) 
			{
				l_obj = create_ui_by_prefabs( _pf_ui_critical, p_parent );
			}
			else {

				l_obj = singleton.create_ui_by_path("prefabs/ui/char/ui_critical", p_parent );
			}
		}
		else 
		{
			if( null != _pf_ui_critical) 
			{
				l_obj = create_ui_by_prefabs( _pf_ui_critical, e_ui_anchor._e_center );
			}
			else 
			{
				l_obj = singleton.create_ui_by_path("prefabs/ui/char/ui_critical", e_ui_anchor._e_center );
			}
		}
		
		ui_damage l_pl = null;
		if( null != l_obj ) 
		{
			// The critical widget is read through the same ui_damage component type as normal
			// damage.
			l_pl = l_obj.GetComponent<ui_damage>();
		}
		
		return l_pl;
	}
	
	public ui_pos_marker request_pos_marker()
	{
		GameObject l_obj = singleton.create_ui_by_path("prefabs/ui/char/npc_marker", e_ui_anchor._e_center );
		ui_pos_marker l_pl = null;
		if( null != l_obj ) 
		{
			l_pl = l_obj.GetComponent<ui_pos_marker>();
		}
		
		return l_pl;
	}
	
	public void request_punch_ui()
	{
		mgr_rule l_mgr_rule = mgr_loader.singleton._mgr_rule;
		if( null == l_mgr_rule ) {
			return;
		}
	}
	
	public void add_hud(ui_hud p_ui )
	{
		// The queue holds each HUD once, so adding it several times before update_hud still gives
		// one refresh.
		if( _lst_update_hud.Contains(p_ui) ) {
			return;
		}
		
		_lst_update_hud.Add( p_ui );
	}
	
	public void update_hud()
	{
		// Entries that now compare as null, such as destroyed Unity objects, are skipped.
		foreach( ui_hud l_ui in _lst_update_hud )
		{
			if( null == l_ui ) {
				continue;
			}
			
			l_ui.update_ui();
		}
		
		// The queue is emptied after each pass, so a HUD must be added again to be refreshed on
		// the next call.
		_lst_update_hud.Clear();
	}

    
	public ui_panel_base request_lobby_qt_shop()
	{
        GameObject l_obj = singleton.create_ui_by_path("prefabs/ui/quest/panel_qt_shop", e_ui_anchor._e_top );
        if (null != l_obj)
        {
            Debug.Log("request_lobby_qt_shop ------------------------");
            ui_panel_qt_shop l_pl = l_obj.GetComponent<ui_panel_qt_shop>();
			if( null != l_pl ) {
				l_pl.start_panel();
				// The shop panel is returned only after it has started; null is returned when
				// creation or the component lookup fails.
				return l_pl;
			}
		}

		return null;
	}

	public ui_panel_tuto_index request_tuto_ui()
	{
        GameObject l_obj = singleton.create_ui(44000043, e_ui_anchor._e_center);
        if (null != l_obj)
		{
			Debug.Log("request_tuto_ui ------------------------");
			ui_panel_tuto_index l_pl = l_obj.GetComponent<ui_panel_tuto_index>();
			if( null != l_pl ) {
				l_pl.start_panel();

				// The tutorial index panel is kept in _pl_tut_index after starting, and also
				// returned.
				_pl_tut_index = l_pl;
				
				return l_pl;
			}
		}

		return null;
	}	
	
	public void setactive_uiobjCam( bool p_val )
	{
		if( null != _ui_object_camera )
		{
			_ui_object_camera.gameObject.SetActive(p_val);
			Debug.Log("setactive_uiobjCam : " + p_val);
		}
	}


	public void setfocus_uiobjCam( float p_val )
	{
		if( null != _ui_object_camera )
		{
			// Only the vertical offset varies; x stays 0 and z 10, so a value of 1.5 places the
			// camera at (0, 1.5, 10) in its parent's space.
			_ui_object_camera.gameObject.transform.localPosition = new Vector3(0,p_val,10);
		}
	}
	
	public void set_ui_objCam( obj_container p_con )
	{
		if( null == _ui_object_camera ) {
			return;
		}


		info_avatar l_info = p_con.get_info_avatar();
		// A container without avatar info leaves the camera where it is.
		if( null == l_info ) 
		{

			return;
		}

		// Position is copied as a local position but rotation as a world rotation, both from the
		// container's portrait transform, and then its preview field of view is applied.
		_ui_object_camera.transform.localPosition = p_con.get_preview_portrait_tf().localPosition;
		_ui_object_camera.transform.rotation = p_con.get_preview_portrait_tf().rotation;
		_ui_object_camera.fieldOfView = p_con.get_preview_fov();
	}

	public void update_opt_graphic() {
		// Only the first stored graphic level equal to 1 is logged; a value of 1 under a "...2"
		// key turns the matching option off, and a missing key reads as 0, so every option
		// defaults to on.
		if( PlayerPrefs.GetInt("graphic1", 0) == 1) {
			Debug.Log("graghic 1");
		}
		else if( PlayerPrefs.GetInt("graphic2", 0) == 1) {
			Debug.Log("graghic 2");
		}
		else {
			Debug.Log("graghic 3");
		}

		if( PlayerPrefs.GetInt("effect2", 0) == 1) {
			_b_opt_effect = false;
			Debug.Log("graphic effect off");
		}
		else {
			_b_opt_effect = true;
			Debug.Log("graphic effect on");
		}

		if( PlayerPrefs.GetInt("window2", 0) == 1) {
			_b_opt_scrffect = false;
			Debug.Log("graphic screen effect off");
		}
		else {
			_b_opt_scrffect = true;
			Debug.Log("graphic screen effect on");
		}

		// The damage flag set here decides whether request_damage and request_critical build
		// anything.
		if( PlayerPrefs.GetInt("demage2", 0) == 1) {
			_b_opt_demage = false;
			Debug.Log("graphic demage off");
		}
		else {
			_b_opt_demage = true;
			Debug.Log("graphic demage on");
		}

		if( PlayerPrefs.GetInt("hp2", 0) == 1) {
			_b_opt_hp = false;
			Debug.Log("graphic hp off");
		}
		else {
			_b_opt_hp = true;
			Debug.Log("graphic hp on");
		}

		if( PlayerPrefs.GetInt("buff2", 0) == 1) {
			_b_opt_buff_icn = false;
			Debug.Log("graphic buff off");
		}
		else {
			_b_opt_buff_icn = true;
			Debug.Log("graphic buff on");
		}
	}

	public void update_opt_sound() {
		// Each sound key stored as 1 mutes its channel on the sound manager; any other value or a
		// missing key unmutes it.
		if( PlayerPrefs.GetInt("backsound2", 0) == 1) {
			mgr_sound.singleton.muteBgMusic = true;
			Debug.Log("bg mute on");
		}
		else {
			mgr_sound.singleton.muteBgMusic = false;
			Debug.Log("bg mute off");
		}
		
		if( PlayerPrefs.GetInt("effectsound2", 0) == 1) {
			mgr_sound.singleton.muteSfx = true;
			Debug.Log("bg mute Sfx on");
		}
		else {
			mgr_sound.singleton.muteSfx = false;
			Debug.Log("bg mute Sfx off");
		}
		
		if( PlayerPrefs.GetInt("character2", 0) == 1) {
			mgr_sound.singleton.muteCharSnd = true;
			Debug.Log("bg mute char on");
		}
		else {
			mgr_sound.singleton.muteCharSnd = false;
			Debug.Log("bg mute char off");
		}
	}

	public void update_opt_alarm() {
		
		// The alarm is on only when "tora_alarm" is stored as 1 and off otherwise, including when
		// the key is missing.
		if( PlayerPrefs.GetInt("tora_alarm", 0) == 1) {
			singleton._b_opt_alarm = true;
		}
		else {
			singleton._b_opt_alarm = false;
		}
	}

	public string getRewardImage(string str_rewardtype )
	{
		string img_name = string.Empty;
		
		// Matching is exact and case-sensitive; a type not listed, such as "coin", returns an
		// empty string, and GOLD shares its sprite with COIN as STAMINA does with ENERGY.
		switch(str_rewardtype)
		{
		case "CASH":
			img_name = "sp_ruby_icon";	
			break;
		case "GOLD":
		case "COIN":
			img_name = "sp_coin_icon";
			break;
		case "STAMINA":	
		case "ENERGY":
			img_name = "ui_energyBall_icon";
			break;
		case "EXP":
			img_name = "ui_expUp_icon";
			break;
		case "PP":
			img_name = "point_pvp";
			break;
		case "CP":
			img_name = "point_crusader";
			break;
		case "TP":
			img_name = "point_tpvp";
			break;
		case "PASS_TICKET":
			img_name = "sp_Passticket_icon";
			break;
		}

		return img_name;
	}

	public string getCostImage(string str_costtype )
	{
		string img_name = string.Empty;
		switch(str_costtype)
		{
		case "CASH":
			img_name = "sp_ruby_icon";
			break;
		case "GOLD":
		case "COIN":
			img_name = "sp_coin_icon";
			break;
		// ENERGY as a cost uses a different sprite from ENERGY as a reward in getRewardImage.
		case "ENERGY":
			img_name = "sp_energyBall_honor";
			break;
		case "IAP-G-KR":
			img_name = "sp_cashwon_icon";
			break;
		case "IAP-G-GLOBAL":
			img_name = "dollar_icon";
			break;
		case "BP":
			img_name = "sp_Salesymbol";
			break;
		}

		return img_name;
	}

	public bool ValidPay(string p_costtype, uint p_cost)
	{
		bool result = false;
		// Each listed type compares the matching user balance with the cost, so 500 coins against
		// a cost of 500 passes and 499 fails; FREE always passes and any unlisted type returns
		// false.
		switch(p_costtype)
		{
		case "CASH":
			if(web.singleton._user_info._cash >= p_cost)
			{
				result = true;
			}
			break;
		case "GOLD":
			if(web.singleton._user_info._coin>=p_cost)
			{
				result = true;
			}
			break;
		case "COIN":
			if(web.singleton._user_info._coin >= p_cost)
			{
				result = true;
			}
			break;
		case "HONOR":
			if(web.singleton._user_info._honor >= p_cost)
			{
				result = true;
			}
			break;
		case "BP":
			// BP is read from the player's mode coins and the cost is widened to long for the
			// comparison.
			if(web.singleton._user_info._st_player._st_mode_coin._BP >= (long)p_cost)
			{
				result = true;
			}
			break;
		case "FREE":
			result = true;
			break;
		}

		return result;
	}

	public string get_str_costtype(string p_costtype)
	{
		string str_name = string.Empty;
		// Names come from the localized coding string table, with GOLD and COIN sharing one entry;
		// an unlisted type returns an empty string.
		switch(p_costtype)
		{
		case "CASH":
			str_name = table_coding_string.singleton.get_coding_string(e_coding_string.CASH);
			break;
		case "GOLD":
		case "COIN":
			str_name = table_coding_string.singleton.get_coding_string(e_coding_string.COIN);
			break;
		case "HONOR":
			str_name = table_coding_string.singleton.get_coding_string(e_coding_string.HONOR);
			break;
		case "BP":
			str_name = table_coding_string.singleton.get_coding_string(e_coding_string.BLESS_POINT_TEXT);
			break;
		case "PP":
			str_name = table_coding_string.singleton.get_coding_string(e_coding_string.PVP_POINT_TEXT);
			break;           
		case "TP":
			str_name = table_coding_string.singleton.get_coding_string(e_coding_string.TEAM_PVP_POINT_TEXT);
			break;
		case "CP":
			str_name = table_coding_string.singleton.get_coding_string(e_coding_string.CRUSADER_POINT_TEXT);
			break;
		case "STAMINA":
			str_name = table_coding_string.singleton.get_coding_string(e_coding_string.STAMINA);
			break;
		}

		return str_name;
	}

}
