using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A grade star that plays its appear tweens after a delay (stars of a reward come one by one).
/// </summary>
public class ui_pd_star : MonoBehaviour
{
	public List<UITweener>	_lst_tw	= new List<UITweener>();
	public float			_delay	= 0f;

	public void set_info( float p_delay )
	{
		_delay = p_delay;
	}

	public void start_ui()
	{
		for( int i = 0; i < _lst_tw.Count; i++ )
		{
			UITweener _tw = _lst_tw[i];
			if( null == _tw )
				continue;

			_tw.delay = _delay;
			_tw.ResetToBeginning();
			_tw.enabled = true;
		}
	}
}
