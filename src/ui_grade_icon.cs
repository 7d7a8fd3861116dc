/*
 * Arranges a given list of star sprites in a centred row under a parent widget. Stars shorter than
 * the parent are enlarged to the parent's height. Each star is then reparented and given the
 * parent's depth.
 */
using System.Collections.Generic;
using UnityEngine;

public class ui_grade_icon
{
    public static void set_stars_position(List<UISprite> p_grade_icon_list, UIWidget p_parent_widget, int p_x_offset)
    {
        int grade = p_grade_icon_list.Count;
        if (grade <= 0)
        {
            return;
        }

        int parent_widget_height = p_parent_widget.height;
        float scale = 1.0f;
        UISprite first_sprite = p_grade_icon_list[0];
        // Scaling only goes up. Example: a 12x10 star in a 20-high parent gets scale 2 and becomes
        // 24x20. The first sprite is resized too, so the spacing below uses 24.
        if (first_sprite.height < p_parent_widget.height)
        {
            scale = (float)parent_widget_height / first_sprite.height;
            int scaled_width    = (int)(first_sprite.width * scale);
            int scaled_height   = (int)(first_sprite.height * scale);
            for (int i = 0; i < p_grade_icon_list.Count; ++i)
            {
                UISprite sprite = p_grade_icon_list[i];
                if (null == sprite)
                {
                    continue;
                }

                sprite.SetDimensions(scaled_width, scaled_height);
            }
        }

        float total_width = first_sprite.width * grade + p_x_offset * (grade - 1);
        // When the row is wider than the parent, the gap is recomputed with integer division and
        // may become negative, so the stars overlap.
        if (1 < grade && total_width > p_parent_widget.width)
        {
            p_x_offset = (p_parent_widget.width - (first_sprite.width * grade)) / (grade - 1);
        }

        total_width = first_sprite.width * grade + p_x_offset * (grade - 1);
        float left_pos_x = -(total_width / 2) + first_sprite.width / 2;

        Vector3 pos = Vector3.zero;
        pos.x = left_pos_x;
        Vector3 add_pos = pos;

        for (int i_befor = 0; i_befor < grade; ++i_befor)
        {
            UISprite sprite = p_grade_icon_list[i_befor];
            sprite.transform.parent = p_parent_widget.transform;
            sprite.transform.localPosition = add_pos;
            sprite.transform.localScale = Vector3.one;
            sprite.depth = p_parent_widget.depth;

            add_pos.x += first_sprite.width + p_x_offset;
        }
    }
}
