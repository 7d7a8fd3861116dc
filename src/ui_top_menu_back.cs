/*
 * Adds a back button to a top menu panel. initialize gets a back button from mgr_gui, parents it
 * under _transforminfo_back and routes its click to the given target and callback name. It then
 * anchors _widget inside the top-left corner of the parent panel's container.
 */
using UnityEngine;

public class ui_top_menu_back : ui_top_menu_base
{
	private ui_button _button_back;
	public UIWidget _widget;
	public UIWidget _transforminfo_back;
	public TweenScale _tweenscale_start;
	public int _offset_x;
	public int _offset_y;
	
	public override void initialize( ui_panel_top_menu_base p_parent_top_menu_panel, MonoBehaviour p_event_target, string p_callback_name = null )
	{
		// The button is fetched only once, so calling initialize again reuses it and only rebinds
		// its target.
		if( null == _button_back )
		{
			_button_back = mgr_gui.singleton.get_ui_button_back();
		}
		util_common.set_parent( _transforminfo_back.transform, _button_back.transform );
		_button_back.set_data( null, _transforminfo_back, p_event_target, p_callback_name );

		// For example, offsets 10 and 10 with an 80 x 60 widget give left 10, right 90, top -10
		// and bottom -70, measured from the container's top-left corner.
		int _right = _offset_x + _transforminfo_back.width;
		int _bottom = -_offset_y + -_transforminfo_back.height;
		_widget.leftAnchor.Set( p_parent_top_menu_panel._container.transform, 0, _offset_x );
		_widget.rightAnchor.Set( p_parent_top_menu_panel._container.transform, 0, _right );
		_widget.bottomAnchor.Set( p_parent_top_menu_panel._container.transform, 1, _bottom );
		_widget.topAnchor.Set( p_parent_top_menu_panel._container.transform, 1, -_offset_y );

		// The anchors are applied immediately instead of waiting for the next update.
		_widget.UpdateAnchors();
	}

	public override void initialize_after_first_update()
	{
		start_initial_tweenscale();
	}

	public void start_initial_tweenscale()
	{
		_tweenscale_start.ResetToBeginning();
		_tweenscale_start.enabled = true;
	}

	public Transform get_back_button_transform()
	{
		return _button_back.transform;
	}
}
