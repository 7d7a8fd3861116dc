using UnityEngine;

/// <summary>
/// UI effect that stays shown, or, after set_info, shows itself for a while and hides again.
/// </summary>
public class ui_auto_active : MonoBehaviour
{
	public float	_t_hold	= 0f;	//!< 0: no timer
	float			_t_cur	= 0f;

	void Update()
	{
		if( _t_hold <= 0f )
		{
			return;
		}

		_t_cur += Time.deltaTime;
		if( _t_hold <= _t_cur )
		{
			_t_hold = 0f;
			gameObject.SetActive( false );
		}
	}

	//! shows the effect again for p_time seconds
	public void set_info( float p_time )
	{
		_t_hold = p_time;
		_t_cur = 0f;
		gameObject.SetActive( true );
	}
}
