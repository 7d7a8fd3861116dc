/*
 * Steers with feeler rays. While the component is active, every _f_wait seconds it casts three
 * rays of length _f_sensor along the owner's facing against the wall and char layers. It adds the
 * normals of the surfaces hit to the unit direction toward the move target. The direction and
 * whether anything was hit are sent through request_avoid on every active pass, so a clear pass
 * switches avoidance off. The loop starts in Start and runs for the component's life; set_active
 * only gates the work.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class obj_avoid_ : MonoBehaviour {

    public obj_container _con_owner = null;
    public bool _b_avoid = false;
    public bool _b_active = false;

    public Vector3 _v_target = Vector3.zero;

    public Vector3 _v_dir = Vector3.zero;
    public Vector3 _v_left = Vector3.zero;
    public Vector3 _v_right = Vector3.zero;
    public Vector3 _v_owner_pos = Vector3.zero;

    public float _f_sensor = 5.0f;
    public float _f_wait = 0.5f;

    RaycastHit _hit = new RaycastHit();

    /// <summary>
    /// Layer indices, filled from names in Start; _layer_hit stays at -1.
    /// </summary>
    int _layer_ground = -1;
    int _layer_pick = -1;
    int _layer_hit = -1;
    int _layer_char = -1;
    int _layer_wall = -1;


    // Use this for initialization
    void Start () {
        _layer_ground = LayerMask.NameToLayer("layer_ground");
        _layer_pick = LayerMask.NameToLayer("layer_pick");
        _layer_char = LayerMask.NameToLayer("layer_char");
        _layer_wall = LayerMask.NameToLayer("layer_wall");
        StartCoroutine(coroutine_update());
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void set_active(bool p_b_val)
    {
        _b_active = p_b_val;
    }

    IEnumerator coroutine_update()
    {
        while (true)
        {
            call_update();
            yield return new WaitForSeconds(_f_wait);
        }
    }

    public void call_update()
    {
        if (null == _con_owner)
        {
            return;
        }
        if (!_b_active)
        {
            return;
        }
        _b_avoid = false;

        Transform _tf_owner = _con_owner.get_tf();
        _v_target = _con_owner._move._v_target;
        // Unit vector toward the move target; the hit normals are added to it.
        _v_dir = (_v_target - _tf_owner.position).normalized;

		// Mask bits for the wall and char layers only.
		int _layerMask = (1 << _layer_wall);

        _layerMask |= (1 << _layer_char);
        _v_owner_pos = _tf_owner.position;
        // Rays start at a fixed height of 5 rather than at the owner's own height.
        _v_owner_pos.y = 5.0f;

		if(Physics.Raycast(_v_owner_pos, _con_owner.get_dir(), out _hit, _f_sensor, _layerMask)) {
			Debug.DrawLine(_v_dir, _hit.point, Color.red);

			// A center hit adds the normal times 3, while each side hit below adds it times 50, so
			// side hits dominate; the sum is sent without normalizing.
			_v_dir += _hit.normal * 3.0f;
			_b_avoid = true;
		}

		_v_left = _v_owner_pos;
        _v_right = _v_owner_pos;

		// Side rays are offset along the owner's horizontal right, so their spread
		// turns with the owner.
		Vector3 _v_side = Vector3.Cross(Vector3.up, _con_owner.get_dir()).normalized * 2.0f;
		_v_left -= _v_side;
		_v_right += _v_side;

		if(Physics.Raycast(_v_left, _con_owner.get_dir(), out _hit, _f_sensor, _layerMask)) {
			Debug.DrawLine(_v_left, _hit.point, Color.yellow);

            _v_dir += _hit.normal * 50.0f;
			_b_avoid = true;
		}

		if(Physics.Raycast(_v_right, _con_owner.get_dir(), out _hit, _f_sensor, _layerMask)) {
			Debug.DrawLine(_v_right, _hit.point, Color.yellow);
            
			_v_dir += _hit.normal * 50.0f;
			_b_avoid = true;
		}
		_con_owner._move.request_avoid(_b_avoid, _v_dir);
    }


}
