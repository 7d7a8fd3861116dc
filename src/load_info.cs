/*
 * Puts an atlas and a sprite name on a target sprite, showing the shared loading icon first.
 * load_atlas_direct fetches the atlas at once from the GUI manager. load_atlas_and_get_sprite_info
 * asks the object manager to load it, and the atlas is applied later in the qy_load_atls callback.
 * In both paths p_lu selects the _lu variant of the lookup.
 */
using UnityEngine;

public class util_sprit
{
    public class load_info
    {
        public int _atlas_id;
        public string _sprite_name;
        public UISprite _target_sprite;
        private UIAtlas _uiatlas = null;

        public load_info()
        {
        }

        public void load_atlas_direct(bool p_lu)
        {
            // The loading icon goes on first so the sprite never shows a stale image. In the
            // asynchronous path it stays until the callback runs.
            _target_sprite.atlas = mgr_gui.singleton._sprite_icon_loading.atlas;
            _target_sprite.spriteName = mgr_gui.singleton._sprite_icon_loading.spriteName;

            if (true == p_lu)
            {
                _uiatlas = mgr_gui.singleton.get_ui_atlas_lu(_atlas_id);
            }
            else
            {
                _uiatlas = mgr_gui.singleton.get_ui_atlas(_atlas_id);
            }
            _target_sprite.atlas      = _uiatlas;
            _target_sprite.spriteName = _sprite_name;
        }
        public void load_atlas_and_get_sprite_info(bool p_lu)
        {
            _target_sprite.atlas = mgr_gui.singleton._sprite_icon_loading.atlas;
            _target_sprite.spriteName = mgr_gui.singleton._sprite_icon_loading.spriteName;

            if (true == p_lu)
            {
                mgr_obj.singleton.load_ui_atlas_lu(_atlas_id, qy_load_atls);
            }
            else
            {
                mgr_obj.singleton.load_ui_atlas(_atlas_id, qy_load_atls);
            }
        }
        private void qy_load_atls(Object p_obj)
        {
            // A null load result returns early and leaves the loading icon showing.
            if (p_obj == null)
            {
                return;
            }

            _uiatlas = p_obj as UIAtlas;

            // The callback may arrive after the target sprite is gone, so the sprite is assigned
            // only if it still exists.
            if (null != _target_sprite)
            {
                _target_sprite.atlas = _uiatlas;
                _target_sprite.spriteName = _sprite_name;
            }
        }
    }
}
