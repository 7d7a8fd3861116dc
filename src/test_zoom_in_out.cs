/*
 * Switches the camera between a close preset and a default preset each time zoom is pressed, and
 * locks input until release. The close preset uses distance 5, height 2.5 and _v_zoom_cam. The
 * default preset uses distance 9, height 8 and _v_def_cam.
 */
using UnityEngine;

public class test_zoom_in_out : MonoBehaviour {
    public bool _b_zoom = false;
    public Vector3 _v_zoom_cam = Vector3.zero;
    public Vector3 _v_def_cam = Vector3.zero;

    void Start () {
    }

    void Update ()
    {

    }

    void on_press_zoom_in_out()
    {
        // Does nothing while the loader has no rule, and then the zoom state and input lock stay
        // as they were.
        mgr_rule rule = mgr_loader.singleton._mgr_rule;
        if (null == rule)
            return;

        if (_b_zoom == false)
        {
            rule._dh_cam.m_distance = 5f;
            rule._dh_cam.m_height = 2.5f;
            if (null != rule._test_con.get_target_camera())
            {
                rule._test_con.get_target_camera().localPosition = _v_zoom_cam;
            }
            _b_zoom = true;
        }
        else
        {
            rule._dh_cam.m_distance = 9;
            rule._dh_cam.m_height = 8;
            if (null != rule._test_con.get_target_camera())
            {
                rule._test_con.get_target_camera().localPosition = _v_def_cam;
            }
            _b_zoom = false;
        }

        // The lock set here is cleared only by on_release_zoom_in_out, so each press needs a
        // matching release.
        if (null != mgr_input.singleton)
            mgr_input.singleton._lock = true;
    }

    void on_release_zoom_in_out()
    {
        if (null != mgr_input.singleton)
            mgr_input.singleton._lock = false;
    }
}
