using UnityEngine;

/// <summary>
/// Button colour that a ui_toggle holds in the pressed state while the toggle is on.
/// </summary>
public class ui_buttoncolor_types_base : UIButtonColor
{
	public virtual void set_state_press( bool p_press )
	{
		SetState( p_press ? State.Pressed : State.Normal, false );
	}
}
