/*
 * Adds up frame time and, once more than _t_hold seconds (3 by default) have passed, asks
 * mgr_reset for a restart a single time.
 */
using UnityEngine;

public class ui_panel_reset : MonoBehaviour
{
	public	float			_t_hold = 3.0f;
	private float			_t_cur = 0;
	private	bool			_b_restart = false;

	void Awake()
	{
	}
	
	void Start()
	{

	}

	void Update()
	{
		if( true == _b_restart )
		{
			return;
		}

		_t_cur += Time.deltaTime;
		if( _t_cur > _t_hold )
		{
			mgr_reset.singleton.request_restart();
			_b_restart = true;
			_t_cur = 0f;
		}
	}
}
