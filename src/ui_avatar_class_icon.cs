/*
 * Shows an avatar's class icon inside a parent widget. initialize maps the avatar's weapon type to
 * a class, creates one child sprite on first use and looks up that class's atlas id and icon name
 * in the common table. It then passes them to set_icon, which applies the atlas and sizes the
 * sprite. The sprite is kept in _sprite_icon and reused by later initialize calls; SetActivate
 * only toggles it once it exists.
 */
using UnityEngine;

public class ui_avatar_class_icon : MonoBehaviour
{
    private UISprite _sprite_icon = null;

    public void initialize(info_avatar p_info_avatar, UIWidget p_parent_widget, bool p_fit_to_widget, int p_add_depth)
    {
		ZENVOVIA.e_weapon	weapon_type	= p_info_avatar.info_weapon_type;

		ZENVOVIA.e_class	avatar_class	= ZENVOVIA.e_class.NONE;
		
		// Only two weapon types get their own class; every other weapon type is treated as GUNNER.
		switch (weapon_type)
		{
			case ZENVOVIA.e_weapon.SWORD_SHIELD:	avatar_class = ZENVOVIA.e_class.COMBATANT;	break;
			case ZENVOVIA.e_weapon.WAND:			avatar_class = ZENVOVIA.e_class.CLERIC;	break;
			default:							avatar_class = ZENVOVIA.e_class.GUNNER;	break;
		}

        // The sprite is created once and kept, so repeat calls only swap its atlas and name. Its
        // parent and depth come from the first call's p_parent_widget and p_add_depth.
        if (null == _sprite_icon)
        {
            _sprite_icon = create_new_element_sprite(p_parent_widget, p_add_depth);
        }

        _sprite_icon.gameObject.SetActive(true);

		info_avatar_class_atlas	atlas_info	= table_common.singleton.get_avatar_class_atlas(avatar_class);

		// With no table entry the method returns after the sprite was already activated, so the
		// sprite keeps whatever atlas and name it had before.
		if( atlas_info == null)
			return;

		int		atlas_id	= atlas_info.info_atlas;
		string	icon_name	= atlas_info.info_icon;

        set_icon(p_parent_widget, atlas_id, icon_name, p_fit_to_widget);
    }

	public void	SetActivate(bool p_active)
	{
		if( null != _sprite_icon)
			_sprite_icon.gameObject.SetActive(p_active);
	}

    private UISprite create_new_element_sprite(UIWidget p_parent_widget, int p_add_depth)
    {
        string icon_name = string.Format("avatar_class_sprite");
        GameObject new_game_object = new GameObject(icon_name);
        if (null == new_game_object)
        {
            log_reporter.ReportError("fail to create new game object for avatar class icon sprite.");
            return null;
        }
        new_game_object.layer = 8;
        
        new_game_object.transform.parent = p_parent_widget.transform;
        new_game_object.transform.localScale = Vector3.one;
        new_game_object.transform.localPosition = Vector3.zero;

        UISprite new_sprite = (UISprite)new_game_object.AddComponent(typeof(UISprite));
        if (null == new_sprite)
        {
            log_reporter.ReportError("fail to crate uisprite for avatar class icon.");
            return null;
        }

        new_sprite.depth = p_parent_widget.depth + p_add_depth;

        return new_sprite;
    }

    private void set_icon(UIWidget p_parent_widget, int p_atlas_index, string p_icon_name, bool p_fit_to_widget)
    {
        UIAtlas atlas = mgr_gui.singleton.get_ui_atlas(p_atlas_index);
        if (null == atlas)
        {
            log_reporter.ReportError(string.Format("fail to get ui atlas. id = {0}.", p_atlas_index));
            return;
        }

        _sprite_icon.atlas = atlas;
        _sprite_icon.spriteName = p_icon_name;

        // Fitting stretches the sprite to the parent's width and height; otherwise
        // MakePixelPerfect sizes it to the sprite's own pixel size in the atlas.
        if (p_fit_to_widget)
        {
            _sprite_icon.width = p_parent_widget.width;
            _sprite_icon.height = p_parent_widget.height;
        }
        else
        {
            _sprite_icon.MakePixelPerfect();
        }
    }
}
