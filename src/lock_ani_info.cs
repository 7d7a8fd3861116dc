/*
 * Plain holder pairing a bone transform with position, rotation and scale.
 */
using UnityEngine;

public class lock_ani_info
{
    public Transform _bone = null;
    public Vector3 _v_pos = Vector3.one;
    public Quaternion _q_rot = Quaternion.identity;
    public Vector3 _v_scale = Vector3.one;
}
