/*
 * Points a marker at the screen edge toward a target that is off screen. Start picks the game
 * camera and the UI camera and sets m_rect to the unit viewport. Each frame, Update takes the
 * player transform from mgr_rule and projects the player and target into viewport space. If the
 * target is in front and inside the viewport, the marker sprite is hidden. Otherwise a long
 * segment runs from the player along the ground-plane direction to the target, and intersect_rect
 * places and turns _tf_marker where it crosses a viewport edge.
 */
using System;
using UnityEngine;

/// <summary>
/// ui_pos_marker
/// </summary>
public class ui_pos_marker : MonoBehaviour {
    public UISprite     _spr_marker = null; // marker
    public Transform    _target = null;     // target
    public Transform    _self = null;
    public Transform    _tf_marker = null;
    public Camera       _gcam = null;
    public Camera       _uicam = null;

    // step 1
    public Rect m_rect;
    public Vector3 m_v_top_left     = new Vector3( 0f, 0f, 0f );
    public Vector3 m_v_bottom_right = new Vector3( 1f, 1f, 0f );

    Vector2 _p1 = Vector2.zero;
    Vector2 _p2 = Vector2.zero;
    Vector2 _p3 = Vector2.zero;
    Vector2 _p4 = Vector2.zero;
    public Vector2 m_out = Vector2.zero;

    public Vector3 _v_result = Vector3.zero;
    public Vector3 _v_output = Vector3.zero;
    public Vector3 m_v_self_player = Vector3.zero;
    public Vector3 m_v_target = Vector3.zero;

    private void Awake() {
    }

    void Start() {     
        if(null == mgr_loader.singleton) {
            // With no loader the game camera is found by the target's layer, so _target must be
            // set before Start runs.
            _gcam = NGUITools.FindCameraForLayer(_target.gameObject.layer);
        }
        else {
            _gcam = mgr_loader.singleton._dh_cam._camera;
        }
        _uicam = NGUITools.FindCameraForLayer (gameObject.layer);       

        m_rect.Set(0, 0, 1f, 1f );
    }

    public void set_target(Transform p_tf) {
        _target = p_tf;
    }

    void Update() {
        if (null == _target || null == _spr_marker) { return; }
        if (_gcam == null || _uicam == null) { return; }

        mgr_rule mgr_rule = (null == mgr_loader.singleton) ? null : mgr_loader.singleton._mgr_rule;
        if(null == mgr_rule) {
            return;
        }

        if(null == mgr_rule._con_select) {
            return;
        }

        // my avatar
        _self = mgr_rule._con_select.get_tf();

        Vector3 v_target_vptp = _gcam.WorldToViewportPoint(_target.position);
        Vector3 v_self_vptp = _gcam.WorldToViewportPoint( _self.position );

        // True when the target lies in front of the camera and strictly inside 0..1 on both axes;
        // in that case the marker sprite is hidden.
        bool isCulled = (
                        v_target_vptp.z > 0             // check z
                     && 0 < v_target_vptp.x && v_target_vptp.x < 1f    // check x
                     && 0 < v_target_vptp.y && v_target_vptp.y < 1f    // check y
                     );

        if ( !isCulled ) {
            _spr_marker.enabled = true;
        } else {
            _spr_marker.enabled = false;
            return;
        }

        Vector3 v_dir = _target.position - _self.position;
        // World X and Z become viewport X and Y and height is dropped: a target offset of (3, 5,
        // 4) gives (3, 4, 0), normalised to (0.6, 0.8, 0).
        v_dir.y = v_dir.z;
        v_dir.z = 0f;
        v_dir.Normalize();

        // A length of 10000 puts the segment's end far outside the unit rect, so from a player
        // inside it the segment crosses one edge.
        Vector3 v_end = v_self_vptp + v_dir * 10000f;

        // top left 0,1
        // bottom left 0,0
        // top right 1,1
        // bottom right 1,0
        _p3.Set(v_self_vptp.x, v_self_vptp.y);
        _p4.Set(v_end.x, v_end.y);
        // Rotation is reset every frame before intersect_rect adds a per-edge turn, so the turns
        // do not pile up.
        _tf_marker.localRotation = Quaternion.identity;
        bool b = intersect_rect ( _p3, _p4, m_rect );
    }

    /// <summary>
    /// Intersects two segments using 2D cross products. A zero f means they are parallel, and aa
    /// and bb are the fractions along each segment. Example: a from (0.5, 0.5) to (0.5, 2.5) and b
    /// from (0, 1) to (1, 1) give f = -2, aa = 0.25 and bb = 0.5. The hit is at (0.5, 1).
    /// </summary>
    bool intersect_2d(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2, ref Vector2 p_result) {
        Vector2 a = a2 - a1;
        Vector2 b = b2 - b1;

        float f = a.x * b.y - a.y * b.x;
        if (f == 0) {
            return false;
        }
        Vector2 c = b1 - a1;
        float aa = (c.x * b.y - c.y * b.x) / f;
        if (aa < 0f || aa > 1f) {
            return false;
        }
        float bb = (c.x * a.y - c.y * a.x) / f;
        if (bb < 0f || bb > 1f) {
            return false;
        }
        p_result = a1 + aa * a; // 값 얻어옴
        return true;
    }

    /// <summary>
    /// With m_rect (0, 0, 1, 1), edges are tested in this order: x = 0, y = 1, x = 1, then y = 0.
    /// The first hit wins and turns the marker 180, 270, 0 or 90 degrees.
    /// </summary>
    bool intersect_rect(Vector2 a, Vector2 b, Rect r) {
        Vector2 topLeft = new Vector2(r.xMin, r.yMin);
        Vector2 bottomLeft = new Vector2(r.xMin, r.yMax);
        Vector2 topRight = new Vector2();
        Vector2 bottomRight = new Vector2();

        bool isintersect = intersect_2d(a, b, topLeft, bottomLeft, ref m_out);
        if (isintersect) {
            _tf_marker.Rotate(Vector3.back, 180f );
            _v_output.Set(m_out.x, m_out.y, 0f);
            // The viewport hit point goes through the UI camera into world space, with z forced to
            // 0 for the UI plane.
            _v_result = _uicam.ViewportToWorldPoint(_v_output);
            _v_result.z = 0f;
            _tf_marker.position = _v_result;
            return true;
        }

        topRight.Set(r.xMax, r.yMax);
        isintersect = intersect_2d(a, b, bottomLeft, topRight, ref m_out);
        if (isintersect) { 
            _tf_marker.Rotate(Vector3.back, 270f );
            _v_output.Set(m_out.x, m_out.y, 0f);
            _v_result = _uicam.ViewportToWorldPoint(_v_output);
            _v_result.z = 0f;
            _tf_marker.position = _v_result;
            return true;
        }

        bottomRight.Set(r.xMax, r.yMin);
        isintersect = intersect_2d(a, b, topRight, bottomRight, ref m_out);
        if (isintersect) {
         
            _v_output.Set(m_out.x, m_out.y, 0f);
            _v_result = _uicam.ViewportToWorldPoint(_v_output);
            _v_result.z = 0f;
            _tf_marker.position = _v_result;
            return true;
        }

        isintersect = intersect_2d(a, b, bottomRight, topLeft, ref m_out);
        if (isintersect) {            
            _tf_marker.Rotate(Vector3.back, 90f );
            _v_output.Set(m_out.x, m_out.y, 0f);
            _v_result = _uicam.ViewportToWorldPoint(_v_output);
            _v_result.z = 0f;
            _tf_marker.position = _v_result;
            return true;
        }

        return false;
    }
}
