/*
 * Keeps positions near a circle around a center transform, which defaults to this object's own
 * transform in Awake.
 */
using System;
using UnityEngine;

public class obj_battle_area : MonoBehaviour
{

    public Transform _tf_center = null;

    public float _f_limit_dist = 15;
    public float _f_angle = 15;


    public Vector3 _v_test_result = Vector3.zero;

    // Use this for initialization
    void Awake()
    {
        if (null == _tf_center)
        {
            _tf_center = this.gameObject.transform;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns p_v_tpos if it lies within p_limit of the center; otherwise returns the point
    /// p_limit from the center toward p_v_tpos. Example: center at the origin, p_v_tpos (20,0,0)
    /// and limit 15 give (15,0,0). If p_pos lies within _f_angle degrees of the direction from
    /// p_v_tpos to the center, that direction is first turned by _f_angle.
    /// </summary>
    public Vector3 calc_pos_for_keep_dist(Vector3 p_v_tpos, Vector3 p_pos, float p_limit)
    {

        Vector3 _v_sav = _tf_center.position - p_v_tpos;
        float _f_sav_dist = _v_sav.magnitude;
        if (
            _f_sav_dist <= p_limit
            )
        {
            
            return p_v_tpos;
        }

        _v_sav.Normalize();

        Vector3 _v_ori = p_pos - p_v_tpos;
        float _f_dot_angle = Vector3.Angle(_v_ori, _v_sav);

        if (Mathf.Abs(_f_dot_angle) < _f_angle)
        {
            _v_sav = Quaternion.Euler(0, _f_angle, 0) * _v_sav;
        }

        Vector3 _v_temp = _tf_center.position - p_limit * _v_sav;
        
        return _v_temp;
    }

     public void OnDrawGizmos()
    {
    }

}
