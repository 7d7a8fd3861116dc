using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scrolling event messages of the lobby: each slot has its label and the message shown in it.
/// </summary>
public class ui_text_animation : MonoBehaviour
{
	public List<UILabel>	_lst_lbl	= new List<UILabel>();
	public List<string>		_lst_msg	= new List<string>();

	//! the message of slot p_idx; empty when there is none
	public string get_event_message( int p_idx )
	{
		if( p_idx < 0 || _lst_msg.Count <= p_idx )
		{
			return string.Empty;
		}
		return _lst_msg[ p_idx ];
	}

	public void set_info( int p_idx, string p_msg )
	{
		while( _lst_msg.Count <= p_idx )
		{
			_lst_msg.Add( string.Empty );
		}
		_lst_msg[ p_idx ] = p_msg;

		if( p_idx < _lst_lbl.Count && null != _lst_lbl[ p_idx ] )
		{
			_lst_lbl[ p_idx ].text = p_msg;
		}
	}
}
