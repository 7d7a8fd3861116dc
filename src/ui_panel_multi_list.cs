/*
 * Shows a paged list of battle-zone rooms and lets the player refresh it, create a room or return
 * to the lobby. After the opening tween, start() requests the room list. update_list rebuilds one
 * row per entry in mgr_msg_process._dic_list_room under the grid, then sets m_b_update so that
 * Update lays the grid out over the next frames. Refreshes are throttled by a hold timer.
 * request_finish clears the cached room data and unregisters the panel from mgr_gui.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_panel_multi_list : ui_panel_base {
    public int m_page = 0;
    public int m_total_page = 0;

    /// <summary>
    /// Set by update_list and start_coroutine. Update then calls update_grid on consecutive frames
    /// until m_update_count exceeds m_limit_update_count. With the default limit of 1 the grid is
    /// laid out on two frames: count 1 is not above 1, count 2 is, which resets both fields.
    /// </summary>
    public bool m_b_update = false;
    public int m_update_count = 0;
    public int m_limit_update_count = 1;

    public UIGrid m_ui_grid = null;
    public UIScrollView m_drag_panel = null;
    public ui_list_multi_pre_next m_lst_pre_next = null;

    /// <summary>
    /// Throttle for on_refresh_zone_list: while m_b_holding is true, refresh calls are ignored.
    /// Update adds Time.deltaTime to m_time and clears the flag once m_holding_time seconds (3 by
    /// default) have passed.
    /// </summary>
    public float m_time = 0.0f;
    public float m_holding_time = 3.0f;
    public bool m_b_holding = false;

    public UILabel m_lbl_room_make = null;
    public UILabel m_lbl_all_view = null;
    public UILabel m_lbl_pre = null;
    public UILabel m_lbl_next = null;

    /// <summary>
    /// Rows made by create_list_pvp; remove_list_pvp destroys their GameObjects and empties this
    /// list before each rebuild or refresh.
    /// </summary>
    public List<ui_list_pvp> m_lst_pvp = new List<ui_list_pvp>();

    /// <summary>
    /// World sent by on_refresh_zone_list; start() sends its first request for world -1 directly
    /// instead.
    /// </summary>
    public int m_sel_world = -1;

    public override string type() {
        return "pl_multi_list";
    }

    void Awake() {
    }
        
	// Use this for initialization
    void Start() { 
    }
	
	// Update is called once per frame
    void Update() {
        if( m_b_update ) {
            update_grid();

            ++m_update_count;
            if( m_update_count > m_limit_update_count ) {
                m_update_count = 0;
                m_b_update = false;
            }
        }

        if( !m_b_holding ) {
            return;
        }

        m_time += Time.deltaTime;
        if( m_time >= m_holding_time ) {
            m_time = 0.0f;
            m_b_holding = false;
        }
    }

    void enter_individual_mission() {        
    }

    void on_create_room() {
        mgr_gui.singleton.request_lobby_create_room();
    }

    void on_btn_back() {
    }
    
    //출력 코루틴 시작
    public void start_coroutine() {
        m_b_update = true;        
    }
    
	public void send_zone_list_req_by_world(int p_world, int p_page ) {
		mgr_wrap_net.singleton.send_zone_list_req(p_world,p_page);
    }

    // 전투존 목록 서버 패킷보냄
    public void on_refresh_zone_list( ) {        
        // Drops the call during the hold window, so repeated presses send at most one request
        // every m_holding_time seconds. Old rows are destroyed right away, before the reply
        // arrives.
        if( m_b_holding ) {
            return;
        }

        m_b_holding = true;
        m_time = 0.0f;
        remove_list_pvp();

        // A refresh always asks for page 0 of the selected world.
        mgr_wrap_net.singleton.send_zone_list_req(m_sel_world,0);
    }

    public void on_matched_join_req() {
    }

    /// <summary>
    /// Instantiates one row prefab under p_parent and resets its local transform so the grid alone
    /// decides placement. It copies the parent's layer so the row renders with the panel's camera.
    /// The returned component is added to m_lst_pvp even when the prefab has none, so the list can
    /// hold nulls.
    /// </summary>
    public ui_list_pvp create_list_pvp(room_info p_room_info, GameObject p_parent) {
        GameObject obj_lst_pvp = GameObject.Instantiate(mgr_resource.singleton.Load("ui", "prefabs/ui/list/pf_lst_pvp")) as GameObject;

        if (null != obj_lst_pvp && null != p_parent) {
            Transform trs_lst_pvp = obj_lst_pvp.transform;
            trs_lst_pvp.parent = p_parent.transform;

            trs_lst_pvp.localPosition = Vector3.zero;
            trs_lst_pvp.localRotation = Quaternion.identity;
            trs_lst_pvp.localScale = Vector3.one;

            obj_lst_pvp.layer = p_parent.layer;         // 중요!!!
        }

        ui_list_pvp lst_pvp = obj_lst_pvp.GetComponent<ui_list_pvp>();
        if (null != lst_pvp) {
            lst_pvp.update_room_info(p_room_info);
        }

        m_lst_pvp.Add(lst_pvp);

        return lst_pvp;
    }

    public void remove_list_pvp() {
        // Null entries are skipped, so rows without a component or already destroyed do not stop
        // the cleanup.
        foreach (ui_list_pvp item in m_lst_pvp) {
            if (null == item) {
                continue;
            }
            DestroyObject(item.gameObject);
        }
        m_lst_pvp.Clear();
    }

    /// <summary>
    /// Repositions the rows, snaps the scroll view back to its start, then hides the _e_processing
    /// message.
    /// </summary>
    public void update_grid() {
        if (null != m_ui_grid) {
            m_ui_grid.Reposition();
        }

        if (m_drag_panel != null) {
            m_drag_panel.ResetPosition();
        }        
        mgr_gui.singleton.hide_type_msg( e_ui_msg_type._e_processing );
    }
    
    public void update_list() {
        // Old rows are destroyed first, even when there is no grid to refill.
        remove_list_pvp();

        Debug.Log( "ui_panel_pvp : update_list" );

        if( null == m_ui_grid ) {
            return;
        }
        Debug.Log( "ui_panel_pvp : update_list" );

        foreach( KeyValuePair<int, room_info> pair in mgr_msg_process.singleton._dic_list_room ) {
            room_info room_info = pair.Value;

            ui_list_pvp lst_pvp = create_list_pvp( room_info, m_ui_grid.gameObject );
            if( null == lst_pvp ) {
                continue;
            }
        }

        // Paging info is recalculated only after all rows exist.
        if( null != m_lst_pre_next ) {
            m_lst_pre_next.calc_info();
        }

        // Layout is deferred to Update rather than done here.
        m_b_update = true;
    }

    /// <summary>
    /// Fills the room dictionary with ten catch-flag zones, ids 0 to 9 with zero players, and
    /// rebuilds the list from them without any server request.
    /// </summary>
    public void update_list_test() {
		for(int i = 0; i < 10; ++i) {			
            qualalio.st_zone zone = new qualalio.st_zone();
			zone._zone_id = i;
			zone._cur_pc_count = 0;
			e_zone_mode p_zone_mode = e_zone_mode.e_team_catch_flag;
			mgr_msg_process.singleton.add_room_info( zone._zone_id, zone, p_zone_mode );
		}

        update_list();
    }    
    
    public void on_exit() {
        mgr_gui.singleton.request_lobby_main();
        request_finish();
    }    

    /// <summary>
    /// Registers this panel with mgr_gui and sets a net-query callback that closes it. Then writes
    /// the localized labels and plays the opening tween: alpha 0 to 1 and Y scale 0 to 1, with the
    /// scale tween calling start when done.
    /// </summary>
    public override void start_panel() {
        mgr_gui.singleton._pl_multi_list = this;
        mgr_msg_process.singleton._query_net = new query_empty(this.request_finish);

        if( null != m_lbl_all_view ) {
            m_lbl_all_view.text = table_string.singleton.get_string_by_keyname( "txt_all_view" );
        }
        if( null != m_lbl_room_make ) {
            m_lbl_room_make.text = table_string.singleton.get_string_by_keyname( "txt_room_make" );
        }
        if( null != m_lbl_pre ) {
            m_lbl_pre.text = table_string.singleton.get_string_by_keyname( "txt_back" );
        }
        if( null != m_lbl_next ) {
            m_lbl_next.text = table_string.singleton.get_string_by_keyname( "txt_next" );
        }

        if( null == m_tw_end_alpha ) {
            this.finish();
            return;
        }
        if( null == m_tw_start_scale ) {
            this.finish();
            return;
        }

        m_tw_end_alpha.from = 0.0f;
        m_tw_end_alpha.to = 1.0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_start_scale.eventReceiver = gameObject;
        m_tw_start_scale.callWhenFinished = "start";
        m_tw_start_scale.from.x = 1.0f;
        m_tw_start_scale.from.y = 0.0f;
        m_tw_start_scale.from.z = 1.0f;
        m_tw_start_scale.to.x = 1.0f;
        m_tw_start_scale.to.y = 1.0f;
        m_tw_start_scale.to.z = 1.0f;
        m_tw_start_scale.ResetToBeginning();
        m_tw_start_scale.enabled = true;
    }

    /// <summary>
    /// Cached rooms and the mgr_gui reference are cleared before the base close sequence runs.
    /// </summary>
    public override void request_finish() {
        mgr_msg_process.singleton.remove_room_info();
        mgr_gui.singleton._pl_multi_list = null;
        base.request_finish();
    }

	/// <summary>
	/// Reverse of the opening: fades out and squashes Y to 0.01, with finish called by name when
	/// the scale tween ends; the lobby eco bar is hidden at once.
	/// </summary>
	public override void end_panel() {
        if( null == m_tw_end_alpha ) {
            this.finish();
            return;
        }
        if( null == m_tw_start_scale ) {
            this.finish();
            return;
        }

        m_tw_end_alpha.from = 1.0f;
        m_tw_end_alpha.to = 0.0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_start_scale.eventReceiver = gameObject;
        m_tw_start_scale.callWhenFinished = "finish";
        m_tw_start_scale.from.x = 1.0f;
        m_tw_start_scale.from.y = 1.0f;
        m_tw_start_scale.from.z = 1.0f;
        m_tw_start_scale.to.x = 1.0f;
        m_tw_start_scale.to.y = 0.01f;
        m_tw_start_scale.to.z = 1.0f;
        m_tw_start_scale.ResetToBeginning();
        m_tw_start_scale.enabled = true;

		mgr_gui.singleton.disappear_lobby_eco_bar();
    }

    /// <summary>
    /// Runs when the opening tween ends: requests page 0 for world -1 and shows the lobby eco bar,
    /// whose back action is on_exit.
    /// </summary>
    public override void start() {
		mgr_wrap_net.singleton.send_zone_list_req(-1,0);
		mgr_gui.singleton.request_lobby_eco_bar( new query_empty( on_exit ) );
		base.start();
    }

    public override void finish() {
        base.finish();
    }
}
