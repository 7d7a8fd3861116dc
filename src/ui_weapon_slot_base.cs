/*
 * Shows a weapon's icon and frame. set_data__by_char hides the icon when there is no weapon.
 * Otherwise it reads the item info and, when that info exists, has mgr_gui set the frame sprite
 * and picks the icon atlas and sprite by name.
 */
using UnityEngine;

public class ui_weapon_slot_base : MonoBehaviour
{
	public	UISprite		_sprite_icon;
	public	UISprite		_sprite_frame;

	private	char_item		_weapon;
	private	info_item		_info_item;

	public void set_data__by_char( char_item p_weapon )
	{
		_weapon = p_weapon;
		if ( null == _weapon )
		{	// if weapon null, hide icon sprite ui
			// Only the icon is hidden; the frame keeps whatever state it had.
			util_common.set_active( _sprite_icon.gameObject, false );
			return;
		}
		else
		{	// if weapon not null, show icon sprite ui
			util_common.set_active( _sprite_icon.gameObject, true );
			util_common.set_active( _sprite_frame.gameObject, true );
		}

		_info_item = _weapon.get_info_item();

		if ( null == _info_item )
			return;

		update_ui();
	}

	private void update_ui()
	{
		update_ui__frame_sprite();

		update_ui__icon_sprite();
	}

	private void update_ui__frame_sprite()
	{
		// Passed by ref so mgr_gui can set up the frame sprite in place.
		mgr_gui.singleton.get_item_frame_sprite_data( ref _sprite_frame );
	}

	private void update_ui__icon_sprite()
	{
		UIAtlas atlas = mgr_gui.singleton.get_ui_atlas( _info_item.info_atlas );
		string sprite_name = _info_item.info_icon;

		_sprite_icon.atlas = atlas;
		_sprite_icon.spriteName = sprite_name;
	}
}
