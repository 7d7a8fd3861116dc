using UnityEngine;

/// <summary>
/// One kind of information line of ui_panel_infomation: its frame, text and appear tween.
/// </summary>
public class ui_info_type : MonoBehaviour
{
	public UIWidget		_ui_frame;
	public UILabel		_lbl_text;
	public ui_tw_base	_tw_pd;

	public void set_text( string p_text )
	{
		if( null != _lbl_text )
		{
			_lbl_text.text = p_text;
		}
	}
}
