using UnityEngine;

/// <summary>
/// Popup telling the player's level went up, from the level before to the level after.
/// </summary>
public class ui_panel_user_levelup : ui_panel_base
{
	public UILabel		_lbl_title;
	public UILabel		_lbl_level_before;
	public UILabel		_lbl_level_after;

	/// <summary>
	/// The stack entry holds the user data before and after, in that order.
	/// </summary>
	public void initialize__before_first_update( mgr_gui.panel_stack_data p_panel_stack_data )
	{
		util_user_data.user_data _before = ( util_user_data.user_data )p_panel_stack_data._parameters[ 0 ];
		util_user_data.user_data _after = ( util_user_data.user_data )p_panel_stack_data._parameters[ 1 ];

		mgr_gui.singleton._pl_user_levelup = this;
		mgr_gui.adjust_depth( gameObject, mgr_gui.singleton.get_popup_depth_front( 0 ) );

		if( null != _lbl_title )
		{
			_lbl_title.text = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.USER_LEVELUP );
		}
		if( null != _lbl_level_before )
		{
			_lbl_level_before.text = _before._level.ToString();
		}
		if( null != _lbl_level_after )
		{
			_lbl_level_after.text = _after._level.ToString();
		}
	}

	public override void finish()
	{
		if( mgr_gui.singleton._pl_user_levelup == this )
		{
			mgr_gui.singleton._pl_user_levelup = null;
		}
		base.finish();
	}
}
