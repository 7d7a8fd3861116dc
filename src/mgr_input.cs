/*
 * Mouse and touch input for the scene, run as a single MonoBehaviour that other managers reach
 * through mgr_input.singleton. Each Update first applies any lock requested through
 * set_lock_control. On a left press it raycasts from the main camera and, depending on the layer
 * hit, clicks a helper object, selects a friendly or enemy unit, or records a ground point. While
 * the button is held it measures drag distance to drive the attack-ready sprite, and on release it
 * fires the attack or applies a target or move order. The picking methods write shared state
 * (_e_sel_type, _con_sel_drag, _layer_hit, _v_hit) that later steps and check_char/check_help
 * read, so a raycast has to run before that state is used.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Awake stores the instance as the singleton. Start turns layer names into indices, so the picking
/// masks are only meaningful after Start has run.
/// </summary>
public class mgr_input : MonoBehaviour {
    /// <summary>
    /// Formation data for the select-all group. request_move_select_all places it at the clicked
    /// point and reads one slot transform per list index.
    /// </summary>
    public obj_pos_data _pos_data              = null;
    /// <summary>
    /// Formation data that follows the leader. follow_leader_pos_data copies the selected unit's
    /// pose into it, and calc_dist_pos_data_leader reads a slot from it by the unit's avatar slot
    /// index.
    /// </summary>
    public obj_pos_data _pos_data_leader       = null;

    /// <summary>
    /// Set by request_delay_select and cleared by process_delay_select once _t_delay_select seconds
    /// have accumulated.
    /// </summary>
    public bool _delay_select                  = false;
    /// <summary>
    /// Units gathered by select-all. Each unit has its mark turned on when it is added, and
    /// is_select_all treats any non-empty list as an active group.
    /// </summary>
    public List<obj_container> _lst_sel_all    = new List<obj_container>();

    /// <summary>
    /// Length of the delay window in seconds. With 1.0 the flag clears on the first frame where the
    /// summed deltaTime goes strictly past 1.0, which is about 60 frames at a steady 60 fps.
    /// </summary>
    public float _t_delay_select               = 1.0f;

    public float _orb_x_min_limit_angle = 15.0f;
    public float _orb_x_max_limit_angle = 10.0f;
    public float _orb_y_limit_angle = 13.0f;

    public float _orb_zoom_min = 0.4f;
    public float _orb_zoom_max = 0.3f;

    /// <summary>
    /// Running total of deltaTime inside the current delay window.
    /// </summary>
    float _t_cur_delay_select                  = 0.0f;

    obj_container _con_inter_sel               = null;

    // for Heroshadow distortion boss
    public Camera _camera_main_effect = null;

    /// <summary>
    /// Pointer y from the previous drag frame, so each frame's vertical delta can be measured.
    /// </summary>
    float _prev_pos_y = 0;

    // lock를 걸면 입력을 무시한다.
    public bool _lock                          = false;
    /// <summary>
    /// A lock change is deferred. set_lock_control stores the value here, and the next Update
    /// copies it into _lock and then returns. The frame in which the lock changes therefore handles
    /// no other input.
    /// </summary>
    public bool _request_lock                  = false;
    public bool _request_lock_val              = false;

    /// <summary>
    /// When true, process_pick_helper returns false at once. This is the only path Update still
    /// uses while _lock is set.
    /// </summary>
    public bool _lock_helper                   = false;
    public bool _lock_pick                     = false;

    public bool _b_enable_pick                 = false;

    /// <summary>
    /// Set through set_orbit. While true, raycast_ground returns false, release actions are
    /// skipped, and select_player moves the selection marker instead of marking the unit.
    /// </summary>
    public bool _b_orbit                       = false;

    /// <summary>
    /// True from a left press until the left release. It enables the per-frame drag tracking in
    /// Update.
    /// </summary>
    public bool _b_down                        = false;
    public bool _b_rdown                       = false;
    /// <summary>
    /// Only true inside the press block of Update, which sets it on a second press within 0.5 s and
    /// clears it before the block ends.
    /// </summary>
    public bool _b_doubleclick                 = false;
    /// <summary>
    /// Set once the pointer has moved more than 3 pixels from the press point. On release with a
    /// HUD present it triggers mgr_ingame's Attack and is cleared.
    /// </summary>
    public bool _b_dragclick                   = false;
    public bool _b_dragclickinHeroInfo         = false;
    public bool _b_movehero                    = false;

    public bool _b_follow_cam                  = false;

    /// <summary>
    /// Lobby camera slot id of the friend most recently selected by process_pick.
    /// </summary>
    int _double_char_id                        = 0;
    public bool _prod_skill_lock               = false;

    /// <summary>
    /// True means the next drag that starts will play the arrow-pull sound. It is cleared when the
    /// sound plays and set again by the release attack, so the sound plays once per drag.
    /// </summary>
    bool _b_arrow_full = true;

    public bool _b_actionani = false;
    /// <summary>
    /// Gates the release actions in Update and the camera follow in select_player. A lock change, a
    /// friend pick on press and every left release clear it.
    /// </summary>
    public bool _b_view_sel_line = false;
    public bool _b_ui_click = false;

    public aniheroCamera obj_aniheroCamera;

    /// <summary>
    /// Outcome of the last pick. _e_none stays when the ray misses or a character hit has no
    /// obj_container or no friend/enemy relation.
    /// </summary>
    enum e_sel_type
    { _e_none = 0, _e_friend, _e_enemy, _e_helper, _e_ground }

    e_sel_type _e_sel_type = e_sel_type._e_none;

    /// <summary>
    /// Layer indices stay -1 until Start fills them in. NameToLayer also returns -1 for an unknown
    /// name, and in C# 1 &lt;&lt; -1 yields the bit for layer 31.
    /// </summary>
    int _layer_ui_2d = -1;
    int _layer_ui_3d = -1;
    int _layer_movable = -1;
    int _layer_trigger = -1;
    int _layer_skin = -1;
    int _layer_skill = -1;
    int _layer_helper = -1;
    int _layer_char = -1;

    int _layer_ground = -1;
    int _layer_ground_skin = -1;
    int _layer_effect = -1;
    int _layer_wall = -1;
    int _layer_sensor = -1;
    int _layer_enemy = -1;

    int _layer_portrait_0 = -1;
    int _layer_portrait_1 = -1;
    int _layer_portrait_2 = -1;
    int _layer_load = -1;

    int _layer_effect_skin = -1;
    int _layer_ui_top = -1;
    int _layer_alpha_skin = -1;
    int _layer_ui_eff = -1;
    int _layer_ui_pd = -1;

    /// <summary>
    /// Layer of the last raycast hit. check_char and check_help compare against this, not against
    /// the object passed to them.
    /// </summary>
    int _layer_hit = -1;

    /// <summary>
    /// World point of the last raycast hit. It is the destination for select-all moves.
    /// </summary>
    public Vector3 _v_hit = Vector3.zero;

    /// <summary>
    /// Screen position at the left press. Drag distance and direction are measured from it.
    /// </summary>
    Vector3 _v_mouseInitPos = Vector3.zero;

    //-------------------------------------
    public Camera _main_camera   = null;
    public Camera _figure_camera = null;
    public Camera _item_camera   = null;

    public Light  _light_main          = null;
    public Light  _light_figure_mode   = null;
    public Light  _light_dialog        = null;

    public Transform _tf_light_main    = null;
    public Transform _tf_cam_main      = null;

    private static mgr_input m_singleton;

    // 선택된 대상.
    public obj_container _con_seleted       = null;

    // Enemy 선택된 대상
    public obj_container _con_selected_enemy = null;


    // Drag 된 객체.
    public obj_container  _con_sel_drag   = null;

    /// <summary>
    /// Select-line helper. process_pick_inter_drag finishes its line between two objects,
    /// reset_selected hides it, and select_player places its player object while orbiting.
    /// </summary>
    public obj_sel_line _select_line  = null;    

    Vector3 _v_old  = Vector3.zero;
    /// <summary>
    /// Scratch vector that select_player uses to compute the marker position.
    /// </summary>
    Vector3 _v_temp = Vector3.zero;

    /// <summary>
    /// Time of the last left press that did not complete a double click. It is set to -1 after a
    /// double click, so the next press always starts a new window.
    /// </summary>
    float doubleClickStart               = 0.0f;
    /// <summary>
    /// Time at which the current drag crossed the 3-pixel threshold.
    /// </summary>
    float dragClickStart = 0.0f;

    public bool    _b_first_select = false;


    Camera _save_cam          = null;

    //-------------------------------------

    

    public void process_delay_select() {
        // Meant to be called once per frame. It does nothing unless a delay window is open.
        if( !_delay_select ) {
            return;
        }

        _t_cur_delay_select += Time.deltaTime;

        // The comparison is strict, so the window ends only once the accumulated time passes the
        // limit. The timer is zeroed so the next request starts clean.
        if( _t_cur_delay_select > _t_delay_select ) {
            _t_cur_delay_select = 0.0f;

            _delay_select = false;
        }
    }

    //-------------------------------------- Select All을 하면 선택된 객체들이 이 리스트에 등록.
    public void add_con_to_lst_select_all( obj_container p_con) {
        // A null unit is ignored. Duplicates are not checked, so adding the same unit twice lists
        // it twice.
        if( p_con == null ) {
            return;
        }

        p_con.active_sel_all_mark( true );

        _lst_sel_all.Add( p_con );
    }

    public void clear_lst_select_all() {
        // Marks are switched off before the list is cleared, because after clearing the list no
        // longer reaches those units.
        active_select_all_mark( false );

        _lst_sel_all.Clear();
    }

    public void active_select_all_mark( bool p_val ) {
        // Null entries are skipped. Each remaining entry gets the same mark state.
        for( int i=0; i<_lst_sel_all.Count; i++ ) {
            obj_container obj = _lst_sel_all[ i ];

            if( null == obj ) {
                continue;
            }

            obj.active_sel_all_mark( p_val );
        }
    }

    public bool is_delay_select() {
        return _delay_select;
    }

    public bool is_select_all() {
        // Count is never negative, so this is simply a test for an empty list.
        if( _lst_sel_all.Count <= 0 ) {
            return false;
        }

        return true;
    }

    public void request_move_select_all() {
        Debug.Log("--------------> request_move_select_all()");

        // Indexes entry 0, so the list must be non-empty; Update calls this only after
        // is_select_all. The facing direction runs from the first unit to the hit point, with y
        // then replaced by the hit's y. For example, hit (10,2,0) and unit (0,1,0) give (10,1,0),
        // which becomes (10,2,0) before normalizing.
        Vector3 direction = _v_hit - _lst_sel_all[ 0 ].get_pos();
        direction.y       = _v_hit.y;

        direction.Normalize();

        if( null != _pos_data ) {
            _pos_data.set_trans(_v_hit, Quaternion.LookRotation(direction));
        }

        // Index i pairs the i-th selected unit with the i-th formation slot. Only entries that are
        // alive and have a slot transform at that index get their mark turned off here. The list
        // is cleared afterwards either way.
        for (int i=0; i<_lst_sel_all.Count; i++) {
            obj_container obj = _lst_sel_all[ i ];

            if( null == obj ) {
                continue;
            }

            if( obj.is_dead() ) {
                continue;
            }

            if( null == _pos_data ) {
                continue;
            }

            Transform tf = _pos_data.get_trans_by_idx( i );

            if( null == tf ) {
                continue;
            }

            obj.active_sel_all_mark( false );
        }

        // The GUI is told to drop its select-all state before the list is emptied.
        mgr_gui .singleton.request_release_select_all();

        _lst_sel_all.Clear();
    }
    //--------------------------------------

    // 일정 시간 동안 사용자의 선택이 보류. 다른 객체의 Picking이 방해하지 못하게.
    public void request_delay_select() {
        // Resetting the timer means a repeated request restarts the full window instead of
        // extending the old one.
        _delay_select       = true;
        _t_cur_delay_select = 0.0f;
    }

    public void follow_leader_pos_data() {
        // Copies the selected unit's world position and rotation into the leader formation, but
        // only while camera follow is on and both the selected unit and the leader data exist.
        if( !_b_follow_cam ) {
            return;
        }

        if( null == _con_seleted || null == _pos_data_leader ) {
            return;
        }

        Transform tf = _con_seleted.get_tf();

        _pos_data_leader.set_trans(tf.position, tf.rotation);
    }

    public void request_follow_leader( obj_container p_con ) {
        // The unit must be non-null. A dead unit or missing leader data ends the call before the
        // slot lookup.
        if( p_con.is_dead() ) {
            return;
        }

        if( null == _pos_data_leader ) {
            return;
        }

        Transform tf = _pos_data_leader.get_trans_by_idx( p_con.get_ava_slot_index() );

        if( null == tf ) {
            return;
        }
    }

    // Leader와 거리가 얼마나 떨어졌나.
    public float calc_dist_pos_data_leader(obj_container p_con) {
        // Returns the straight-line distance between the unit and its slot in the leader
        // formation. It returns 0 when there is no leader data or no slot for the unit, so 0 also
        // means "nothing to measure". For example, a slot at (3,0,4) and a unit at the origin give
        // 5.
        if( null == _pos_data_leader ) {
            return 0;
        }

        Transform tf = _pos_data_leader.get_trans_by_idx(p_con.get_ava_slot_index());

        if( null == tf ) {
            return 0;
        }

        Transform tf_target = p_con.get_tf();

        Vector3 dist = tf.position - tf_target.position;
        float dist_mag = dist.magnitude;

        return dist_mag;
    }

    /// <summary>
    /// Clears both selections, the select-all list and both formations, then reselects the first
    /// member of the active avatar team. Unlike reset_selected, it leaves the camera, camera follow
    /// and the select line alone.
    /// </summary>
    public void reset_siege_leader() {
        if( null != _con_seleted ) {
            _con_seleted.reset_move();
            _con_seleted = null;
        }

        if( null != _con_selected_enemy ) {
            _con_selected_enemy.reset_move();
            _con_selected_enemy.active_sel_enemy( false );
            
            _con_selected_enemy = null;
        }

        mgr_gui .singleton.request_release_select_all();

        _lst_sel_all.Clear();

        if (_pos_data != null)
            _pos_data.reset();

        if (_pos_data_leader != null)
            _pos_data_leader.reset();

        obj_control ctl = mgr_obj.singleton.get_self_control();

        if( null != ctl ) {
            if( null != ctl.get_active_avatar_team() ) {
                obj_container con = ctl.get_active_avatar_team().get_first_member();
            
                // With an active team but no first member, the team selection is reset instead and
                // no unit is selected.
                if( null == con ) {
                    ctl.rest_select_active_team();
                    
                    return;
                }

                select_player( con );
            }
        }
    }
    //----------------------------

    // Picking
    public bool process_pick_drag_inter() {
        // Classifies what lies under the pointer without selecting it. Unlike process_pick_drag it
        // ignores _lock. Hits farther than 1000 units are missed.
        _con_sel_drag = null;

        _e_sel_type = e_sel_type._e_none;

        if (null == _main_camera) {
            return false;
        }

        // One bit per layer index. For example, layers 8 and 9 alone would give 256 | 512 = 768.
        // All four layers are tested in a single cast, which returns the nearest hit.
        int nLayerMask = (1 << _layer_ground);
        nLayerMask |= (1 << _layer_char);
        nLayerMask |= (1 << _layer_helper);
        nLayerMask |= (1 << _layer_enemy);

        RaycastHit hit;

        if( Physics.Raycast( _main_camera.ScreenPointToRay( Input.mousePosition ), out hit, 1000, nLayerMask ) ) {
            _v_hit = hit.point;

            _layer_hit = hit.transform.gameObject.layer;

            // The helper check comes first, then characters. Any other layer in the mask, in
            // practice ground, falls through to _e_ground.
            if( check_help(hit.transform.gameObject) ) {
                qt_obj hit_qt = hit.transform.gameObject.GetComponent<qt_obj>();

                if( null != hit_qt ) {
                    hit_qt.evt_click();
                }

                _e_sel_type = e_sel_type._e_helper;

                return true;
            }

            if( check_char(hit.transform.gameObject) ) {
                obj_container hit_con = hit.transform.gameObject.GetComponent<obj_container>();

                // A character-layer hit without an obj_container still returns true, with the type
                // left at _e_none.
                if( null != hit_con ) {
                    _con_sel_drag = hit_con;

                    if( e_friendship._e_friend == hit_con.get_friend_ship() ) {
                        _e_sel_type = e_sel_type._e_friend;
                    }
                    else if( e_friendship._e_enemy == hit_con.get_friend_ship() ) {
                        _e_sel_type = e_sel_type._e_enemy;
                    }
                }

                return true;
            }

            _e_sel_type = e_sel_type._e_ground;

            return true;
        }


        return false;
    }

    // 드래그 할 때
    public void process_pick_inter_drag() {
        // Handles a drag from the selected unit onto another unit. A friend or an enemy becomes
        // the selected unit's manual target, and the select line is finished between the two
        // objects, with b_val false for a friend and true for an enemy.
        GameObject obj_src = null;
        GameObject obj_dst = null;

        bool       b_val   = false;
        bool       b_ret   = false;

        bool       b_pick = process_pick_drag_inter();

        if( e_sel_type._e_friend == _e_sel_type ) {
            // Dragging onto the already selected unit does nothing, so a unit never targets itself
            // this way.
            if( _con_seleted == _con_sel_drag ) {
                return;
            }

            if( null != _con_sel_drag ) {
                b_ret   = true;

                // Expects _con_seleted to be set whenever a friend or enemy is under the pointer.
                obj_src = _con_seleted.gameObject;
                obj_dst = _con_sel_drag.gameObject;

                b_val   = false;

                _con_seleted.set_manual_target( _con_sel_drag );
            }
        }
        else if( e_sel_type._e_enemy == _e_sel_type ) {
            if( null != _con_sel_drag ) {
                b_ret   = true;

                obj_src = _con_seleted.gameObject;
                obj_dst = _con_sel_drag.gameObject;

                b_val   = true;

                _con_seleted.set_manual_target( _con_sel_drag );
            }
        }
        // 땅과 드래그를 하면.
        else if( e_sel_type._e_ground == _e_sel_type ) {
            
        }

        // The line is finished only when a target was set and both end objects exist.
        if( b_ret ) {
            if (null != obj_src && null != obj_dst) {
                _select_line.request_finish(obj_src, obj_dst, b_val);
            }
        }
    }

    public void set_main_eff_cam( bool p_val ) {
        // Only switches the effect camera's enabled flag, and only when one is assigned.
        if( null != _camera_main_effect ) {
            _camera_main_effect.enabled = p_val;
        }
    }

    //----------------------------

    public static mgr_input singleton {
        // Returns the instance from the most recent Awake, or null before any Awake has run.
        get { return m_singleton; }
    }

    void Awake() {
        // If several instances exist, the one whose Awake runs last becomes the singleton.
        m_singleton = this;
    }
    
    void Start() {
        // Every layer field used by the picking masks and by check_char/check_help/check_ui is
        // filled here.
        _layer_ui_2d              = LayerMask.NameToLayer("layer_ui_2d");
        _layer_ui_3d              = LayerMask.NameToLayer("layer_ui_3d");
        _layer_movable            = LayerMask.NameToLayer("layer_movable");
        _layer_trigger            = LayerMask.NameToLayer("layer_trigger");
        _layer_skin               = LayerMask.NameToLayer("layer_skin");
        _layer_skill              = LayerMask.NameToLayer("layer_skill");
        _layer_helper             = LayerMask.NameToLayer("layer_helper");
        _layer_char               = LayerMask.NameToLayer("layer_char");

        _layer_ground             = LayerMask.NameToLayer("layer_ground");
        _layer_ground_skin        = LayerMask.NameToLayer("layer_ground_skin");
        _layer_effect             = LayerMask.NameToLayer("layer_effect");
        _layer_wall               = LayerMask.NameToLayer("layer_wall");
        _layer_sensor             = LayerMask.NameToLayer("layer_sensor");

        _layer_enemy              = LayerMask.NameToLayer("layer_enemy");

        _layer_portrait_0         = LayerMask.NameToLayer("layer_portrait_0");
        _layer_portrait_1         = LayerMask.NameToLayer("layer_portrait_1");
        _layer_portrait_2         = LayerMask.NameToLayer("layer_portrait_2");
        _layer_load               = LayerMask.NameToLayer("layer_load");

        _layer_effect_skin        = LayerMask.NameToLayer("layer_effect_skin");
        _layer_ui_top             = LayerMask.NameToLayer("layer_ui_top");

        _layer_alpha_skin         = LayerMask.NameToLayer("layer_alpha_skin");

        _layer_ui_eff             = LayerMask.NameToLayer("layer_ui_eff");

        _layer_ui_pd              = LayerMask.NameToLayer("layer_ui_pd");
    }

    void Update() {
        if( Input.GetKey( KeyCode.Escape )) {
           

        }

        // A pending lock request is applied, the select line flag is cleared, and the frame ends.
        if (_request_lock) {
            _lock            = _request_lock_val;
            _request_lock    = false;

            _b_view_sel_line = false; 

            return;
        }

        // While locked, only helper objects respond, and only on a left release.
        if( _lock ) {
            if( Input.GetMouseButtonUp( 0 ) ) {
                process_pick_helper();
            }

            return;
        }

        bool b_val      = true;
        // Becomes true only on a frame with a left press whose pick hit something. The ground
        // handling at the end of Update depends on it.
        bool b_pick_val = false;

        // Recorded only. It is cleared together with _b_down on the left release.
        if( Input.GetMouseButtonDown(1) )
            _b_rdown = true;

        if (Input.GetMouseButtonDown(0)) {
            _b_down             = true;

            // The press position is saved as the origin for drag measurement below.
            _v_mouseInitPos     = Input.mousePosition;

            // For touch input the first touch's horizontal delta is only logged.
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    Debug.Log("touch drag start");

                    Vector2 touchDelta = Input.GetTouch(0).deltaPosition;

                    if (touchDelta.x < 0)
                    {
                        Debug.Log("touch drag left");
                    }
                    else if (touchDelta.x > 0)
                    {
                        Debug.Log("touch drag right");
                    }
                }
            }         

            // A second press within 0.5 s counts as a double click. For example, presses at 10.0
            // and 10.3 differ by 0.3, so it is a double click and the start becomes -1. A press at
            // 10.6 then gives 11.6, which opens a new window.
            if( Time.time - doubleClickStart < 0.5f ) {
                _b_doubleclick      = true;

                doubleClickStart    = -1;
            }
            else {
                doubleClickStart = Time.time;
            }

            // The press selects at once: process_pick calls select_player or select_enemy for
            // character hits.
            b_pick_val = process_pick();

            // process_pick has already made a picked friend the selection, so outside orbit mode
            // this hides the select line for every friend pick.
            if( b_pick_val ) {
                if( !_b_orbit ) {
                    if( e_sel_type._e_friend == _e_sel_type ) {
                        if( _con_seleted == _con_sel_drag ) {
                            _b_view_sel_line = false; 
                        }
                    }                    
                }
            }

            // The double-click flag only lives for the rest of this press block.
            _b_doubleclick = false;
        }
        else if (Input.GetMouseButtonUp (0)) {
            obj_control ctl = mgr_obj.singleton.get_self_control();

            // Releasing after a drag fires the attack, but only when a self control and the HUD
            // exist. The arrow is then marked full so the next drag plays the pull sound again.
            if( null != ctl && _b_dragclick && null != mgr_gui.singleton._pl_hud ) {
                _b_dragclick = false;
                _b_arrow_full = true;

                mgr_ingame.singleton.Attack();
            }

            GameObject obj_src = null;
            GameObject obj_dst = null;

            bool    b_line_val = false;
            bool    b_ret = false;

            // 객체 선택이 성공적이었거나. Line이 보이고 있는 상태라면.
            if( _b_view_sel_line && !_b_orbit ) {
                if( e_sel_type._e_friend == _e_sel_type ) {
                    // Only a cleric that drags onto a friend targets that friend and then switches
                    // the selection to it.
                    if( null != _con_sel_drag && null != _con_seleted && ZENVOVIA.e_class.CLERIC == _con_seleted.get_avatar_class() ) {
                        _con_seleted.set_manual_target( _con_sel_drag );

                        select_player( _con_sel_drag );
                    }
                }
                else if( e_sel_type._e_enemy == _e_sel_type ) {
                    if( null != _con_sel_drag ) {
                        select_enemy( _con_sel_drag );
                    }
                }
                else if( e_sel_type._e_ground == _e_sel_type ) {
                    // Only a hit on the ground layer itself counts. Outside the tutorial, only the
                    // siege panel puts the user-controlled unit into the moving AI state.
                    if( _layer_ground == _layer_hit ) {
                        if( null != _con_seleted && _con_seleted.is_control_by_user() ) {
                            if (mgr_prologue.singleton._b_isTutorial)
                            {
                                if (!mgr_prologue.singleton._b_ReqSelectClickChar)
                                    Debug.Log("char select drag");
                            }
                            else
                            {
                                // Requires mgr_blackboard's _save_pl_info to be non-null here and
                                // in select_player and select_enemy.
                                ui_panel_info info = mgr_blackboard.singleton._save_pl_info;
                                if (info._e_type == ui_panel_info.e_type._siege)
                                    _con_seleted.set_next_ai_state(StateID.ai_control_moving);
                            }
                        }
                    }
                }
            }
            //---------------------------
            else {
                if( !_b_view_sel_line && e_sel_type._e_enemy == _e_sel_type && null != _con_selected_enemy && null != _con_seleted ) {
                    b_ret = false;
                }
            }

            // Every left release ends the press and hides the select line, whichever branch ran.
            _b_down         = false;
            _b_rdown        = false;
            _b_view_sel_line = false; 
        }

        // Drag tracking runs each frame while the button is held, but only with the HUD open and
        // the main panel closed.
        if(_b_down && mgr_gui.singleton._pl_hud!=null && mgr_gui.singleton._pl_main == null)
        {
            obj_control ctl = mgr_obj.singleton.get_self_control();
            if (null != ctl)
            {
                float positionX = _v_mouseInitPos.x;
                float dragPositionX = Input.mousePosition.x;
                // Truncated to an integer and positive when the pointer has moved left. For
                // example, 500 at the press and 480.7 now give 19.
                float dragDistanceX = (int)(positionX - dragPositionX);
                float dragDistance = Vector3.Distance(_v_mouseInitPos, Input.mousePosition);
                // Attack power is one step per 5 pixels of total drag, truncated. For example, a
                // 47-pixel drag gives 9.
                int power = (int)(dragDistance / 5.0f);

                float positionY = _v_mouseInitPos.y;
                float dragPositionY = Input.mousePosition.y;
                float dragDistanceY = positionY - dragPositionY;

                if (dragDistance> 3.0f || Mathf.Abs(dragDistanceY) > 3.0f)
                {
                    // The first frame past the threshold records the start time. It also seeds the
                    // previous y with the press y, so the first delta spans the whole move so far.
                    if (!_b_dragclick)
                    {
                        dragClickStart = Time.time;
                        _prev_pos_y = positionY;
                    }

                    _b_dragclick = true;

                    //ready anim start
                    if (_b_arrow_full)
                    {
                        _b_arrow_full = false;
                        mgr_sound.singleton.pull_arrow();
                    }
                }

                if( _b_dragclick ) {
                    // From here on, the vertical delta is measured from the previous frame instead
                    // of from the press point.
                    dragDistanceY = _prev_pos_y - dragPositionY;
                    _prev_pos_y = dragPositionY;

                    // The ready sprite is only updated while the pointer is at or to the right of
                    // the press x.
                    if( dragDistanceX <= 0.0f )
                    {
                        mgr_ingame.singleton.SetAtkReadySprite(power, dragDistanceY);
                    }
                }
            }
        }

        // The rest of Update only runs on a left-press frame whose pick hit something.
        if( !b_pick_val ) {
            return;
        }

        if( _layer_ground == _layer_hit ) {
            // With a select-all group, a ground tap moves the whole group to _v_hit.
            if( is_select_all() ) {
                // 위치 할당
                request_move_select_all();
            }
            else if (null != _con_seleted) {
                if (!_b_orbit ) {

                    if (mgr_prologue.singleton._b_isTutorial)
                    {
                        if (!mgr_prologue.singleton._b_ReqSelectDragChar)
                            Debug.Log("Char Select Click3");
                    }
                    else
                    {
                        if (_con_seleted.is_control_by_user())
                        {
                            ui_panel_info info = mgr_blackboard.singleton._save_pl_info;

                            if (info._e_type == ui_panel_info.e_type._siege)
                            {
                            }
                            else if (info._e_type == ui_panel_info.e_type._collection)
                            {
                            }
                            else if (info._e_type == ui_panel_info.e_type._avatar_information)
                            {
                            }
                        }
                    }
                }
            }
        }
    }

    public Camera get_figure_camera() {
        return _figure_camera;
    }

    //---------------------------------- Light 제어

    public void switch_light_to_figure_mode() {
        // _light_main must be assigned. Figure mode only switches it off, and switch_light_to_main
        // switches it back on.
        _light_main.gameObject.SetActive(false);
    }

    public void switch_light_to_main() {
        _light_main.gameObject.SetActive(true);
    }

    public void set_main_light_active(bool p_active) {
    }
    //----------------------------------

    // Picking
    public bool process_pick() {
        // Unlike process_pick_drag, this pick acts on the hit. It clicks helpers, removes drop
        // items, and selects friends and enemies, casting up to 10000 units.
        _con_sel_drag   = null;
        _e_sel_type       = e_sel_type._e_none;

        if (_lock) {
            return false;
        }

        if (null == _main_camera) {
            return false;
        }

        int nLayerMask = (1 << _layer_ground);
        nLayerMask |= (1 << _layer_char);
        nLayerMask |= (1 << _layer_helper);
        nLayerMask |= (1 << _layer_enemy);

        RaycastHit hit;

        if( Physics.Raycast( _main_camera.ScreenPointToRay( Input.mousePosition ), out hit, 10000, nLayerMask ) ) {
            _v_hit = hit.point;

            _layer_hit = hit.transform.gameObject.layer;

            if( check_help( hit.transform.gameObject ) ) {
                qt_obj hit_qt = hit.transform.gameObject.GetComponent<qt_obj>();

                if( null != hit_qt ) {
                    hit_qt.evt_click();
                }

                // A helper that is also a drop item is forced to disappear on click.
                obj_drop_item drop_item = hit.transform.gameObject.GetComponent<obj_drop_item>();

                if( null != drop_item ) {
                    drop_item.request_force_disappear();
                }

                _e_sel_type = e_sel_type._e_helper;

                return true;
            }

            if( check_char( hit.transform.gameObject ) ) {
                obj_container hit_con = hit.transform.gameObject.GetComponent<obj_container>();

                if( null != hit_con ) {
                    _con_sel_drag = hit_con;

                    if( e_friendship._e_friend == hit_con.get_friend_ship() ) {
                        select_player( hit_con );

                        // The action animation flag is only raised when no HUD is open.
                        if( null == mgr_gui.singleton._pl_hud ) {
                            _b_actionani = true;
                        }

                        // Reads from _con_seleted, which select_player has just set to this unit.
                        _double_char_id = _con_seleted._lobby_camera_slot_id;
                    }
                    else if( e_friendship._e_enemy == hit_con.get_friend_ship() ) {
                        select_enemy( hit_con );
                    }
                }

                return true;
            }

            _e_sel_type = e_sel_type._e_ground;

            return true;
        }


        return false;
    }

    // 드래그 할 때
    public bool process_pick_drag() {
        // Only classifies the drag target for callers and selects nothing. It respects _lock and
        // casts up to 1000 units.
        _con_sel_drag   = null;
        _e_sel_type     = e_sel_type._e_none;

        if (_lock) {
            return false;
        }

        if (null == _main_camera) {
            return false;
        }

        int nLayerMask = (1 << _layer_ground);
        nLayerMask |= (1 << _layer_char);
        nLayerMask |= (1 << _layer_helper);
        nLayerMask |= (1 << _layer_enemy);

        RaycastHit hit;

        if( Physics.Raycast( _main_camera.ScreenPointToRay( Input.mousePosition ), out hit, 1000, nLayerMask ) ) {
            _v_hit = hit.point;

            _layer_hit = hit.transform.gameObject.layer;

            if( check_help(hit.transform.gameObject) ) {
                qt_obj hit_qt = hit.transform.gameObject.GetComponent<qt_obj>();

                if( null != hit_qt ) {
                    hit_qt.evt_click();
                }

                _e_sel_type = e_sel_type._e_helper;

                return true;
            }

            if( check_char(hit.transform.gameObject) ) {
                obj_container hit_con = hit.transform.gameObject.GetComponent<obj_container>();

                if( null != hit_con ) {
                    _con_sel_drag = hit_con;

                    if( e_friendship._e_friend == hit_con.get_friend_ship() ) {
                        _e_sel_type = e_sel_type._e_friend;
                    }
                    else if( e_friendship._e_enemy == hit_con.get_friend_ship() ) {
                        _e_sel_type = e_sel_type._e_enemy;
                    }
                }

                return true;
            }

            _e_sel_type = e_sel_type._e_ground;

            return true;
        }


        return false;
    }

    // Helper에서 처리하는 것만.
    public bool process_pick_helper() {
        // Ignores _lock, which is why Update can still call it while input is locked. _lock_helper
        // is its own switch.
        if( _lock_helper ) {
            return false;
        }

        if( null == _main_camera ) {
            return false;
        }

        // Only the helper layer is cast against, so any hit has that layer and the check below
        // passes.
        int nLayerMask = (1 << _layer_helper);

        RaycastHit hit;

        if( Physics.Raycast( _main_camera.ScreenPointToRay( Input.mousePosition ), out hit, 10000, nLayerMask ) ) {
            _v_hit = hit.point;

            _layer_hit = hit.transform.gameObject.layer;

            if( check_help(hit.transform.gameObject) ) {
                Debug.Log("process_pick ------------------check_help");

                qt_obj hit_qt = hit.transform.gameObject.GetComponent<qt_obj>();

                if( null != hit_qt ) {
                    hit_qt.evt_click();
                }

                return true;
            }
        }

        return false;
    }

    // Reward 에서 처리하는 것만.
    public bool process_pick_reward() {
        // Like process_pick_helper, but it also removes drop items through request_disappear. It
        // honours neither lock flag.
        if (null == _main_camera) {
            return false;
        }

        int nLayerMask = (1 << _layer_helper);

        RaycastHit hit;

        if( Physics.Raycast( _main_camera.ScreenPointToRay( Input.mousePosition ), out hit, 10000, nLayerMask ) ) {
            _v_hit = hit.point;

            _layer_hit = hit.transform.gameObject.layer;

            if( check_help(hit.transform.gameObject) ) {
                Debug.Log("process_pick ------------------check_help");

                qt_obj hit_qt = hit.transform.gameObject.GetComponent<qt_obj>();

                if( null != hit_qt ) {
                    hit_qt.evt_click();
                }

                obj_drop_item drop_item = hit.transform.gameObject.GetComponent<obj_drop_item>();

                if( null != drop_item ) {
                    drop_item.request_disappear();
                }

                return true;
            }
        }

        return false;
    }

    // 바닥만 판정.
    public bool raycast_ground( Ray p_ray, ref Vector3 p_hit ) {
        // Casts the caller's ray with no distance limit against ground only. It returns false
        // while orbiting. On a miss p_hit keeps its old value.
        if (null == _main_camera) {
            return false;
        }

        if( _b_orbit ) {
            return false;
        }

        int nLayerMask = (1 << _layer_ground);

        RaycastHit hit;

        if( Physics.Raycast( p_ray, out hit, Mathf.Infinity, nLayerMask ) ) {
            p_hit = hit.point;

            return true;
        }

        return false;
    }

    public bool check_char(GameObject p_hit) {
        // The argument is not inspected. The result depends only on _layer_hit, so a raycast must
        // have set it first.
        if( _layer_char == _layer_hit || _layer_enemy == _layer_hit ) {
            return true;
        }

        return false;
    }

    public bool check_help( GameObject p_hit ) {
        if( _layer_helper != _layer_hit ) {
            return false;
        }

        return true;
    }

    public bool check_ui() {
        // Compares the last hit layer with the 2D UI layer and logs when it differs.
        if( _layer_ui_2d != _layer_hit ) {
            Debug.Log("hit not ui");

            return false;
        }

        return true;
    }

    public void set_lock_control(bool p_val) {
        // Press state is cleared at once so a drag cannot continue into the lock. The lock value
        // itself takes effect in the next Update.
        _b_down             = false;
        _b_rdown            = false;

        _request_lock_val   = p_val;
        _request_lock       = true;
    }

    //-----------------------------------------------

    public bool is_lock() {
        return _lock;
    }

    public void set_orbit( bool p_val ) {
        obj_control ctl = mgr_obj.singleton._ctl_self;

        // Entering orbit turns off the active team selection. Leaving orbit only clears the flag.
        if( p_val && null != ctl ) {
            ctl.active_select_active_team( false );
        }

        _b_orbit = p_val; 
    }

    // 적 모드로 변경
    public void select_enemy( obj_container p_enemy ) {
        ui_panel_info info = mgr_blackboard.singleton._save_pl_info;

        // Outside the siege, collection and avatar-information panels the enemy is only stored.
        // There is no dead check, no marker and no type change.
        if (info._e_type != ui_panel_info.e_type._siege && info._e_type != ui_panel_info.e_type._collection && info._e_type != ui_panel_info.e_type._avatar_information)
        {
            _con_selected_enemy = p_enemy;
            return;
        }

        if ( p_enemy.is_dead() ) {
            return;
        }

        // Only one enemy carries the marker at a time. The previous one is unmarked first.
        if( null != _con_selected_enemy ) {
            _con_selected_enemy.active_sel_enemy( false );
        }

        _con_selected_enemy = p_enemy;
        _con_selected_enemy.active_sel_enemy( true );

        if( null != _con_seleted ) {
            // A selected friend immediately takes the new enemy as its manual target.
            _con_seleted.set_manual_target( _con_selected_enemy );
        }

        _e_sel_type = e_sel_type._e_enemy;
    }

    public bool is_selectecd_char( obj_container p_con ) {
        // Reference comparison, so a null argument returns true when nothing is selected.
        if( p_con == _con_seleted ) {
            return true;
        }

        return false;
    }

    // 객체 선택.
    public void select_player(obj_container p_player) {
        obj_control ctl = mgr_obj.singleton._ctl_self;

        // The selection changes unconditionally. What follows only updates markers, the camera or
        // the marker position.
        _con_seleted    = p_player;

        if (!_b_orbit)
        {
            ui_panel_info info = mgr_blackboard.singleton._save_pl_info;

            // In these panels, team and tutorial selections are cleared before the new unit is
            // marked. The dungeon camera follows it only while the select line is hidden and
            // camera follow is on.
            if (info._e_type == ui_panel_info.e_type._siege || info._e_type == ui_panel_info.e_type._collection || info._e_type==ui_panel_info.e_type._avatar_information) {
                if (null != ctl)
                {
                    ctl.rest_select_active_team();
                }

                mgr_prologue.singleton.reset_select_tut_team();

                _con_seleted.active_sel_player( true );

                if (!_b_view_sel_line && _b_follow_cam && null != mgr_loader.singleton._dh_cam) {
                    mgr_loader.singleton._dh_cam.set_follow( _con_seleted );
                }
            }
        }
        else {
            obj_control control = mgr_obj.singleton.get_self_control();

            if (null != control)
            {
                control.set_active_team_shadow(true);
            }

            // When orbiting, control is used here only if it exists.
            if ( !_select_line._obj_player.activeSelf && (null == control || !control._b_lobby_hero_move_start) ) {
                // The marker object is activated only when it is currently hidden.
                _select_line._obj_player.SetActive(true);
            }

            // The marker sits at the unit's position, raised by the line's selection height when
            // the HUD is open.
            Transform tf = _select_line._obj_player.transform;

            _v_temp = _con_seleted.get_pos();

            if (null != mgr_gui.singleton._pl_hud) {
                _v_temp.y += _select_line._sel_height;
            }

            tf.position = _v_temp;
        }

        if (mgr_prologue.singleton.is_Tutorial())
        {
            // In the tutorial, any selection reports that a character was picked.
            mgr_prologue.singleton._b_SelectChar = true;
        }

        // Every call leaves the pick type as friend, whichever branch ran.
        _e_sel_type = e_sel_type._e_friend;
    }

    // 선택을 해제.
    public void reset_selected() {
        // Restores the loader's camera before clearing anything. It then drops camera follow, both
        // selections, select-all, both formations, the first-select flag and the select line.
        return_main_camera();

        _b_follow_cam = false;

        if( null != _con_seleted ) {
            _con_seleted.reset_move();

            _con_seleted = null;
        }

        if( null != _con_selected_enemy ) {
            _con_selected_enemy.reset_move();

            _con_selected_enemy.active_sel_enemy( false );

            _con_selected_enemy = null;
        }

        mgr_gui.singleton.request_release_select_all();

        _lst_sel_all.Clear();

        if (_pos_data != null)
            _pos_data.reset();
        if (_pos_data_leader != null)
            _pos_data_leader.reset();

        _b_first_select = false;

        if( null != _select_line ) {
            _select_line.reset_finish();
            _select_line.set_active( false );
        }

        singleton.set_main_light_active(false);
    }
    //---------------------------------

    // 캐릭터 라이트
    public void set_active_dialog_light( bool p_val, int p_mask ) {
        if( null != _light_dialog ) {
            // The dialog light is shown or hidden and given a culling mask, for example from
            // get_layer_mask_dialog or get_layer_mask_base.
            _light_dialog.gameObject.SetActive( p_val );
            _light_dialog.cullingMask   = p_mask;
        }
    }

    public int get_layer_mask_dialog() {
        // Only the first portrait layer. If that layer were 20, the mask would be 1 << 20 =
        // 1048576.
        int mask = (1 << _layer_portrait_0);

        return mask;
    }

    public int get_layer_mask_base() {        
        // Combines all three portrait layers into one mask.
        int mask = (1 << _layer_portrait_0);
        mask    |= (1 << _layer_portrait_1);
        mask    |= (1 << _layer_portrait_2);

        return mask;
    }

    public void set_rotation_light_to_cam() {
        if( null == _tf_cam_main ) {
            return;
        }
    }

    public bool get_touch_screen_position(out Vector3 p_position_in_screen_space) {
        bool valid_touch                = false;
        p_position_in_screen_space      = Vector3.zero;

        Vector3 v = Vector3.zero;

        // Only the first touch is read and the mouse is not considered. With no touch it returns
        // false and the output stays zero.
        if( Input.touchCount > 0 ) {
            v               = Input.GetTouch(0).position;
            valid_touch     = true;
        }

        if( valid_touch ) {
            p_position_in_screen_space = v;
        }

        return valid_touch;
    }

    //------------------------------
    public void set_first_select( bool p_val ) {
        _b_first_select = p_val;
    }

    public bool is_first_select() {
        return _b_first_select;
    }

    public void change_main_camera( Camera p_cam ) {
        // The current camera must be non-null. It is disabled, but p_cam's enabled state is left
        // as it is. Picking rays come from p_cam afterwards.
        _main_camera.enabled    = false;
        _main_camera            = p_cam;
    }

    public void return_main_camera() {
        // Switches picking back to the loader's dungeon camera when a loader exists, without
        // re-enabling that camera. The loader's _dh_cam must be set.
        if( null != mgr_loader .singleton ) {
            _main_camera            = mgr_loader.singleton._dh_cam._camera; 
        }
    }

    public Camera get_main_camera() {
        return _main_camera;
    }

    public int mask_for_wall() {
        // Mask with both ground and wall layers.
        int mask = (1 << _layer_ground);
        mask |= (1 << _layer_wall);

        return mask;
    }
    
    //------------
}
