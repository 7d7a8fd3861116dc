/*
 * Wraps a button with a label, a notice sprite, an enable state and a custom data slot that
 * handlers read back. Its click handler is attached to the finish of _tween_scale rather than to
 * the press itself.
 */
using UnityEngine;
using System.Collections.Generic; // List

public class ui_button : MonoBehaviour
{
	//-----------------------------------------------------------------------------

	public UISprite			_sprite_bg;

	public UISprite[]		_sprite_child;

	public UISprite			_sprite_notice; 

	public UIWidget			_content_notice_frame;

    public UIButton			_button;
	public UILabel			_label;
	public TweenScale		_tween_scale;
	public TweenScale		_tween_scale__start;

	public object			_custom_data;

	//-----------------------------------------------------------------------------

	public void set_data(string p_text, UIWidget p_transforminfo, MonoBehaviour p_event_target, string p_event_callback)
	{
		float scale_x = 1.0f;
		float scale_y = 1.0f;

		if (0 < _sprite_bg.width)
		{
			scale_x = (float)p_transforminfo.width / (float)_sprite_bg.width;
		}

		if (0 < _sprite_bg.height)
		{
			scale_y = (float)p_transforminfo.height / (float)_sprite_bg.height;
		}
			
		if (null != _label)
		{
			_label.text = p_text;
		}

		// A handler is set only when both the target and the method name are given; otherwise the
		// one set earlier stays attached.
		if (null != p_event_target
			&& false == string.IsNullOrEmpty(p_event_callback))
		{
			set_on_click_event(p_event_target, p_event_callback);
		}

		// Custom data is reset here, so set_custom_data has to be called after set_data.
		_custom_data = null;

		set_notice(false);
	}

	public void start_tween_scale_start()
	{
		_tween_scale__start.ResetToBeginning();
		_tween_scale__start.enabled = true;
	}

	public void set_notice(bool p_notice)
	{
		if (null != _sprite_notice)
			util_common.set_active(_sprite_notice.gameObject, p_notice);
	}

	public void set_active_notice_frame(bool p_notice)
	{
		if (null != _content_notice_frame)
			util_common.set_active_force( _content_notice_frame.gameObject, p_notice);
	}

	public void set_text(string p_text)
	{
		if (null != _label)
		{
			_label.text = p_text;
		}
	}

	public void set_custom_data(object p_object)
	{
		_custom_data = p_object;
	}

	public void set_on_click_event(MonoBehaviour p_target, string p_funcion_name)
	{
        EventDelegate event_delegate = new EventDelegate();
        event_delegate.Set(p_target, p_funcion_name);
		// Clearing first keeps exactly one handler on the tween, so a new target replaces the old
		// one.
		_tween_scale.onFinished.Clear();
        _tween_scale.AddOnFinished(event_delegate);
	}

	public void set_enable(bool p_enable)
	{
		// Disabling sets both the visual state and isEnabled, so the button looks and acts off.
		_button.state		= p_enable ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled ;
		_button.isEnabled	= p_enable;
	}

	public void set_button_color_state(UIButtonColor.State p_state)
	{
		_button.state	= p_state;
	}
}
