/*
 * Wraps an NGUI toggle with a label, two background sprites, a collider and an optional notice
 * effect. Changes go first to this component's on_change_value. That method looks up a
 * ui_buttoncolor_types_base on the same object once, passes it the pressed state, and then sends a
 * message by name to the target given in set_on_change_delegate. set_data sets size, text and
 * callback in one call and clears the cached colour lookup.
 */
using UnityEngine;

public class ui_toggle : MonoBehaviour
{
	public UIToggle			 _toggle;
	public UISprite			 _sprite_normal;
	public UISprite			 _sprite_pressed;
	public UILabel			 _label_text;
	public Collider			 _collider;
	public UIWidget			 _notice_effect;

	private object			 _custom_info;

	private MonoBehaviour	 _on_change_target;
	private string			 _on_change_function_name;

	/// <summary>
	/// True once the colour component lookup has run, so GetComponent happens at most once per
	/// set_data.
	/// </summary>
	private bool			 _check_buttoncolor_type;
	private ui_buttoncolor_types_base  _ui_buttoncolor_type;
	private bool			 _notice_effect_activated;

	public void	set_data( string p_text, UIWidget p_transforminfo, MonoBehaviour p_event_target, string p_event_callback )
	{
		// Both sprites take the reference widget's size.
		_sprite_normal.width	= p_transforminfo.width;
		_sprite_normal.height	= p_transforminfo.height;

		_sprite_pressed.width	= p_transforminfo.width;
		_sprite_pressed.height	= p_transforminfo.height;

		set_text( p_text );
		set_on_change_delegate( p_event_target, p_event_callback );
		_toggle.name = p_text;

		_check_buttoncolor_type = false;
		_ui_buttoncolor_type	= null;

		update_notice();
	}

	public void	set_notice_active( bool p_active )
	{
		_notice_effect_activated = p_active;
		update_notice();
	}

	private void update_notice()
	{
		if ( null == _notice_effect )
			return;


		util_common.set_active( _notice_effect.gameObject, _notice_effect_activated );
	}

	public void	set_text( string p_text )
	{
		// Null or empty text leaves the label and name unchanged.
		if ( null == p_text || string.Empty == p_text )
			return;

		if ( null == _label_text )
			return;

		util_common.set_active( _label_text.gameObject, true );
		_label_text.text		= p_text;
		_toggle.name			= p_text;
	}

	public void	set_group( int p_group )
	{
		_toggle.group = p_group;
	}

	public void set_custom_info( System.Object p_custom_info )
	{
		_custom_info = p_custom_info;
	}

	public System.Object get_custom_info()
	{
		return _custom_info;
	}

	public void set_on_change_delegate( MonoBehaviour p_monobehaviour, string p_function_name )
	{
		EventDelegate func_evt = new EventDelegate();
		// The toggle's handler list is always reset to this component's on_change_value, replacing
		// any earlier listener.
		func_evt.Set(this, "on_change_value");

		_toggle.onChange.Clear();
		_toggle.onChange.Add( func_evt );

		_on_change_target		= null;
		_on_change_function_name= string.Empty;
		
		// An invalid target or name leaves the toggle with no forwarding target, because the old
		// one was already cleared above.
		if ( null == p_monobehaviour || null == p_function_name || string.Empty == p_function_name )
			return;

		_on_change_target		= p_monobehaviour;
		_on_change_function_name= p_function_name;
	}

	public void set_selected()
	{
		_toggle.value = true;
	}

	public void set_unselected()
	{
		_toggle.Set( false, true );
	}

	public bool get_selected()
	{
		return _toggle.value;
	}

	public void set_collider_enable( bool p_enable )
	{
		_collider.enabled = p_enable;
	}

	private void on_change_value()
	{
		if ( false == _check_buttoncolor_type )
		{
			_ui_buttoncolor_type= (ui_buttoncolor_types_base)gameObject.GetComponent( typeof( ui_buttoncolor_types_base ) );
			_check_buttoncolor_type = true;
		}

		if ( null != _ui_buttoncolor_type )
		{
			// The value is read from UIToggle.current, which NGUI sets to the toggle raising the
			// change.
			UIToggle toggle = UIToggle.current;
			_ui_buttoncolor_type.set_state_press( toggle.value );
		}

		if ( null != _on_change_target && false == string.IsNullOrEmpty( _on_change_function_name ) )
			_on_change_target.SendMessage( _on_change_function_name, SendMessageOptions.DontRequireReceiver );
	}
}
