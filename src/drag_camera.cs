/*
 * Orbits this object around a target while the left mouse button is held, then eases it back to
 * its pose at press once released. re_orient rebuilds position and rotation from the accumulated
 * yaw _x and pitch _y, the offset and rotation saved at press. After release, input is ignored
 * until both angles reach zero.
 */
using UnityEngine;
public class drag_camera : MonoBehaviour
{
    public Transform _target;
    public float _x_speed = 125.0f;
    public float _y_speed = 50.0f;
    public float _t_reset = 1.0f;
    public Vector3 _v_dir_start = Vector3.zero;
    float _x, _y, _x_end, _y_end;
    Quaternion _q_rot_start;
    bool _resetting;
    float _t_reset_timer;
    bool _b_down;

    void Start()
    {
    }

    public void set_target(Transform p_target)
    {
    }

    public void set_rotation_x_axis_limit()
    {
    }

    void OnEanble()
    {
    }

    void LateUpdate()
    {
        if (null == _target)
            return;

        if (!_resetting && Input.GetMouseButtonUp(0))
        {
            _resetting = true;
            _x_end = _x;
            _y_end = _y;
            _t_reset_timer = 0;
        }

        if (!_resetting)
        {
            if (Input.GetMouseButtonDown(0))
            {
                _v_dir_start = transform.position - _target.position;
                _q_rot_start = transform.rotation;
                _x = 0;
                _y = 0;
            }

            if (Input.GetMouseButton(0))
            {
                // With Mouse X at 1 and the default speed of 125, yaw grows by 2.5 degrees this
                // frame.
                _x += Input.GetAxis("Mouse X") * _x_speed * 0.02f;
                _y -= Input.GetAxis("Mouse Y") * _y_speed * 0.02f;
                re_orient();
            }
        }
        else
        {
            _t_reset_timer += Time.deltaTime;
            // LerpAngle clamps t to 1, so a final frame that overshoots _t_reset still lands
            // exactly on zero.
            var t = _t_reset_timer / _t_reset;
            _x = Mathf.LerpAngle(_x_end, 0, t);
            _y = Mathf.LerpAngle(_y_end, 0, t);
            re_orient();
            if (_t_reset_timer >= _t_reset)
                _resetting = false;
        }

        if (null != mgr_gui.singleton)
            mgr_gui.singleton.update_hud();
    }

    public void re_orient()
    {
        var q_rot = Quaternion.Euler(_y, _x, 0);
        // The orbit rotation is applied on top of the saved rotation.
        transform.rotation = q_rot * _q_rot_start;
        transform.position = q_rot * _v_dir_start + _target.position;
    }

    public static float ClampAngle(float angle, float min, float max)
    {
        // Only one 360-degree wrap is applied on each side before clamping.
        if (angle < -360) angle += 360;
        if (angle > 360) angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
