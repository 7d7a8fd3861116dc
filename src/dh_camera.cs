/*
 * Drives a Unity camera around a look point held in m_look_at. Each LateUpdate it places itself at
 * that point plus _v_direction scaled by m_distance and turns toward it, with _v_up as its up
 * vector. The public request methods stage targets, distances and field-of-view values and raise
 * flags that Update and LateUpdate read on later frames: m_update makes Update copy _dh_info_next
 * into the live fields, _b_arrive makes LateUpdate glide the look point toward its goal, and
 * _b_check_arrive fires _cb_arrive once when it gets near. _type picks that goal, and zooms,
 * iTween shakes, an orbit camera and a scripted production path (pd_camera) pause or take over
 * placement through shared flags such as _b_prod_skill and _b_processing_shake.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class dh_camera : MonoBehaviour
{
    /// <summary>
    /// Selects the look-point goal in LateUpdate: _force and _follow chase _target, while _switch
    /// chases m_move.
    /// </summary>
    public e_camera_type        _type               = e_camera_type._force;
    /// <summary>
    /// When set, LateUpdate and force_setting copy its position and rotation onto _target every
    /// frame, so _target must be non-null whenever this is.
    /// </summary>
    public Transform            _follow_target      = null;
    public Transform            _target             = null;
    /// <summary>
    /// Length of the offset from the look point to the camera; m_height is stored and saved
    /// alongside it but does not enter the placement math.
    /// </summary>
    public  float   m_distance      = 10.0f;
    public  float   m_height        = 5.0f;
    /// <summary>
    /// Unit offset from the look point toward the camera; setting_cam and force_swich_cam derive it
    /// from a reference camera.
    /// </summary>
    public  Vector3 _v_direction    = Vector3.forward;
    public  Vector3 _v_up           = Vector3.up;
    /// <summary>
    /// Despite its name, this scales the field-of-view lerp rate in LateUpdate, together with
    /// _fov_damp.
    /// </summary>
    public  float   m_height_damping    = 2.0f;
    public  float   _rotation_damping   = 3.0f;
    /// <summary>
    /// Per-second lerp factor for the look-point glide; at 1.0 and 50 frames per second each frame
    /// closes about 2% of the remaining gap.
    /// </summary>
    public  float   _dist_damping       = 1.0f;
    /// <summary>
    /// Horizontal radius within which a pending arrival callback fires.
    /// </summary>
    public  float   m_limit_dist        = 0.5f;
    private Vector3 _cur_pos            = Vector3.zero;
    public  Transform _tf_self          = null;
    public  Camera    _camera           = null;
    public  bool    m_b_force           = false;
    public  bool    _b_save             = false;
    
    public  bool    m_b_drag            = false;
    /// <summary>
    /// True while the look point glides toward its goal; cleared once the horizontal gap falls
    /// below 0.001.
    /// </summary>
    public  bool    _b_arrive           = false;
    /// <summary>
    /// One-shot request for Update to copy _dh_info_next into the live distance, fov, height and
    /// m_move.
    /// </summary>
    public  bool    m_update            = false;
    public  bool    m_b_switch          = false;

    public  bool    m_b_follow          = true;
    /// <summary>
    /// Dual use: drag deltas accumulate here, and in _switch mode it is also the glide goal.
    /// </summary>
    public  Vector3 m_move              = Vector3.zero;
    public  Vector3 m_look_at           = Vector3.zero;
    public  float   m_pan_speed         = 50.0f;
    public  float   m_fov               = 45.0f;

    public  bool    m_test_top_view     = false;
    public  bool    m_test_def_view     = false;

    /// <summary>
    /// Defaults captured in Start and reapplied by set_default_view.
    /// </summary>
    public dh_camera_info   _dh_info_df         = new dh_camera_info();

    /// <summary>
    /// Staged values that Update copies into the live fields when m_update is set.
    /// </summary>
    public dh_camera_info   _dh_info_next       = new dh_camera_info(); // 다음위치
    /// <summary>
    /// Snapshot written by save_info and save_info_prod_skill, read back by switch_save_info and
    /// force_switch_save_info and by the damping restore in setting_cam and swich_cam.
    /// </summary>
    public dh_camera_info   _info_save          = new dh_camera_info(); // 저장

    public dh_camera_info   _info_follow        = new dh_camera_info();
        
    public TweenFOV         _tw_fov             = null;     // 줌 조절

    public  query_zoom      _query_zoom         = null;     // 줌 이후 호출될 메서드

    public Camera           _rtt_camera     = null;         // 랜더투 카메라
        
    public query_empty      _cb_arrive          = null;     // 도착했을때 체크
    /// <summary>
    /// Arms _cb_arrive; it is cleared when the callback fires, so the callback runs once per
    /// request.
    /// </summary>
    public bool             _b_check_arrive     = false;

    /// <summary>
    /// Set once set_follow measures the follow distance; reset_camera clears it so the next follow
    /// re-measures.
    /// </summary>
    private bool            _b_init_follow_dist = false;    // 카메라 거리
    public bool             _b_fc_set           = false;

    public float            _fc_dist            = 6.0f;     // 원거리
    public float            _fc_height          = 7.0f;     // 높이

    public pr_camera        _orbit_cam          = null;     // orbit camera
    public bool             _b_move_speed       = true;     // 무빙 유무
    public bool             _b_calc_trans       = false;

    public  List<Camera>    _lst_rtt            = new List<Camera>();   // 랜더투

    public  pd_camera       _prod_skill_cam     = null;     // 연출 카메라
    public  bool            _b_prod_skill       = false;    // 연출중

    public Camera           _eff_cam            = null;
    public Camera           _eff_main_cam       = null;

    public  float           _cur_rot_angle      = 0.0f;    

    public  Vector3         _v_amount           = new Vector3( 1.0f, 0.5f, 1.0f );
    public  float           _t_vib              = 0.2f;         // magnitude, duration ..

    public  float           _save_fov           = 0.0f;         // 저장 fov

    public  float           _critical_fov       = 30.0f;     // 최소 줌 인
    public  float           _critical_fov_damp  = 5.0f;
    
    public  Vector3         _v_calc_center_pos  = Vector3.zero; // 중심점..

    public  bool            _b_zoom_in_out      = false;

    /// <summary>
    /// True while the FOV lerps back to _save_fov after a zoom-and-back; once it gets there,
    /// _fov_damp returns to 1.
    /// </summary>
    bool                    _b_return_fov       = false;
    public  bool            _b_processing_shake = false;
    /// <summary>
    /// Start replaces both initial values with the camera's own far and near clip planes, which
    /// return_near_far puts back.
    /// </summary>
    public  float           _f_far              = 0.1f;
    public  float           _f_near             = 100f;
    private bool            _b_zoom_in          = false; // 줌인일때..       

    public int              _idx_switch_cam     = 0;

    public  List<vib_info>  _lst_vib_info       = new List<vib_info>();

    /// <summary>
    /// Multiplier on the FOV lerp rate; request_zoom_and_back raises it and LateUpdate resets it to
    /// 1 once the return finishes.
    /// </summary>
    public  float           _fov_damp           = 1.0f;

    /// <summary>
    /// When set, the next switch_orbit_cam_min_max call only clears it and returns.
    /// </summary>
    public bool             _b_skip_switch_cam  = false;
    public  iTween.EaseType _type_skill_pd      = iTween.EaseType.easeInOutSine;

    /// <summary>
    /// Scratch transforms that request_switch repositions as the start points of the production
    /// camera path and look path.
    /// </summary>
    public   Transform      _tf_temp_pos        = null;
    public   Transform      _tf_temp_look       = null;
    public   obj_pd_skill   _pd_temp            = null;
    

    /// <summary>
    /// Needs _camera assigned beforehand, because the clip planes are read from it.
    /// </summary>
    void Start( )
    {
        _dh_info_df._dist   = m_distance;
        _dh_info_df._fov    = m_fov;
        _dh_info_df._height = m_height;
        _dh_info_df._look_at = m_look_at;

        _tf_self            = transform;

        _f_far = _camera.farClipPlane;
        _f_near = _camera.nearClipPlane;
    }

    void Update( )
    {
        // Inspector test toggles: each runs once and clears itself.
        if( m_test_top_view )
        {
            set_top_view();
            m_test_top_view = false;
        }

        if( m_test_def_view )
        {
            set_default_view( Vector3.zero );
            m_test_def_view = false;
        }

        // Since Update runs before LateUpdate, values staged by a request become live in the same
        // frame's placement. Note that _dh_info_next._look_at lands in m_move, which _switch mode
        // glides toward.
        if( m_update )
        {
            m_distance      = _dh_info_next._dist;
            m_fov           = _dh_info_next._fov;
            m_height        = _dh_info_next._height;
            m_move          = _dh_info_next._look_at;
            m_update        = false;
        }
    }

    void LateUpdate()
    {
        // While a production path runs, this component leaves its own transform alone and only
        // keeps the HUD and the effect camera's clip planes, FOV and pose in step with it.
        if( _b_prod_skill )
        {
            if( null != mgr_gui.singleton )
            {
                mgr_gui.singleton.update_hud();
            }

            if( _eff_main_cam != null )
            {
                _eff_main_cam.nearClipPlane     = _camera.nearClipPlane;
                _eff_main_cam.farClipPlane      = _camera.farClipPlane;
                _eff_main_cam.fieldOfView       = _camera.fieldOfView;


                _eff_main_cam.transform.position  = _tf_self.position;
                _eff_main_cam.transform.rotation  = _tf_self.rotation;
            }

            return;
        }
        
        // Keeps _target on the followed transform; this assumes _target is assigned.
        if( null != _follow_target )
        {          
            _target.position = _follow_target.position;
            _target.rotation = _follow_target.rotation;
        }

        if( _type == e_camera_type._force && null != _target )
        {
            Vector3 v_pos = _target.position;

            // The gap is measured on the XZ plane before this frame's lerp step. With m_limit_dist
            // 0.5 the callback fires once the horizontal gap drops under 0.5, and the glide
            // continues until the gap is under 0.001. After that the else branch pins the look
            // point to the target.
            if( _b_arrive )
            {
                Vector3 v_dir = m_look_at - v_pos;
                Vector3 v_rev = v_pos - m_look_at;
                v_dir.y = 0.0f;
                float dist = v_dir.magnitude;

                m_look_at = Vector3.Lerp( m_look_at, v_pos, ( _dist_damping * Time.deltaTime ) );

                if( _b_check_arrive && dist < m_limit_dist )
                {
                    _b_check_arrive = false;

                    if( null != _cb_arrive )
                    {
                        _cb_arrive();
                    }
                }

                if( dist < 0.001f )
                {
                    _b_arrive = false;
                }
            }
            else
            {
                m_look_at.Set( v_pos.x, v_pos.y, v_pos.z );
            }
        }

        // Same glide, but toward m_move; on reaching m_limit_dist the switch flag and m_move are
        // cleared before the callback runs.
        if( _type == e_camera_type._switch )
        {
            if( _b_arrive )
            {
                Vector3 v_dir = m_move - m_look_at;
                v_dir.y = 0.0f;
                float dist = v_dir.magnitude;
                m_look_at = Vector3.Lerp( m_look_at, m_move, ( _dist_damping * Time.deltaTime ) );

                if( _b_check_arrive && dist < m_limit_dist )
                {
                    m_b_switch          = false;                    
                    m_move              = Vector3.zero;

                    _b_check_arrive     = false;

                    if( null != _cb_arrive )
                    {
                        _cb_arrive();
                    }
                }

                if( dist < 0.001f )
                {
                    _b_arrive = false;
                }
            }
        }

        // Same glide and arrival rules as _force, aimed at _target.
        if( _type == e_camera_type._follow )
        {
            if( null != _target )
            {
                Vector3 v_pos = _target.position;

                if( _b_arrive )
                {
                    Vector3 v_dir = m_look_at - _target.position;
                    v_dir.y = 0.0f;
                    float dist = v_dir.magnitude;
                    m_look_at = Vector3.Lerp( m_look_at, _target.position, ( _dist_damping * Time.deltaTime ) );

                    if( _b_check_arrive && dist < m_limit_dist )
                    {
                        _b_check_arrive = false;

                        if( null != _cb_arrive )
                        {
                            _cb_arrive();
                        }
                    }

                    if( dist < 0.001f )
                    {
                        _b_arrive = false;
                    }
                }
                else
                {
                    m_look_at.Set( v_pos.x, v_pos.y, v_pos.z );
                }
            }
        }
        else
        {
            // This branch pairs with the _follow test alone, so dragging pans in _force and
            // _switch modes too, consuming m_move each frame.
            if( m_b_drag )
            {
                m_look_at += m_move;
                m_move = Vector3.zero;
            }
        }

        

        if( null != _camera )
        {
            // Exponential FOV approach: with m_height_damping 2, _fov_damp 1 and a 0.02 s frame,
            // each frame closes 4% of the gap to m_fov.
            _camera.fieldOfView = Mathf.Lerp( _camera.fieldOfView, m_fov, m_height_damping * _fov_damp * Time.deltaTime );
            
            if( _eff_main_cam != null )
            {
                _eff_main_cam.fieldOfView = _camera.fieldOfView;
            }

            // Ends a zoom-and-back once the FOV is back at the saved value, restoring the normal
            // lerp rate.
            if( _b_return_fov && Mathf.Approximately( _camera.fieldOfView, _save_fov ) )
            {
                _fov_damp       = 1.0f;
                _b_return_fov   = false;
            }

            bool        b_bussy     = false;

            // During a shake, the position is not rewritten below, so the offset iTween applies to
            // this object is kept.
            if( _b_processing_shake )
            {
                if ( null != mgr_gui.singleton )
                {
                    mgr_gui.singleton.update_hud();
                }

                b_bussy = true;
            }

            // Zoom-and-back: when the FOV reaches the zoom target, m_fov is switched back to the
            // saved value and the return phase begins. Placement is skipped for the whole zoom
            // phase.
            if( _b_zoom_in_out )
            {
                if( Mathf.Approximately( _camera.fieldOfView, m_fov ) )
                {
                    return_zoom_fov();
                    _b_zoom_in_out = false;
                }
                
                if ( null != mgr_gui.singleton )
                {
                    mgr_gui.singleton.update_hud();
                }

                b_bussy = true;
            }

            if( b_bussy )
            {
                return;
            }
        }

        // The camera sits at look point plus direction times distance. For example, look point
        // (0,0,0), direction (0,0.6,-0.8) and distance 10 put it at (0,6,-8).
        _cur_pos =  m_look_at;
        _cur_pos += _v_direction * m_distance;

        _tf_self.position = _cur_pos;
        _tf_self.LookAt( m_look_at );

        // Rebuilds the rotation from the same forward with _v_up as up, so the roll follows _v_up
        // instead of world up.
        _tf_self.localRotation = Quaternion.LookRotation( _tf_self.forward, _v_up );


        if( null != _eff_main_cam )
        {
            _eff_main_cam.nearClipPlane = _camera.nearClipPlane;
            _eff_main_cam.farClipPlane  = _camera.farClipPlane;


            _eff_main_cam.transform.position    = _tf_self.position;
            _eff_main_cam.transform.rotation    = _tf_self.rotation;
        }

        // mgr_input.singleton is used here without a null test, so it must exist while placement
        // runs.
        mgr_input.singleton.set_rotation_light_to_cam();

        if( null != mgr_gui.singleton )
        {
            mgr_gui.singleton.update_hud();
        } 
    }

    /// <summary>
    /// Detaches the follow target and lets the next set_follow(obj_container) re-measure
    /// m_distance.
    /// </summary>
    public void reset_camera()
    {
        _follow_target = null;
        _b_init_follow_dist = false;
    }

    /// <summary>
    /// Returns true only in _follow mode with a _target; p_obj is not consulted.
    /// </summary>
    public bool is_enable_upate_target( GameObject p_obj )
    {
        if( _type != e_camera_type._follow )
        {
            return false;
        }

        if( null == _target )
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Accumulates a pan offset that LateUpdate adds to the look point while dragging.
    /// </summary>
    public void add_to_position( float dx, float dy, float dz )
    {
        m_move += new Vector3( dx, dy, dz );
    }

    /// <summary>
    /// Passing false while not in _follow changes nothing. Passing true while already in _follow
    /// also changes nothing. Passing false while in _follow leaves _follow for _switch with no
    /// glide. Passing true from another mode makes the mode _follow and rechecks arrival.
    /// </summary>
    public void set_follow( bool p_val )
    {
        if( p_val == false )
        {
            if( _type == e_camera_type._follow )
            {
                _type           = e_camera_type._switch;
                _b_arrive       = false;
                _b_check_arrive = false;
                m_move          = Vector3.zero;
            }

            return;
        }
        else
        {
            if( _type == e_camera_type._follow )
            {
                return;
            }
        }

        // Entering _follow starts a glide from the current look point to _target with the arrival
        // callback armed; _follow_target is left as it was.
        _type               = e_camera_type._follow;
        
        _b_arrive           = true;

        _b_check_arrive     = true;
    }

    /// <summary>
    /// Measures the camera-to-target distance only on the first call after reset_camera. It records
    /// the current yaw in _info_follow only when entering _follow from another mode. The staged
    /// _dh_info_next values plus m_update make the next Update re-copy them, and _b_arrive glides
    /// the look point onto the new target. _target must be set, since LateUpdate copies the
    /// followed pose into it.
    /// </summary>
    public void set_follow( obj_container p_con )
    {
        _follow_target  = p_con.get_tf();

        if( _b_init_follow_dist == false )
        {
            Vector3 diff = _follow_target.position - _tf_self.position;            
            m_distance = diff.magnitude;
            _b_init_follow_dist = true;
        }

        if( _type != e_camera_type._follow )
        {
            _info_follow._rot_angle = _tf_self.eulerAngles.y;
        }


        _dh_info_next._dist     = m_distance;
        _dh_info_next._fov      = m_fov;
        _dh_info_next._height   = m_height;

        _type               = e_camera_type._follow;

        m_update            = true;
        _b_arrive           = true;

        _b_check_arrive     = true;
    }

    /// <summary>
    /// Like set_follow(obj_container), but it re-measures m_distance on every call and switches to
    /// _force, gliding the look point toward the followed transform.
    /// </summary>
    public void set_force( obj_container p_con )
    {
        _follow_target      = p_con.get_tf();

        Vector3 diff        = _follow_target.position - _tf_self.position;            
        m_distance          = diff.magnitude;


        m_update            = true;
        _b_arrive           = true;

        _b_check_arrive     = true;
        _type               = e_camera_type._force;
    }

    public void set_top_view()
    {
    }

    /// <summary>
    /// Restores the Start defaults and glides to p_move. Update copies _look_at into m_move, then
    /// LateUpdate's _switch branch lerps the look point there and fires _cb_arrive within
    /// m_limit_dist.
    /// </summary>
    public void set_default_view( Vector3 p_move )
    {
        _dh_info_next._dist     = _dh_info_df._dist;
        _dh_info_next._fov      = _dh_info_df._fov;
        _dh_info_next._height   = _dh_info_df._height;
        _dh_info_next._look_at  = p_move;
        _dh_info_next._type     = e_camera_type._switch;

        m_update         = true;
        _b_arrive        = true;

        _b_check_arrive  = true;
        _type            = e_camera_type._switch;
    }

    /// <summary>
    /// Drives the FOV through _tw_fov from the current value to p_val and remembers the start in
    /// _save_fov. For example, 45 to 30 is a narrowing, so _b_zoom_in is true, while 30 to 45
    /// leaves it false. _tw_fov must be assigned.
    /// </summary>
    public void request_zoom( float p_val )
    {
        _b_zoom_in          = false;
        _tw_fov.from        = _camera.fieldOfView;
        _tw_fov.to          = p_val;

        _save_fov           = _camera.fieldOfView;

        if( _tw_fov.from > _tw_fov.to )
        {
            _b_zoom_in = true;
        }

        _tw_fov.ResetToBeginning();
        _tw_fov.enabled = true;
    }

    /// <summary>
    /// Commits the tween's end value to m_fov, so LateUpdate's lerp holds it instead of pulling the
    /// FOV back, then reports the zoom direction to _query_zoom.
    /// </summary>
    public void finish_zoom()
    {
        m_fov = _tw_fov.to;

        if( null != _query_zoom )
        {
            _query_zoom( _b_zoom_in );
        }
    }

    /// <summary>
    /// Starts a zoom that returns by itself. For example, m_fov 45, p_val 30 and p_damp 3 make
    /// LateUpdate lerp toward 30 at three times the normal rate. On reaching 30, return_zoom_fov
    /// sets m_fov back to 45, and once the FOV is back at 45, _fov_damp returns to 1.
    /// </summary>
    public void request_zoom_and_back( float p_val, float p_damp )
    {
        _save_fov           = m_fov;
        m_fov               = p_val;
        _fov_damp           = p_damp;
        _b_zoom_in_out      = true;

        _b_return_fov       = false;
    }

    /// <summary>
    /// LateUpdate calls this when the zoom-in phase arrives; it can also be called directly to
    /// start the return.
    /// </summary>
    public void return_zoom_fov()
    {
        m_fov = _save_fov;
        _b_return_fov = true;
    }

    /// <summary>
    /// iTween oncomplete target of request_shake; it reopens placement in LateUpdate.
    /// </summary>
    public void on_complete_shake_camera()
    {
        _b_processing_shake = false;
    }

    /// <summary>
    /// Starts a position shake through iTween unless the loaded scene has _b_skill_cam set.
    /// iTween.Stop first halts every iTween on this object, so a new shake replaces one in
    /// progress. mgr_loader.singleton must exist.
    /// </summary>
    public void request_shake( Vector3 p_v_amount , float p_time )
    {
        // 스킬 카메라일 때 
        db_scene _db_cur_map = mgr_loader.singleton._db_scene;
                
        // 진동을 주지 말자
        if ( null != _db_cur_map && _db_cur_map._b_skill_cam == true )
        {
            return;
        }

        iTween.Stop( gameObject );

        iTween.ShakePosition(
            gameObject, iTween.Hash(
                "amount", p_v_amount, "time", p_time, 
                "oncompletetarget", gameObject, "oncomplete", "on_complete_shake_camera" 
            )
        );

        // LateUpdate skips placement while this is set, until on_complete_shake_camera clears it.
        _b_processing_shake = true;
    }

    public bool process_drag()
    {
        return false;
    }

    /// <summary>
    /// Pans opposite to pointer motion on the XZ plane: screen x maps to world x and screen y to
    /// world z. For example, delta.x 10 at m_pan_speed 50 and a 0.02 s frame gives dx -10.
    /// </summary>
    void OnDrag( Vector2 delta )
    {
        float dx = -1f * delta.x * m_pan_speed * Time.deltaTime;
        float dz = -1f * delta.y * m_pan_speed * Time.deltaTime;

        add_to_position( dx, 0f, dz );

        m_b_drag        = true;
    }


    /// <summary>
    /// Pressing drops out of _follow so the drag can pan freely; releasing stops LateUpdate from
    /// applying m_move.
    /// </summary>
    void OnPress( bool pressed )
    {
        if( pressed == false )
        {
            m_b_drag   = false;
        }
        else
        {
            set_follow( false );
        }
    }

    /// <summary>
    /// With no render-to-texture camera assigned, this reports true.
    /// </summary>
    public bool is_active_rtt()
    {
        if( null == _rtt_camera )
        {
            return true;
        }

        return _rtt_camera.gameObject.activeSelf;
    }

    public void set_active_rtt( bool p_val )
    {
        if( null == _rtt_camera )
        {
            return;
        }

        _rtt_camera.gameObject.SetActive( p_val );
    }

    // 랜더투 카메라 위치 조정
    public void set_rtt_transfom( Transform p_tf )
    {
        if( null == _rtt_camera )
        {
            return;
        }    

        _rtt_camera.transform.position = p_tf.position;
        _rtt_camera.transform.rotation = p_tf.rotation;
    }

    /// <summary>
    /// The slot methods ignore indexes at or beyond the list count and do nothing in that case.
    /// </summary>
    public void set_active_rtt( int p_slot, bool p_val )
    {
        if( _lst_rtt.Count == 0 || _lst_rtt.Count <= p_slot )
        {
            return;
        }

        _lst_rtt[p_slot].gameObject.SetActive( p_val );
    }

    public void set_rtt_transfom( int p_slot, Transform p_tf )
    {
        if( _lst_rtt.Count == 0 || _lst_rtt.Count <= p_slot )
        {
            return;
        }

        _lst_rtt[p_slot].transform.position    = p_tf.position;
        _lst_rtt[p_slot].transform.rotation    = p_tf.rotation;
    }

    /// <summary>
    /// An out-of-range slot yields 45 degrees.
    /// </summary>
    public float get_rtt_fov( int p_slot )
    {
        if( _lst_rtt.Count == 0 || _lst_rtt.Count <= p_slot )
        {
            return 45.0f;
        }

        return _lst_rtt[p_slot].fieldOfView;
    }

    public void set_rtt_fov( int p_slot, float p_fov )
    {
        if( _lst_rtt.Count == 0 || _lst_rtt.Count <= p_slot )
        {
            return;
        }
        
        _lst_rtt[p_slot].fieldOfView = p_fov;
    }

    public Camera get_rtt( int p_slot )
    {
        if( _lst_rtt.Count == 0 || _lst_rtt.Count <= p_slot )
        {
            return null;
        }

        return _lst_rtt[p_slot];
    }

    public void set_fc( bool p_val )
    {
        _b_fc_set = p_val;
    }

    /// <summary>
    /// Snaps this camera onto a reference camera's pose around p_target_pos, with no glide. For
    /// example, a reference at (0,10,-10) and a target at the origin give m_height 10, m_distance
    /// about 14.14 and _v_direction (0,0.707,-0.707), so LateUpdate reproduces the same position.
    /// Any running production path is ended, the tween and callbacks are dropped and the orbit
    /// camera is turned off. mgr_blackboard.singleton must exist.
    /// </summary>
    public void setting_cam( Transform p_target_cam, Transform p_target_pos )
    {
        mgr_blackboard.singleton.force_finish_pd_skill();

        if( null != _tw_fov )
        {
            _tw_fov.enabled = false;
        }

       _query_zoom = null; 

       this.enabled = true;

        if( null != _orbit_cam )
        {
            _orbit_cam.enabled = false;
        }
                
        m_height        = Mathf.Abs( p_target_cam.position.y - p_target_pos.position.y );

        _target         = p_target_pos;

        Camera c_cur    = p_target_cam.gameObject.GetComponent<Camera>();

        if( null != c_cur )
        {
            m_fov       = c_cur.fieldOfView;
            _camera.fieldOfView = m_fov;
        }

        Vector3 v_diff  = p_target_cam.position - p_target_pos.position;
        m_distance      = v_diff.magnitude;
        _v_direction    = v_diff;
        _v_direction.Normalize();

        _v_up           = p_target_cam.up;
        
        // After save_info zeroed the rotation damping, this puts the saved value back and consumes
        // the save.
        if( _b_save )
        {
            _rotation_damping = _info_save._damp_rot;
        }
        
        
        if( null != _cb_arrive )
        {
            _cb_arrive = null;
        }

        if( null != _query_zoom )
        {
            _query_zoom = null;
        }
                       
        m_move = p_target_pos.position;
        _follow_target = null;

        // With _b_arrive off, LateUpdate's _force branch pins the look point to _target each
        // frame.
        _b_arrive           = false;
        _b_save             = false;
        m_update            = false;        

        _b_check_arrive     = false;

        _type          = e_camera_type._force;

        _tf_self.position = p_target_cam.position;
        _tf_self.rotation = p_target_cam.rotation;
    }

    /// <summary>
    /// Glides the look point from the current _target to p_target_cam's position at rate p_damping
    /// and calls p_query once within m_limit_dist. m_look_at is read from the old _target before
    /// _target is replaced, so _target must already be set. m_height comes from p_target_cam's
    /// local y rather than a difference of world heights.
    /// </summary>
    public void request_cam( Transform p_target_cam, float p_damping, query_empty p_query )
    {
        if( null != _tw_fov )
        {
            _tw_fov.enabled = false;
        }

        _query_zoom     = null; 

        this.enabled    = true;          

        if( null != _orbit_cam )
        {
            _orbit_cam.enabled = false;
        }
                  
        m_height        = p_target_cam.localPosition.y;

        Camera c_cur    = p_target_cam.gameObject.GetComponent<Camera>();

        if( null != c_cur )
        {
            m_fov = c_cur.fieldOfView;
        }

        _dist_damping   = p_damping;

        if( null != _cb_arrive )
        {
            _cb_arrive = null;
        }

        if( null != _query_zoom )
        {
            _query_zoom = null;
        }

        _cb_arrive = p_query;
        
        Vector3 v       = _target.position;
        m_look_at.Set( v.x, v.y, v.z );        

        _target         = p_target_cam;

        _dh_info_next._dist     = m_distance;
        _dh_info_next._fov      = m_fov;
        _dh_info_next._height   = m_height;
        _dh_info_next._type     = e_camera_type._force;

        _type          = e_camera_type._force;

        _follow_target = null;
        _b_arrive           = true;
        _b_check_arrive     = true;
        _b_save             = false;

        _b_move_speed       = true;

        m_update            = true;
    }

    /// <summary>
    /// Stages _force mode on p_target_pos and turns it to face along p_target_cam's forward. It
    /// then hands the move to request_switch, which saves the current state and runs a production
    /// path. The arrival check stays off because p_query goes to that path instead.
    /// </summary>
    public void swich_cam( Transform p_target_cam, Transform p_target_pos, float p_time, query_empty p_query )
    {
        mgr_blackboard.singleton.force_finish_pd_skill();

        if( null != _tw_fov )
        {
            _tw_fov.enabled = false;
        }

        _query_zoom = null; 

        this.enabled = true;

        if( null != _orbit_cam )
        {
            _orbit_cam.enabled = false;
        }
                  
        m_height        = Mathf.Abs( p_target_cam.position.y - p_target_pos.position.y );

        Camera c_cur    = p_target_cam.gameObject.GetComponent<Camera>();

        if( null != c_cur )
        {
            m_fov = c_cur.fieldOfView;
        }

        if( _b_save )
        {
            _rotation_damping = _info_save._damp_rot;
        }

        if( null != _cb_arrive )
        {
            _cb_arrive = null;
        }

        if( null != _query_zoom )
        {
            _query_zoom = null;
        }
                       
        _target            = p_target_pos;
        _target.rotation   = Quaternion.LookRotation( p_target_cam.forward );

        _dh_info_next._dist     = m_distance;
        _dh_info_next._fov      = m_fov;
        _dh_info_next._height   = m_height;
        _dh_info_next._type     = e_camera_type._force;

        _type             = e_camera_type._force;

        _follow_target    = null;
        _b_arrive         = true;
        _b_check_arrive   = false;
        _b_save           = false;        

        m_update          = true;

        request_switch( p_target_cam, p_target_pos, p_time, p_query );
    }


    /// <summary>
    /// Snapshots the live settings and the target pose into _info_save for a later
    /// switch_save_info. It zeros the rotation damping until setting_cam or swich_cam restores it.
    /// _target must be set.
    /// </summary>
    public void save_info()
    {
        _info_save._height   = m_height;
        _info_save._fov      = m_fov;
        _info_save._dist     = m_distance;
        _info_save._pos      = _target.position;
        _info_save._rot      = _target.rotation; 
        _info_save._damp_rot = _rotation_damping;
        _info_save._damp_dist = _dist_damping;
        _info_save._type      = _type;

        _rotation_damping = 0.0f;

        _b_save          = true;

        
    }

    /// <summary>
    /// Same snapshot as save_info, but it keeps the rotation damping; the request_switch family
    /// calls it before starting a production path.
    /// </summary>
    public void save_info_prod_skill()
    {
        _info_save._height   = m_height;
        _info_save._fov      = m_fov;
        _info_save._dist     = m_distance;
        _info_save._pos      = _target.position;
        _info_save._rot      = _target.rotation; 
        _info_save._damp_rot = _rotation_damping;
        _info_save._damp_dist = _dist_damping;
        _info_save._type      = _type;


        _b_save          = true;
    }

    /// <summary>
    /// Returns to the snapshot: settings and damping are restored, _target is moved back to the
    /// saved pose, and the look point glides there in the saved mode, calling p_query on arrival.
    /// m_update makes the next Update re-copy _dh_info_next, including its _look_at into m_move.
    /// </summary>
    public void switch_save_info( query_empty p_query )
    {
        if( null != _orbit_cam )
        {
            _orbit_cam.enabled = false;
        }
                        
        m_height            = _info_save._height;
        m_fov               = _info_save._fov;
        m_distance          = _info_save._dist;

        _rotation_damping   = _info_save._damp_rot;
        _dist_damping       = _info_save._damp_dist;

        _target.position    = _info_save._pos;
        _target.rotation    = _info_save._rot;

        _dh_info_next._dist     = m_distance;
        _dh_info_next._fov      = m_fov;
        _dh_info_next._height   = m_height;
        _dh_info_next._type     = _info_save._type;

        _type               = _info_save._type;

        _cb_arrive          = p_query;

         _b_arrive           = true;
        _b_check_arrive     = true;
        _b_save             = false;

        _b_move_speed       = false;

        m_update            = true;

         Debug.Log( string.Format( "######################## dh_camera switch_save_info {0}", _info_save._fov ) );
    }

    /// <summary>
    /// Same restore as switch_save_info, but force_setting places the camera at once instead of
    /// gliding, and m_update stays off.
    /// </summary>
    public void force_switch_save_info( query_empty p_query )
    {
        if( null != _orbit_cam )
        {
            _orbit_cam.enabled = false;
        }

        m_height            = _info_save._height;
        m_fov               = _info_save._fov;
        m_distance          = _info_save._dist;

        _rotation_damping   = _info_save._damp_rot;
        _dist_damping       = _info_save._damp_dist;

        _target.position    = _info_save._pos;
        _target.rotation    = _info_save._rot;

        _dh_info_next._dist     = m_distance;
        _dh_info_next._fov      = m_fov;
        _dh_info_next._height   = m_height;
        _dh_info_next._type     = _info_save._type;

        _type               = _info_save._type;

        _cb_arrive          = p_query;

        _b_arrive           = true;
        _b_check_arrive     = true;
        _b_save             = false;

        _b_move_speed       = false;

        m_update            = false;

        force_setting();
    }

    /// <summary>
    /// Hands control to the orbit camera; disabling this component stops its Update and LateUpdate.
    /// </summary>
    public void switch_orbit_cam( Transform p_target )
    {
        if( null == _orbit_cam)
        {
            return;
        }

        this.enabled        = false;

        _orbit_cam.enabled  = true;

        _orbit_cam.set_target( p_target );
    }

    /// <summary>
    /// Hands control to the orbit camera with rotation limits around p_cam's current angles. It
    /// does nothing when a one-shot skip is pending or the orbit camera's _b_block_init is set.
    /// </summary>
    public void switch_orbit_cam_min_max( Transform p_cam, Transform p_target )
    {
        if( null == _orbit_cam )
        {
            return;
        }

        // 한번만 타지네!!
        if( _b_skip_switch_cam )
        {
            _b_skip_switch_cam = false;
            return;
        }

        if( _orbit_cam._b_block_init )
        {
            return; // 준비 중일 때는 안된다
        }
            
        this.enabled = false;

        _orbit_cam.init_target( p_cam, p_target );

        Vector3 v_angle          = p_cam.eulerAngles;

        // For example, eulerAngles.x 30 with min and max limit angles of 20 gives limits 10 and
        // 50. Unity reports euler angles in [0,360), so a max can pass 360: 350 + 20 = 370 becomes
        // 359.9. A min passes -360 only with a limit angle above 360.
        _orbit_cam.xMinLimit     = v_angle.x - mgr_input.singleton._orb_x_min_limit_angle;
        _orbit_cam.xMaxLimit     = v_angle.x + mgr_input.singleton._orb_x_max_limit_angle;

        if( _orbit_cam.xMinLimit < -360f )
        {
            _orbit_cam.xMinLimit = -359.9f;
        }

        if( _orbit_cam.xMaxLimit > 360f )
        {
            _orbit_cam.xMaxLimit = 359.9f;
        }


        _orbit_cam.yMinLimit     = v_angle.y - mgr_input.singleton._orb_y_limit_angle;
        _orbit_cam.yMaxLimit     = v_angle.y + mgr_input.singleton._orb_y_limit_angle;

        if( _orbit_cam.yMinLimit < -360f )
        {
            _orbit_cam.yMinLimit = -359.9f;
        }
        if( _orbit_cam.yMaxLimit > 360f )
        {
            _orbit_cam.yMaxLimit = 359.9f;
        }
                
        _orbit_cam._b_use_y_limit = true;

        _orbit_cam.enabled      = true;
    }

    public void set_orbit_block( bool p_val )
    {
        if( null == _orbit_cam )
        {
            return;
        }

        _orbit_cam._b_block_init = p_val;
    }

    /// <summary>
    /// Recenters the target on p_center and, if asked, zooms so that p_height fits vertically in
    /// view. It is skipped during production paths and in _follow mode.
    /// </summary>
    public void calc_fov( Vector3 p_center, float p_height, bool p_b_cal_fov, float p_min, float p_max )
    {
        if( _b_prod_skill )
        {
            return;
        }
                    
        if ( _type == e_camera_type._follow )
        {
            return;
        }


        if ( _target != null )
        {
            Vector3 v_pos = _target.transform.position;
            // Equality is exact per component and compares the target with its y zeroed, while the
            // target is placed 1 unit above p_center. With p_center.y at 0, a repeat call with the
            // same center returns here, which also skips the FOV step.
            _v_calc_center_pos.Set( v_pos.x, v_pos.y, v_pos.z );
            _v_calc_center_pos.y = 0.0f;

            // 정확하게 중심이 같다면...
            if ( _v_calc_center_pos.Equals( p_center ) )
            {
                return;
            }

            _v_calc_center_pos.x = p_center.x;
            _v_calc_center_pos.y = p_center.y + 1.0f;
            _v_calc_center_pos.z = p_center.z;

            _target.transform.position = _v_calc_center_pos;
            _b_arrive                  = true;
        }

        if ( !p_b_cal_fov )
        {
            return;
        }

        // 각도 구하기
        Vector3 p0 = p_center - _camera.transform.position;
        // Depth is measured along the camera's forward, not as a straight-line distance. For
        // example, p_height 10 at depth 20 gives atan(0.25) ≈ 14.04°, so fov ≈ 28.07° before the
        // clamp. A center behind the camera gives a negative angle, which the first clamp lifts to
        // p_min.
        float dist = Vector3.Dot( p0, _camera.transform.forward );
        float a    = Mathf.Atan( p_height * 0.5f / dist );
        float fov  = a * 2f * Mathf.Rad2Deg;

        if( p_min >= fov )
        {
            fov = p_min;
        }

        if( p_max <= fov )
        {
            fov = p_max;
        }

        request_zoom( fov );
    }
    
    public void change_near_far( float p_near, float p_far )
    {
        if( null == _camera )
        {
            return;
        }
        
        _camera.nearClipPlane   = p_near;
        _camera.farClipPlane    = p_far;
    }

    /// <summary>
    /// Restores the clip planes read in Start.
    /// </summary>
    public void return_near_far()
    {
        if( null == _camera )
        {
            return;
        }

        _camera.nearClipPlane   = _f_near;
        _camera.farClipPlane    = _f_far;
    }

    public void set_active_eff_cam( bool p_val )
    {
        if( null != _eff_cam )
        {
            _eff_cam.gameObject.SetActive( p_val );
        }
    }

    /// <summary>
    /// Performs one LateUpdate placement with no damping: the look point jumps to its goal and the
    /// HUD and light follow. The FOV is set outright, but only in _force mode. In _switch mode the
    /// jump to m_move happens only while _b_arrive is set.
    /// </summary>
    public void force_setting()
    {
        if( null != _follow_target )
        {
            _target.position = _follow_target.position;
            _target.rotation = _follow_target.rotation;
        }

        if( _type == e_camera_type._force )
        {
            if( null != _target )
            {
                Vector3 v_pos = _target.position;
                m_look_at.Set( v_pos.x, v_pos.y, v_pos.z );  
            }
        }
        else if( _type == e_camera_type._switch )
        {
            if( _b_arrive )
            {
                m_look_at = m_move;
            }
        }
        else if( _type == e_camera_type._follow )
        {
            if( null != _target )
            {
                Vector3 v_pos = _target.position;
                m_look_at.Set( v_pos.x, v_pos.y, v_pos.z );
            }
        }
        else
        {
            if( m_b_drag )
            {
                m_look_at += m_move;
                m_move = Vector3.zero;
            }
        }

        if( null != _camera && _type == e_camera_type._force )
        {
            _camera.fieldOfView = m_fov;
        }

        _cur_pos =  m_look_at;
        _cur_pos += _v_direction * m_distance;

        _tf_self.position = _cur_pos;
        _tf_self.LookAt( m_look_at );

        _tf_self.localRotation = Quaternion.LookRotation( _tf_self.forward, _v_up );

        
        mgr_input.singleton.set_rotation_light_to_cam();

        if( null != mgr_gui.singleton )
        {
            mgr_gui.singleton.update_hud();
        }
    }

    /// <summary>
    /// Same instant snap as setting_cam, except that it does not end a running production path.
    /// </summary>
    public void force_swich_cam( Transform p_target_cam, Transform p_target_pos )
    {
        if( null != _tw_fov )
        {
            _tw_fov.enabled = false;
        }

       _query_zoom = null; 

       this.enabled = true;

        if( null != _orbit_cam )
        {
            _orbit_cam.enabled = false;
        }
                
        m_height        = Mathf.Abs( p_target_cam.position.y - p_target_pos.position.y );

        _target         = p_target_pos;

        Camera c_cur    = p_target_cam.gameObject.GetComponent<Camera>();

        if( null != c_cur )
        {
            m_fov       = c_cur.fieldOfView;
            _camera.fieldOfView = m_fov;
        }

        Vector3 v_diff  = p_target_cam.position - p_target_pos.position;
        m_distance      = v_diff.magnitude;
        _v_direction    = v_diff;
        _v_direction.Normalize();

        _v_up           = p_target_cam.up;
        
        if( _b_save )
        {
            _rotation_damping = _info_save._damp_rot;
        }
        
        
        if( null != _cb_arrive )
        {
            _cb_arrive = null;
        }

        if( null != _query_zoom )
        {
            _query_zoom = null;
        }
                       
        m_move = p_target_pos.position;
        _follow_target = null;

        _b_arrive           = false;
        _b_save             = false;
        m_update            = false;        

        _b_check_arrive     = false;

        _type          = e_camera_type._force;

        _tf_self.position = p_target_cam.position;
        _tf_self.rotation = p_target_cam.rotation;
    }

	public void set_idx_switch_cam( int p_idx ) 
	{
		_idx_switch_cam = p_idx;
	}

    public int get_idx_switch_cam()
    {
        return _idx_switch_cam;
    }

    /// <summary>
    /// Starts a two-point production path through _prod_skill_cam. The camera travels from its
    /// current pose, copied into _tf_temp_pos, to p_target_cam, while its look point travels from
    /// one unit ahead of it (_tf_temp_look) to p_target_pos. The current state is saved first, and
    /// _b_prod_skill makes LateUpdate stand aside. It needs _target, _pd_temp, _tf_temp_pos and
    /// _tf_temp_look.
    /// </summary>
    public void request_switch( 
        Transform   p_target_cam, Transform p_target_pos, 
        float       p_time, query_empty p_callback )
    {
        if ( _target == null )
        {
            return;
        }

        if( null == _pd_temp )
        {
            return;
        }

        _cb_arrive = null;

        // 이전 정보 저장
        save_info_prod_skill();

        _b_prod_skill           = true;
        pd_camera a             = null;
        
        a = _prod_skill_cam;
        
        if( null != _camera )
        {
            // Copies the live FOV onto the start point's camera, if it has one.
            Camera  c_cur           = _tf_temp_pos.GetComponent<Camera>();
            
            if( null != c_cur )
            {
                c_cur.fieldOfView = _camera.fieldOfView;
            }          
        }
        
        _tf_temp_pos.position   = transform.position;
        _tf_temp_pos.rotation   = transform.rotation;
        

        _tf_temp_look.position  = transform.position + transform.forward;
        
        if( null == _pd_temp )
        {
            return;
        }


        _pd_temp.reset();
                
        // Order matters: camera points are added start then end, and look points likewise.
        Transform[]    tfs =
        {        
            _tf_temp_pos,
            p_target_cam,

            _tf_temp_look,
            p_target_pos
        };

        if( null == tfs[ 0 ] || null == tfs[ 1 ] || null == tfs[ 2 ] || null == tfs[ 3 ] )
        {
            return;
        }
        
        _pd_temp.add_pos_camera( tfs[ 0 ] );
        _pd_temp.add_pos_camera( tfs[ 1 ] );

        _pd_temp.add_pos_target( tfs[ 2 ] );
        _pd_temp.add_pos_target( tfs[ 3 ] );

        _pd_temp._type = _type_skill_pd;

        // A hold time of 0.001 s or less keeps whatever _t_hold _pd_temp already had.
        if ( p_time > 0.001f )
        {
            _pd_temp._t_hold = p_time;
        }
        
        if ( null != a )
        {
            a.build_pd_skill( _pd_temp );
            a.set_callback( p_callback );

            a.request_begin( 1.0f );
        }

    }

    /// <summary>
    /// Identical to request_switch, except that the ease type comes from mgr_blackboard's
    /// _type_skill_pd.
    /// </summary>
    public void request_switch_ex(
        Transform   p_target_cam, Transform p_target_pos,
        float       p_time, query_empty p_callback)
    {
        if ( _target == null )
        {
            return;
        }

        if( null == _pd_temp )
        {
            return;
        }

        _cb_arrive = null;

        // 이전 정보 저장
        save_info_prod_skill();

        _b_prod_skill           = true;
        pd_camera a             = null;

        a = _prod_skill_cam;

        if( null != _camera )
        {
            Camera  c_cur           = _tf_temp_pos.GetComponent<Camera>();

            if( null != c_cur )
            {
                c_cur.fieldOfView = _camera.fieldOfView;
            }
        }


        _tf_temp_pos.position   = transform.position;
        _tf_temp_pos.rotation   = transform.rotation;


        _tf_temp_look.position  = transform.position + transform.forward;

        if (null == _pd_temp)
        {
            return;
        }


        _pd_temp.reset();

        Transform[] tfs =
        {
            _tf_temp_pos,
            p_target_cam,

            _tf_temp_look,
            p_target_pos
        };

        if( null == tfs[ 0 ] || null == tfs[ 1 ] || null == tfs[ 2 ] || null == tfs[ 3 ] )
        {
            return;
        }

        _pd_temp.add_pos_camera( tfs[ 0 ] );
        _pd_temp.add_pos_camera( tfs[ 1 ] );

        _pd_temp.add_pos_target( tfs[ 2 ] );
        _pd_temp.add_pos_target( tfs[ 3 ] );

        _pd_temp._type = mgr_blackboard.singleton._type_skill_pd;

        if (p_time > 0.001f)
        {
            _pd_temp._t_hold = p_time;
        }
        
        if( null != a )
        {
            a.build_pd_skill( _pd_temp );
            a.set_callback( p_callback );

            a.request_begin( 1.0f );
        }
    }

    /// <summary>
    /// Identical to request_switch, except that the ease type comes from mgr_blackboard's
    /// _type_win_pd.
    /// </summary>
    public void request_switch_win_ex(
        Transform   p_target_cam, Transform p_target_pos,
        float       p_time, query_empty p_callback)
    {
        if (_target == null)
        {
            return;
        }

        if (null == _pd_temp)
        {
            return;
        }

        _cb_arrive = null;

        // 이전 정보 저장
        save_info_prod_skill();

        _b_prod_skill = true;
        pd_camera a = null;

        a = _prod_skill_cam;

        if (null != _camera)
        {
            Camera c_cur = _tf_temp_pos.GetComponent<Camera>();

            if (null != c_cur)
            {
                c_cur.fieldOfView = _camera.fieldOfView;
            }
        }


        _tf_temp_pos.position = transform.position;
        _tf_temp_pos.rotation = transform.rotation;


        _tf_temp_look.position = transform.position + transform.forward;

        if (null == _pd_temp)
        {
            return;
        }


        _pd_temp.reset();

        Transform[] tfs =
        {
            _tf_temp_pos,
            p_target_cam,

            _tf_temp_look,
            p_target_pos
        };

        if (null == tfs[0] || null == tfs[1] || null == tfs[2] || null == tfs[3])
        {
            return;
        }

        _pd_temp.add_pos_camera(tfs[0]);
        _pd_temp.add_pos_camera(tfs[1]);

        _pd_temp.add_pos_target(tfs[2]);
        _pd_temp.add_pos_target(tfs[3]);

        _pd_temp._type = mgr_blackboard.singleton._type_win_pd;

        if (p_time > 0.001f)
        {
            _pd_temp._t_hold = p_time;
        }

        if (null != a)
        {
            a.build_pd_skill(_pd_temp);
            a.set_callback(p_callback);

            a.request_begin(1.0f);
        }
    }
}
