/*
 * Trigger volume belonging to a container that reacts only to other characters on the char or
 * enemy layers and ignores its owner. While the owner moves under control, a character arriving
 * within 1.5 radii of the owner's destination stops the move. While tracking, the entry of the
 * tracked target sets _b_dont_move. Exit, enable and disable clear that flag.
 */
using UnityEngine;

public class obj_sensor : MonoBehaviour {

	public obj_container _con_owner = null;
	public bool _b_dont_move = false;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnEnable()
	{
		_b_dont_move = false;
	}
	public void OnDisable()
	{
		_b_dont_move = false;
	}
	public void set_active(bool p_val)
	{
		gameObject.SetActive(p_val);
	}
	void OnTriggerEnter(Collider other) {
		if(null == _con_owner)
		{
			return;
		}
		if(_con_owner.gameObject == other.gameObject)
		{
			return;
		}
		if(LayerMask.LayerToName(other.gameObject.layer) != "layer_char" && LayerMask.LayerToName(other.gameObject.layer) != "layer_enemy")
		{
			return;
		}
		obj_container con_other = other.gameObject.GetComponent<obj_container>();
		if(null != con_other)
		{
		}

		if(_con_owner.get_cur_ai_state_id() == StateID.ai_control_moving)
		{
			if(null == con_other)
			{
				return;
			}
			// Height is dropped so only ground distance counts; with radius 1 the move stops when
			// the other character stands within 1.5 units of the destination.
			Vector3 v_dec = _con_owner.get_target_pos() - con_other.get_pos();
			v_dec.y = 0.0f;
			float dist = v_dec.magnitude;
			if(dist < _con_owner.get_radius()*1.5f)
			{
				_con_owner.stop_move();
			}
			return;
		}

		if(_con_owner.get_cur_ai_state_id() == StateID.ai_tracking)
		{
			obj_container con_targ = _con_owner.get_target();
			if(null == con_targ)
			{
				return;
			}
			if(con_targ != con_other)
			{
				return;
			}
			_b_dont_move = true;
			return;
		}
	}
	void OnTriggerExit(Collider other) {
		if(null == _con_owner)
		{
			return;
		}
		if(_con_owner.gameObject == other.gameObject)
		{
			return;
		}
		if(LayerMask.LayerToName(other.gameObject.layer) != "layer_char" && LayerMask.LayerToName(other.gameObject.layer) != "layer_enemy")
		{
			return;
		}
		obj_container con_other = other.gameObject.GetComponent<obj_container>();
		// Exit does not check the AI state, so the tracked target leaving always clears the flag.
		obj_container con_targ = _con_owner.get_target();
		if(null != con_targ && null != con_other)
		{
			if(con_targ == con_other)
			{
				_b_dont_move = false;
			}
		}
	}	
	void OnCollisionEnter(Collision collision) {
		
		if(LayerMask.LayerToName(collision.gameObject.layer) != "layer_skill")
		{
			return;
		}
	}
	void OnCollisionExit(Collision collisionInfo) {
	}	
}
