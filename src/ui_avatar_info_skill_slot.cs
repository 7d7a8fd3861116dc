/*
 * Fills one skill slot widget and resizes it. set_data takes icon and frame sprites from the slot
 * info. set_skill looks the skill up in the skill table and loads its icon from the GUI atlas.
 * set_data and set_skill_with_width_and_height then scale the object to a target size.
 */
using UnityEngine;

public class ui_avatar_info_skill_slot : MonoBehaviour
{
    public UISprite _sprite_frame;
    public UISprite _sprite_skill_icon;

    util_avatar_skill.avatar_skill_slot_info _skill_info;
    info_skill _info_skill;

    public void set_data(util_avatar_skill.avatar_skill_slot_info p_avatar_skill_info)
    {
        _skill_info = p_avatar_skill_info;
        // A skill index of zero or below leaves icon, frame and scale untouched, though the info
        // is still stored.
        if (0 >= _skill_info._skill_index)
        {
            return;
        }

        // skill icon
        _skill_info.get_skill_sprite(ref _sprite_skill_icon);
        _skill_info.get_skill_frame_sprite(ref _sprite_frame);

        // Scale is target size over frame size: a 64 target on a 128-pixel frame gives 0.5; z
        // stays 1.
        float temp_scale_x = p_avatar_skill_info._width / (float)_sprite_frame.width;
        float temp_scale_y = p_avatar_skill_info._height / (float)_sprite_frame.height;

        var temp_scale = new Vector3(temp_scale_x, temp_scale_y, 1);

        transform.localScale = temp_scale;
    }

    public void set_skill(int p_skill_table_index)
    {
        if (0 >= p_skill_table_index)
        {
            return;
        }

        info_skill info_skill = table_skill.singleton.find_data(p_skill_table_index);
        if (null == info_skill)
        {
            log_reporter.ReportError(string.Format("fail to find info skill. skill id = {0}.", p_skill_table_index));
            // On a missing row or atlas the icon keeps whatever it showed before.
            return;
        }

        var atlas = mgr_gui.singleton.get_ui_atlas(info_skill.info_atlas);

        if (null == atlas)
        {
            log_reporter.ReportError(string.Format("faild to find atlas. atlas id = {0}.", info_skill.info_atlas));
            return;
        }

        _sprite_skill_icon.atlas = atlas;
        _sprite_skill_icon.spriteName = info_skill.info_icon;

        _sprite_skill_icon.gameObject.SetActive(true);
    }

    public void set_skill_with_width_and_height(
    int p_skill_table_index
    , int p_width
    , int p_height)
    {
        // The scale is applied even when set_skill returned early, since it depends only on the
        // frame sprite.
        set_skill(p_skill_table_index);

        float temp_scale_x = p_width / (float)_sprite_frame.width;
        float temp_scale_y = p_height / (float)_sprite_frame.height;

        var temp_scale = new Vector3(temp_scale_x, temp_scale_y, 1);

        transform.localScale = temp_scale;
    }
}
