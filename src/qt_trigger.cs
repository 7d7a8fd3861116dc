/*
 * Trigger volume placed by a quest trigger condition: it keeps a list of the characters currently
 * inside it and reports each one that enters to _query. Only colliders on layer_char, layer_enemy
 * or layer_movable that carry an obj_container count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class qt_trigger : qt_obj
{
	public obj_container _con_owner;

	public query_enter _query;

	public qt_condi _condi;

	public ui_pos_marker _marker;

	public List<obj_container> _lst_target = new List<obj_container>();

	private void Start()
	{
		if (null != mgr_gui.singleton)
		{
		}
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
		// Disabling forgets every target, so re-enabling starts from an empty list.
		this._lst_target.Clear();
	}

	public void add_target(obj_container p_target)
	{
		this._lst_target.Add(p_target);
	}

	public void remove_target(obj_container p_target)
	{
		this._lst_target.Remove(p_target);
	}

	public void clear_all_target()
	{
		this._lst_target.Clear();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (LayerMask.LayerToName(other.gameObject.layer) != "layer_char" && LayerMask.LayerToName(other.gameObject.layer) != "layer_enemy" && LayerMask.LayerToName(other.gameObject.layer) != "layer_movable")
		{
			return;
		}
		obj_container component = other.gameObject.GetComponent<obj_container>();
		if (null == component)
		{
			return;
		}
		this.add_target(component);
		// The target is listed before _query runs, so the callback already sees it.
		if (this._query != null)
		{
			this._query(this, component);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (LayerMask.LayerToName(other.gameObject.layer) != "layer_char" && LayerMask.LayerToName(other.gameObject.layer) != "layer_enemy" && LayerMask.LayerToName(other.gameObject.layer) != "layer_movable")
		{
			return;
		}
		obj_container component = other.gameObject.GetComponent<obj_container>();
		if (null == component)
		{
			return;
		}
		this.remove_target(component);
	}

	private void OnDestroy()
	{
		// Destroying the trigger also destroys its marker.
		this.request_destroy();
	}

	public override void request_destroy()
	{
		if (null != this._marker)
		{
			UnityEngine.Object.DestroyObject(this._marker.gameObject);
		}
	}
}
