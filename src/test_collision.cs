/*
 * Handles hits from data_test_eff projectiles that enter this object's trigger. The beaten effect
 * is placed at a dummy transform chosen by the projectile's _dm_idx_beaten, or at this object when
 * that index has no dummy. The projectile is then destroyed without its explosion.
 */
using System.Collections.Generic;
using UnityEngine;

public class test_collision : MonoBehaviour {
    public List<Transform> _lst_dm = new List<Transform>();

    void Start ()
    {
        
    }

    void Update ()
    {
        
    }

    public Transform get_dummy(int p_idx)
    {
        // Indexes at or past the end of the list return null, and so does an empty list.
        if(_lst_dm.Count == 0 || _lst_dm.Count <= p_idx)
        {
            return null;
        }

        return _lst_dm[p_idx];
    }

    void OnTriggerEnter(Collider other)
    {
        // Only colliders on the layer named layer_trigger that carry data_test_eff are handled;
        // everything else is ignored.
        if(LayerMask.LayerToName(other.gameObject.layer) != "layer_trigger")
        {
            return;
        }

        data_test_eff _data = other.gameObject.GetComponent<data_test_eff>();
        if(null == _data)
        {
            return;
        }

        Transform _tm = get_dummy(_data._dm_idx_beaten);
        if(null == _tm)
        {
            _tm = this.transform;
        }

        _data.create_eff_beaten(_tm.position, Quaternion.identity);
        _data.destroy_collision();
    }

    void OnCollisionEnter(Collision collision)
    {
    }

    void OnCollisionExit(Collision collisionInfo)
    {
    }
}
