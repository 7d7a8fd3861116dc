/*
 * Two plain data classes marked serializable so Unity can save them and show them in the
 * inspector: camera settings with defaults, and a vibration amount with its duration value.
 */
using UnityEngine;
[System.Serializable]
public class dh_camera_info {
    public float _damp_rot;
    public float _damp_dist;
    public float _rot_angle;
    public Transform _target;
    public e_camera_type _type= e_camera_type._force;
    public float _dist = 0.36f;
    public float _height = 40.51f;
    public float _fov = 56;
    public Vector3 _look_at = new Vector3(18.96f,0,20.6f);
    public Quaternion _rot = Quaternion.identity;
    public Vector3 _pos = Vector3.zero;
}
[System.Serializable]
public class vib_info {
    public Vector3 _v_amount = Vector3.zero;
    public float _t_vib = 0.2f;
}
