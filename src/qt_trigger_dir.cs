/*
 * Clickable direction trigger: each evt_click passes this object to _query.
 */
using System.Collections.Generic;
using UnityEngine;

public class qt_trigger_dir : qt_obj
{
	public obj_container _con_owner;

	public query_sel_dir _query;

	public qt_condi _condi;

	public int _set_value;

	public List<obj_container> _lst_target = new List<obj_container>();

	public List<GameObject> _lst_obj = new List<GameObject>();

	private bool _input;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void OnDestroy()
	{
	}

	public override void request_destroy()
	{
	}

	public override void evt_click()
	{
		// On the first click only, with two or more objects, the first is hidden and the second
		// shown.
		if (!this._input)
		{
			if (this._lst_obj.Count > 1)
			{
				this._lst_obj[0].SetActive(false);
				this._lst_obj[1].SetActive(true);
			}
			this._input = true;
		}
		if (this._query != null)
		{
			this._query(this);
		}
	}
}
