/*
 * Rotates the transform in _tf_pos so that it faces from p_source toward p_target on the
 * horizontal plane. The height difference is dropped before the direction is normalized.
 */
using UnityEngine;
using System.Collections.Generic;

public class helper_dir : MonoBehaviour
{
    public Transform _tf_pos = null;
    public int _tile_idx = -1;
    public List<GameObject> _lst_obj = new List<GameObject>();

	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void set_direction(Transform p_source, Transform p_target)
    {
        Vector3 _z_dir = p_target.position - p_source.position;
        _z_dir.y = 0.0f;
        _z_dir.Normalize();

        _tf_pos.rotation = Quaternion.LookRotation(_z_dir);
    }
}
