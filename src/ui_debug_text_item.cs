/*
 * Serves as one pooled on-screen row of the console. set_item writes a log entry's indented text
 * and type colour into the label, and clear_ui_from_debug_text_item removes that entry's back link
 * when the pool reclaims the row.
 */
using UnityEngine;

public class ui_debug_text_item : MonoBehaviour
{
	public UIWidget		_widget;
	public	UILabel		_label_debug_text;

	private debug_text_item	_debug_text_item;

	public int get_height()
	{
		return _widget.height;
	}

	public void set_item( debug_text_item p_debug_text_item )
	{
		_debug_text_item			= p_debug_text_item;

		// A null entry is stored but leaves the label showing its previous text.
		if ( null != _debug_text_item )
		{
			_label_debug_text.text	= _debug_text_item.get_text_with_other_info();
			_label_debug_text.color = _debug_text_item.get_text_color();
		}
	}

	public void clear_ui_from_debug_text_item()
	{
		if ( null == _debug_text_item )
			log_reporter.ReportError( "something wrong." );

		_debug_text_item.clear_ui();
	}
}
