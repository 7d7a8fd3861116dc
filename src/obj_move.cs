/*
 * Moves a character along a NavMesh path through the CharacterController that _con_owner supplies.
 * OnEnable starts a coroutine that runs call_update every frame. Each run clamps the frame delta
 * into _g_delta and applies any pending turn. While m_b_active holds, it then picks a speed and
 * moves the controller, using either gravity plus a heading or the offset of the m_tf_dm_pos
 * transform. request_move_dt_by_path plans a route. process_next_path, seek, arrive and arrive_end
 * then steer corner by corner until on_stop_move resets state and fires _query_stop once.
 * Knockback, fallback and forward hand the object to iTween with m_b_active cleared until the
 * tween's completion method restores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class obj_move : MonoBehaviour
{
    public float _itw_speed = 5.0f;             // itween move speed
    public float _run_speed = 3.0f;		        // run speed
    public float _run_speed_rate = 1.0f;        // run speed of skill

    /// <summary>
    /// NavMesh area names that is_walkable turns into an area mask; an empty array means every
    /// area.
    /// </summary>
    public string[] _nav_layer;
    /// <summary>
    /// Created in Awake. Holds the corners of the current route, where corner 0 is the start point.
    /// </summary>
    public NavMeshPath _nav_path = null;
    public NavMeshHit _nav_hit;

    /// <summary>
    /// True while no path move is in progress; process_next_path does nothing then.
    /// </summary>
    public bool _b_arrive = true;
    public List<Vector3> _lst_node = new List<Vector3>();

    /// <summary>
    /// Indexes the corner that seek steers toward; request_move_dt_by_path sets it to 1.
    /// </summary>
    public int _nav_index = 0;                  // navmesh node index

    /// <summary>
    /// arrive switches to the arrive_end phase within _limit_arrive of the target, and the move
    /// stops once closer than dist_arrive.
    /// </summary>
    public float dist_arrive = 0.1f;
    public float _limit_arrive = 1.0f;
    /// <summary>
    /// Degrees per second handed to smooth_lookat. request_avoid lowers it to 30% of _speed_normal
    /// and later restores it.
    /// </summary>
    public float speed_rotation = 500.0f;
    public float _speed_avoid = 50f;            // obstacle avoidance
    public float _speed_normal = 500.0f;

    public Vector3 _v_target = Vector3.zero;    // Destination
    public Vector3 _dir_next = Vector3.zero;    // Next move direction
    public Vector3 _dir_cur = Vector3.zero;     // Current direction
    private float _f_dist_cur = 0f;             // Temporary save to distance

    public bool _b_moving = false;              // movable

    public float m_f_vert_speed = 0.0f;                         // vert speed
    public float m_f_move_speed = 0.0f;                         // move speed

    /// <summary>
    /// Downward acceleration per second applied to m_f_vert_speed while airborne.
    /// </summary>
    public float m_f_gravity = 50.0f;
    public float m_f_in_air_accel = 3.0f;

    public Vector3 m_v_in_air_vel = Vector3.zero;

    public bool m_b_ground = false;
    /// <summary>
    /// Result of the last CharacterController.Move. is_grounded reads it, so the ground state lags
    /// one move behind.
    /// </summary>
    public CollisionFlags _col_flags;
    public Vector3 m_v_verti = Vector3.zero;                    // vert speed

    public CharacterController _controller;                     // obj controller
    public bool m_b_rotate = false;                             // flag rotate

    public bool m_b_active = true;                              // activation object

    public float m_f_scale = 1.0f;
    /// <summary>
    /// Previous local offset of m_tf_dm_pos, so process_move applies only the per-frame change.
    /// </summary>
    public Vector3 m_v_last_local = Vector3.zero;
    public Vector3 m_v_ani_dir = Vector3.zero;
    public Vector3 m_v_real_pos = Vector3.zero;
    public e_event_move _evt_move = e_event_move._e_invalid;   // Save  e_event_move

    public Transform m_tf_dm_pos;                              // inside position by method Deep Motion


    public bool _b_arrive_end = false;                           // end point action is complete
    public float _f_end_dist = 0f;                              // distance

    public query_arrive _query_stop = null;                     // stop callback
    public query_empty _query_start = null;                     // start callback
    public query_empty _query_skill = null;                     // skill callback
    public query_empty _query_knockback = null;                 // knockback callback
    public query_empty _query_rot = null;                       // rotation callback

    public obj_container _con_owner = null;                      // container for animation
    public obj_control _ctl_owner = null;                        // control
    public Transform _tf_target = null;                         // target to move

    public Vector3 _v_avoid = Vector3.zero;                      // obstacle avoidance


    public bool _b_test = false;
    public bool _b_view = false;
    public bool _b_avoid = false;
    public bool b_contact_ground = false;
    public bool _b_fallback = false;
    public bool _b_forward = false;
    /// <summary>
    /// Movement queries need _con_owner and its transform, and return false without them.
    /// </summary>
    private bool is_enable()
    {
        if (null == _con_owner || null == _con_owner.get_tf())
        {
            return false;
        }

        return true;
    }

    public void Awake()
    {
        // The path object is made here, before Start, so path calls made after Awake find it
        // allocated.
        _nav_path = new NavMeshPath();

        m_v_ani_dir = transform.forward;

        _dir_next = transform.forward;
        _dir_cur = transform.forward;
    }


    // Coroutine for navigate
 
    IEnumerator coroutine_update()
    {
        while (true)
        {
            call_update();
            yield return null;
        }
    }

    public void start_coroutine()
    {
        // Started and stopped by name, because StopCoroutine with a string stops only coroutines
        // begun with the same string.
        StartCoroutine("coroutine_update");
    }

    public void stop_coroutine()
    {
        StopCoroutine("coroutine_update");
    }

    // Update is called once per frame
    public virtual void Update()
    {
    }

    // Use this for initialization
    public virtual void Start()
    {
        _dir_cur = transform.forward;
        _dir_next = transform.forward;

        _v_target = transform.position;

        // _con_owner comes from an obj_container on this object, or else from the obj_avatar
        // component's _con_owner.
        _con_owner = this.gameObject.GetComponent<obj_container>();
        if (null == _con_owner)
        {
            var l_avatar = this.gameObject.GetComponent<obj_avatar>();
            _con_owner = l_avatar._con_owner;
        }
    }

    /// <summary>
    /// Enabling and disabling the component starts and stops the per-frame coroutine, so no
    /// movement runs while it is disabled.
    /// </summary>
    void OnEnable()
    {
        start_coroutine();
    }

    void OnDisable()
    {
        stop_coroutine();
    }

    protected void FixedUpdate()
    {
    }

    // called every frame from the update coroutine
    public void call_update()
    {
        // Frame times above 0.1 s are replaced by 0.01 s, not by 0.1. A 0.25 s hitch therefore
        // advances gravity and turning as if 0.01 s had passed, so a stall cannot launch the
        // character.
        _g_delta = Time.deltaTime;

        if (_g_delta > 0.1f)
            _g_delta = 0.01f;
        // call move & rotation
        process_rotate();

        // Turning runs before this check, so request_rotate still works while a tween has cleared
        // m_b_active; movement and gravity do not.
        if (!m_b_active)
        {
            return;
        }
        update_smoothed_move();
        process_move();
    }
    

    public void request_move_dt(bool p_b_front, int p_count, int p_sel, int p_path)
    {

    }

    public void request_move_dt(Vector3 p_target, float p_time)
    {

    }

    // Stop move
    public void stop_move()
    {
        // reset leaves _evt_move, _v_target and _query_stop intact, so the callback still sees the
        // move's event and target. Clearing it afterwards makes it fire at most once per request.
        reset();
        // Fire callback
        if (_query_stop != null)
        {
            _query_stop(_evt_move, _v_target);
        }
        _query_stop = null;
    }

    // on_stop_move
    public void on_stop_move()
    {
        // Same sequence as stop_move; the path-following methods in this class end moves through
        // this one.
        reset();
        // Fire callback
        if (_query_stop != null)
        {
            _query_stop(_evt_move, _v_target);
        }
        _query_stop = null;
    }

    // the event function that is called when requesting motion
    private void on_start_move()
    {
        // Callback
        if (_query_start != null)
        {
            _query_start();
        }
        // _query_start is one-shot and is cleared after firing.
        _query_start = null;
    }

    // on_arrive_next_path
    private void on_complete_move()
    {
        // Advances _nav_index while corners remain. At the last corner it marks arrival and fires
        // _query_stop once. For example, with four corners (end index 3) and _nav_index 1, the
        // index steps to 2 and the method returns.
        int l_i_path_end = _nav_path.corners.Length - 1;

        string tt = string.Format("arrival steer {0}, {1}", l_i_path_end, _nav_index);
        Debug.Log(tt);
        // last point arrive?
        if (l_i_path_end != _nav_index)
        {
            if (l_i_path_end > _nav_index)
            {
                _nav_index++;
                return;
            }
        }
        _b_arrive = true;
        _b_arrive_end = false;

        if (_query_stop != null)
        {
            _query_stop(_evt_move, _v_target);
        }
        _query_stop = null;

    }

    private void on_stop_for_skill()
    {
        if (_query_skill != null)
        {
            _query_skill();
        }
    }
    private void on_update()
    {
        if (null != mgr_loader.singleton._dh_cam)
        {
        }

    }

    // avoid acitve
    public void request_avoid(bool p_val, Vector3 p_v_dir)
    {
        // The avoidance direction is flattened and normalized. Turning speed drops to 30% of
        // _speed_normal, which is 150 with the default 500.
        _v_avoid = p_v_dir;

        _v_avoid.y = 0;
        _v_avoid.Normalize();
        if (p_val)
        {
            speed_rotation = _speed_normal * 0.3f;
            _b_avoid = p_val;
        }
        else
        {
            speed_rotation = _speed_normal;
            // Reads the old _b_avoid before it is overwritten. Leaving avoidance mid-move replans
            // from the current position to _v_target.
            if (_b_avoid && !_b_arrive)
            {
                request_move_dt_by_path(_v_target);
            }
            _b_avoid = p_val;
        }
    }
    public void clear_navmesh()
    {
        _nav_path.ClearCorners();
        _nav_index = 0;
    }
    private bool is_moveable()
    {
        // A usable route needs a start corner and at least one more.
        if (2 > _nav_path.corners.Length)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds a NavMesh area mask from _nav_layer. Names resolving to areas 0 and 3 give 1|8 = 9.
    /// An empty array gives -1, meaning every area, and if no name resolves the mask is 0.
    /// </summary>
    private int is_walkable()
    {
        if (_nav_layer.Length == 0)
        {
            return -1;
        }

        int l_i_layer = 0;

        foreach (string l_str_layer in _nav_layer)
        {
            int l_i = NavMesh.GetNavMeshLayerFromName(l_str_layer);

            if (l_i >= 0)
            {
                l_i_layer |= (1 << l_i);
            }
        }
        return l_i_layer;
    }

    public bool calc_path(Vector3 p_v_target)
    {
        if (!is_enable())
        {
            return false;
        }
        int area = is_walkable();

        // Clearing first also puts _nav_index back to 0 before the new route is calculated.
        clear_navmesh();

        // If the path fails from the current position, it retries from the nearest NavMesh edge
        // in the walkable areas.
        bool b_result = NavMesh.CalculatePath(_con_owner.get_pos(), p_v_target, area, _nav_path);


        if (!b_result)
        {
            if (NavMesh.FindClosestEdge(_con_owner.get_pos(), out _nav_hit, area))
            {
                b_result = NavMesh.CalculatePath(_nav_hit.position, p_v_target, area, _nav_path);
            }
        }

        // A path with fewer than two corners counts as failure even when CalculatePath succeeded.
        if (!is_moveable())
        {
            return false;
        }

        return b_result;
    }

    public void request_move_dt_by_path(Vector3 p_v_target)
    {
        // Re-enables movement and clears _evt_move before planning. A failed plan still fires
        // _query_stop through on_stop_move.
        set_active(true);
        _evt_move = e_event_move._e_invalid;

        if (!calc_path(p_v_target))
        {
            on_stop_move();
            return;
        }

        _v_target = p_v_target;
        // Starts at index 1 because corner 0 is where the character already stands.
        _nav_index = 1;

        NavMeshPathStatus l_status = _nav_path.status;

        // For a partial path, the target becomes the last reachable corner, so arrive measures
        // distance to a point the character can reach.
        if (NavMeshPathStatus.PathPartial == l_status)
        {
            // if get partial path set position to path end
            int l_end = _nav_path.corners.Length - 1;
            _v_target = _nav_path.corners[l_end];
 
        }

        if (!is_moveable())
        {
            on_stop_move();
            return;
        }

        // _query_start fires before _b_arrive is cleared.
        on_start_move();
        _b_arrive = false;
        _b_arrive_end = false;
    }

    /// <summary>
    /// Tests the straight NavMesh line from the character to corner p_idx over all areas (mask -1).
    /// NavMesh.Raycast returns true on a hit, so a hit means blocked and gives false here. _b_view
    /// keeps the last answer.
    /// </summary>
    public bool line_of_sight(int p_idx)
    {
        if (!is_enable())
        {
            return false;
        }

        Vector3 l_dirmove = _nav_path.corners[p_idx] - _con_owner.get_pos();
        float l_distance = l_dirmove.magnitude;

        l_dirmove.Normalize();

        // debug draw
        Debug.DrawLine(_con_owner.get_pos(), _nav_path.corners[p_idx]);

        mgr_rule l_rule = null;

        if (mgr_loader.singleton._mgr_rule)
        {
            l_rule = mgr_loader.singleton._mgr_rule;
        }

        NavMeshHit pHit;
        int area = -1;
        if (NavMesh.Raycast(_con_owner.get_pos(), _nav_path.corners[p_idx], out pHit, area))
        {
            if (_b_view)
            {
                _b_view = false;
            }
            return false;
        }

        if (!_b_view)
        {
            _b_view = true;
        }

        return true;
    }

    /// <summary>
    /// Same visibility test, against an arbitrary point instead of a path corner.
    /// </summary>
    public bool line_of_sight(Vector3 p_v_target)
    {
        if (!is_enable())
        {
            return false;
        }

        // debug draw
        Debug.DrawLine(_con_owner.get_pos(), p_v_target);

        NavMeshHit pHit;
        int area = -1;
        if (NavMesh.Raycast(_con_owner.get_pos(), p_v_target, out pHit, area))
        {

            if (_b_view)
            {
                _b_view = false;
            }
            return false;
        }

        if (!_b_view)
        {
            _b_view = true;
        }

        return true;
    }

    /// <summary>
    /// Guards the corner index used by process_next_path; an index equal to the corner count is out
    /// of range.
    /// </summary>
    public bool is_valid_path_index(int p_idx)
    {
        if (null == _nav_path)
        {
            return false;
        }

        if (_nav_path.corners.Length <= p_idx)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// One steering step. It does nothing once arrived and runs arrive_end during the final
    /// approach. Otherwise it calls arrive when no corner follows the current one, or skips ahead
    /// to the next corner if that is in sight and then seeks. Example: with corners 0 to 3,
    /// _nav_index 1 and corner 2 visible, the index becomes 2; at index 3 there is no next corner,
    /// so arrive runs.
    /// </summary>
    public void process_next_path()
    {
        if (_b_arrive)
        {
            return;
        }

        m_b_rotate = false;

        if (_b_arrive_end)
        {
            arrive_end();
            return;
        }

        int nexIndex = _nav_index + 1;

        // Index of the path that inspects the last point.
        if (!is_valid_path_index(nexIndex))
        {
            // arrive
            arrive();
            return;
        }

        bool l_b_sight = line_of_sight(nexIndex);

        if (l_b_sight)
        {
            if (_nav_index != nexIndex)
            {
                _nav_index = nexIndex;
            }
        }

        // move
        seek();
    }

    // It calculates the distance to the next node.
    public void seek()
    {
        // While avoiding, the heading comes from request_avoid and _f_dist_cur keeps its old
        // value.
        if (_b_avoid)
        {
            _dir_next = _v_avoid;
        }
        else
        {
            _dir_next = _nav_path.corners[_nav_index] - transform.position;
            _dir_next.y = 0;
            _f_dist_cur = _dir_next.magnitude;
            _dir_next.Normalize();
        }

        // Orients the look-at target direction.
        smooth_lookat(_dir_next, speed_rotation);

        // Until smooth_lookat has finished the turn, the rotation stays partial. Once the angle is
        // about 0, the heading is locked in exactly.
        float l_angle = Vector3.Angle(_dir_next, _dir_cur);
        if (!Mathf.Approximately(0f, l_angle))
        {
            return;
        }

        // Manipulates the position of the look-at target so as to arrive at the next position forcibly if nearly viewing at target from start.
        _dir_cur = _dir_next;
        transform.rotation = Quaternion.LookRotation(_dir_cur);
    }

    // Control arrive at last point	
    public void arrive()
    {
        // Handles the final corner. Within _limit_arrive of _v_target, the move switches to
        // arrive_end, drops avoidance and faces the target at once. For example, at 0.8 away with
        // the defaults it sets _b_arrive_end and records 0.8 in _f_end_dist; below dist_arrive
        // (0.1) the move stops.
        _dir_next = _v_target - transform.position;
        _dir_next.y = 0;
        _f_dist_cur = _dir_next.magnitude;

        if (_limit_arrive >= _f_dist_cur)
        {
            _b_avoid = false;
            _b_arrive_end = true;
            force_lookat(_dir_next);
            _f_end_dist = _f_dist_cur;
        }
        

        // Avoidance can apply only while still outside _limit_arrive, because entering the final
        // phase cleared _b_avoid.
        if (_b_avoid)
        {
            _dir_next = _v_avoid;
        }

        // Direction normalization
        _dir_next.Normalize();


        float l_angle = Vector3.Angle(_dir_next, _dir_cur);
        
        if(Mathf.Approximately(0f,l_angle))
        {
            _dir_cur = _dir_next;
        }
        // Manipulates the position of the look-at target so as to arrive at the next position forcibly if nearly viewing at target from start.
        smooth_lookat(_dir_next, speed_rotation);
      

        // arrive point
        if (dist_arrive > _f_dist_cur)
        {
            on_stop_move();   
        }
    }

    // Control arrive at last point	
    public void arrive_end()
    {
        // Does no steering; process_move keeps using the _dir_next that arrive left. The move
        // stops when the flat distance to _v_target grows between frames, so 0.3 followed by 0.35
        // ends an overshoot; otherwise it stops under dist_arrive.
        Vector3 l_dir_cur = _v_target - transform.position;
        l_dir_cur.y = 0f;

        _f_dist_cur = l_dir_cur.magnitude;

        // if distance increase fail to move stop
        if (_f_end_dist < _f_dist_cur)
        {
            on_stop_move();
            return;
        }
        _f_end_dist = _f_dist_cur;

        // arrive point
        if (dist_arrive > _f_dist_cur)
        {
            on_stop_move();
        }
    }

    // Orient smoothly the look-at target direction.
    public void smooth_lookat(Vector3 p_next, float p_speed)
    {
        // Turns at most _g_delta * p_speed degrees per call, so 0.016 s at 500 gives 8 degrees.
        // _dir_cur follows the actual forward, which seek, arrive and process_rotate compare with
        // _dir_next.
        Vector3 toTargetDirection = p_next;
        Quaternion toTargetRotation = Quaternion.LookRotation(toTargetDirection);

        transform.rotation = Quaternion.RotateTowards(transform.rotation, toTargetRotation, _g_delta * p_speed);
        _dir_cur = transform.forward;
    }

    //  Orients forcibly the look-at target direction by calculation	
    public void force_lookat(Vector3 p_next)
    {
        // Snaps without smoothing and makes _dir_next and _dir_cur equal, so the next angle check
        // passes.
        _dir_next = p_next;
        _dir_cur = _dir_next;

        transform.rotation = Quaternion.LookRotation(_dir_cur);
    }

    // Returns result judging whether this object is moving
    public bool is_moving()
    {
        // Judged only from the owner's state: StateID.run counts as moving, and no flag here is
        // consulted.
        if (_con_owner.get_cur_state_id() == StateID.run)
        {
            return true;
        }

        return false;
    }
    private void apply_gravity()
    {
        // Ground state comes from the previous Move's flags, and landing zeroes the vertical
        // speed. While airborne, speed falls by m_f_gravity * _g_delta each frame, so 50 * 0.02 =
        // 1 per frame.
        if (is_grounded())
        {
            m_f_vert_speed = 0f;
            b_contact_ground = true;
        }
        else
        {
            m_f_vert_speed -= m_f_gravity * _g_delta;
        }
    }

    private bool is_grounded()
    {
        return (_col_flags & CollisionFlags.Below) != 0;
    }

    private bool is_moving_flag_on()
    {
        // Speed is granted only with _b_moving set and the owner not in its pause state.
        if (!_b_moving)
        {
            return false;
        }

        if(_con_owner.is_in_state_pause())
        {
            return false;
        }


        return true;
    }


    // smoothing movement  - base speed 
    private void update_smoothed_move()
    {
        m_b_ground = is_grounded();

        // Zeroed each frame and set to _run_speed * _run_speed_rate only while the flag check
        // passes; for example, 3 * 1.5 = 4.5 units per second.
        m_f_move_speed = 0f;
        if (is_grounded())
        {
            if (is_moving_flag_on())
            {
                m_f_move_speed = _run_speed * _run_speed_rate;
            }
        }
        else
        {
            if (is_moving_flag_on())
            {
                m_f_move_speed = _run_speed * _run_speed_rate;
            }
        }
    }

    // ani deep motion pos reset
    public void reset_dm_pos()
    {
        if (null == m_tf_dm_pos)
        {
            return;
        }
        m_tf_dm_pos.localPosition = Vector3.zero;
    }

    public void process_move()
    {
        if (null == _con_owner)
        {
            return;
        }

        bool l_b_attack = false;

        // With _con_owner in StateID.run, l_b_attack is true and the m_tf_dm_pos offset is not
        // applied.
        if (_con_owner.get_cur_state_id() == StateID.run)
        {
            l_b_attack = true;
        }

        Vector3 l_v_move_speed = Vector3.zero;
        // calc vertical speed force
        apply_gravity();

        // m_v_verti holds a velocity here; whichever branch below builds the displacement scales
        // it by _g_delta.
        m_v_verti.Set(0, m_f_vert_speed, 0);

        bool l_b_dp = false;
        // deep motion position

        if (null != m_tf_dm_pos)
        {
            // The motion transform's local offset, times m_f_scale, is used as a per-frame change.
            // Going from (0,0,1.0) to (0,0,1.2) moves 0.2 along the character's facing once
            // rotated.
            Vector3 l_ani_move = m_tf_dm_pos.localPosition;
            l_ani_move *= m_f_scale;

            float l_f_mag = l_ani_move.magnitude;
            if (!l_b_attack && l_f_mag > 0.0001f)
            {
                // apply vertical scale
                m_v_verti *= _g_delta;

                Vector3 temp = l_ani_move - m_v_last_local;

                // apply character rotation
                m_v_ani_dir = transform.rotation * temp;

                l_v_move_speed = m_v_ani_dir + m_v_verti;

                l_b_dp = true;
            }

            // Updated even when the offset is not applied, so a later frame does not apply
            // movement that built up while it was ignored.
            m_v_last_local = l_ani_move;
        }

        // if running or no deep motion, update position by move direction and speed
        if (!l_b_dp)
        {
            // Otherwise the velocity is heading times speed plus vertical and in-air velocity,
            // then scaled by _g_delta.
            l_v_move_speed = _dir_next * m_f_move_speed + m_v_verti + m_v_in_air_vel;
            l_v_move_speed *= _g_delta;
        }

        m_v_real_pos = l_v_move_speed;
        // char moving
        if (null != _con_owner && null != _con_owner.get_char_ctrl())
        {
            CharacterController l_char_ctrl = _con_owner.get_char_ctrl();
            // The returned flags feed is_grounded on the next frame.
            _col_flags = l_char_ctrl.Move(l_v_move_speed);
        }
    }

    public void request_rotate(Vector3 p_next_dir)
    {
        // Only queues the turn; process_rotate carries it out over later frames.
        _dir_next = p_next_dir;

        m_b_rotate = true;
    }

    public void request_rotate(Vector3 p_next_dir, query_empty p_cb)
    {
        _dir_next = p_next_dir;

        m_b_rotate = true;
        // A later request_rotate without a callback leaves this callback in place until the turn
        // finishes or reset clears it.
        _query_rot = p_cb;
    }

    public float _g_delta = 0f;

    private void process_rotate()
    {
        if (!m_b_rotate)
        {
            return;
        }

        // Flattened to the ground plane. A purely vertical or zero direction normalizes to zero,
        // so the turn completes at once and still fires the callback.
        _dir_next.y = 0f;
        _dir_next.Normalize();

        if (_dir_next.magnitude < 0.0001f)
        {
            m_b_rotate = false;

            if (_query_rot != null)
            {
                _query_rot();
                _query_rot = null;
            }
            return;
        }

        // Manipulates the position of the look-at target so as to arrive at the next position forcibly if nearly viewing at target from start.
        smooth_lookat(_dir_next, speed_rotation);

        float l_angle = Vector3.Angle(_dir_next, _dir_cur);
        // The turn counts as done within 0.01 degrees; it then snaps exactly and fires _query_rot
        // once.
        if (l_angle > 0.01f)
        {
            return;
        }
        _dir_cur = _dir_next;
        transform.rotation = Quaternion.LookRotation(_dir_cur);

        if (_query_rot != null)
        {
            _query_rot();
            _query_rot = null;
        }

        m_b_rotate = false;
    }

    /// <summary>
    /// Moves the controller directly by p_vel as a displacement, with no delta scaling, and records
    /// the collision flags.
    /// </summary>
    public void request_move(Vector3 p_vel)
    {
        // char moving
        if (null != _con_owner && null != _con_owner.get_char_ctrl())
        {
            CharacterController l_char_ctrl = _con_owner.get_char_ctrl();
            _col_flags = l_char_ctrl.Move(p_vel);
        }
    }

    public void set_active(bool p_b_val)
    {
        m_b_active = p_b_val;
    }

    /// <summary>
    /// Clears motion, the pending turn and _query_rot. It leaves the path, _v_target, m_b_active,
    /// _b_forward and the other callbacks untouched, which stop_move relies on.
    /// </summary>
    public void reset()
    {
        m_f_move_speed = 0.0f;
        m_f_vert_speed = 0.0f;
        m_v_in_air_vel = Vector3.zero;
        m_v_verti = Vector3.zero;
        m_v_last_local = Vector3.zero;
        _b_moving = false;

        m_b_rotate = false;

        _b_arrive_end = false;
        _f_end_dist = 0f;

        _b_fallback = false;
        if (null != m_tf_dm_pos)
        {
            // This clears the local position of the motion transform, as reset_dm_pos does.
            m_tf_dm_pos.localPosition = Vector3.zero;
        }
        _query_rot = null;
    }

    public void OnDrawGizmos()
    {
        if (null == _nav_path)
        {
            return;
        }
    }

    //return to initial value
    public void reset_query()
    {
        // Drops every callback, including _query_stop, so a move stopped afterwards notifies no
        // one.
        _query_stop = null;
        _query_start = null;
        _query_skill = null;
        _query_knockback = null;
        _query_rot = null;
    }

    // rebound
    public void request_beaten(Vector3 p_v_amount, float p_time)
    {
        // iTween punches the transform's position and returns it over p_time, separately from the
        // controller movement.
        iTween.PunchPosition(gameObject, p_v_amount, p_time);
    }

    // knockback
    public void request_knockback(Vector3 p_v_target, float p_time)
    {
        reset();
        // With reset done and m_b_active false, call_update neither moves the controller nor
        // applies gravity while iTween drives the position.
        m_b_active = false;

        Debug.Log("request_knockback");
        _evt_move = e_event_move._e_invalid;

        Hashtable lHash = iTween.Hash();
        // iTween calls on_compl_knockback by name on this gameObject, so renaming that method
        // breaks the completion.
        lHash.Add("oncomplete", "on_compl_knockback");
        lHash.Add("oncompletetarget", gameObject);
        lHash.Add("position", p_v_target);
        lHash.Add("time", p_time);
        lHash.Add("easetype", iTween.EaseType.easeInOutExpo);

        iTween.MoveTo(gameObject, lHash);
    }
    private void on_compl_knockback()
    {
        m_b_active = true;

        if (_query_knockback != null)
        {
            // _query_knockback stays set after firing, unlike the stop and start callbacks.
            _query_knockback();
        }
    }

    public void request_fallback(Vector3 p_v_target, float p_time)
    {
        reset();

        m_b_active = false;
        // _b_fallback marks the tween as in progress; reset and on_compl_fallback both clear it.
        _b_fallback = true;

        _evt_move = e_event_move._e_invalid;

        Hashtable lHash = iTween.Hash();
        lHash.Add("oncomplete", "on_compl_fallback");
        lHash.Add("oncompletetarget", gameObject);
        lHash.Add("position", p_v_target);
        lHash.Add("time", p_time);
        lHash.Add("easetype", iTween.EaseType.linear);

        iTween.MoveTo(gameObject, lHash);
    }
    private void on_compl_fallback()
    {
        m_b_active = true;
        _b_fallback = false;
    }
    
    public void request_forward(Vector3 p_v_target, float p_time)
    {
        reset();

        m_b_active = false;
        // _b_forward lets stop_forward cut this tween short.
        _b_forward = true;


        _evt_move = e_event_move._e_invalid;

        Hashtable lHash = iTween.Hash();
        lHash.Add("oncomplete", "on_compl_forward");
        lHash.Add("oncompletetarget", gameObject);
        lHash.Add("position", p_v_target);
        lHash.Add("time", p_time);
        lHash.Add("easetype", iTween.EaseType.linear);

        iTween.MoveTo(gameObject, lHash);
    }

    public void stop_forward()
    {
        if (!_b_forward)
        {
            return;
        }
        // Stops iTween move tweens on this object, so on_compl_forward does not run; the flags are
        // therefore restored here instead.
        iTween.Stop(gameObject, "move");
        m_b_active = true;
        _b_forward = false;
    }

    private void on_compl_forward()
    {
        m_b_active = true;
        _b_forward = false;
    }
}
