/*
 * Lays out a row of grade star sprites centred on a parent widget. The instance path takes stars
 * from mgr_grade_star_pool and copies the template sprite's atlas, name and scaled size into them.
 * It places them left to right and keeps them in a list, so clear_grade_sprite and OnDestroy can
 * hand them back to the pool. The static path repositions an existing sprite array instead and
 * parks the entries past p_grade off to the side. Both paths shrink the gap between stars when the
 * row would be wider than the parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class ui_avatar_grade_icon : MonoBehaviour
{
    private UISprite    _sprite_grade_icon_orig  = null;
    private List<UISprite> _sprite_grade_icon_list = new List<UISprite>();
    private int         _grade                  = 0;

    public void initialize( UIWidget p_parent_widget, int p_x_offset, int p_grade, UISprite p_sprite_grade_icon_orig, int p_add_depth)
    {
        // Stars from an earlier call go back to the pool first, so re-initializing does not leave
        // old stars on screen.
        clear_grade_sprite();

        _grade = p_grade;
        _sprite_grade_icon_orig = p_sprite_grade_icon_orig;
        
        int parent_widget_height = p_parent_widget.height;
        float scale = 1.0f;
        // Scale only changes each star's size; the positions below still step by the template's
        // unscaled width.
        if (p_parent_widget.height < _sprite_grade_icon_orig.height)
        {
            scale = (float)parent_widget_height / _sprite_grade_icon_orig.width;
        }

        // Example: width 20, grade 3 and offset 5 give 70. In a 60-wide parent the gap becomes (60
        // - 60) / 2 = 0, the row is 60 wide and the stars sit at x = -20, 0 and 20. The gap uses
        // integer division and goes negative when the stars alone are wider than the parent, which
        // makes them overlap.
        float total_width = _sprite_grade_icon_orig.width * p_grade + p_x_offset * (p_grade - 1);
        if (1 < p_grade && total_width > p_parent_widget.width)
        {
            p_x_offset = (p_parent_widget.width - (_sprite_grade_icon_orig.width * p_grade)) / (p_grade - 1);
        }

        total_width = _sprite_grade_icon_orig.width * p_grade + p_x_offset * (p_grade - 1);
        float left_pos_x = -(total_width / 2) + _sprite_grade_icon_orig.width / 2;

        Vector3 pos = Vector3.zero;
        pos.x = left_pos_x;
        Vector3 add_pos = pos;

        for (int i_befor = 0; i_befor < _grade; ++i_befor)
        {
            UISprite new_sprite = create_new_grade_sprite(i_befor, p_parent_widget, _sprite_grade_icon_orig, scale, p_add_depth);
            if (null == new_sprite)
            {
                // A null from the pool skips that star without advancing add_pos, so the remaining
                // stars close up the gap.
                continue;
            }

            new_sprite.transform.localPosition = add_pos;

            _sprite_grade_icon_list.Add(new_sprite);

            add_pos.x += _sprite_grade_icon_orig.width + p_x_offset;
        }
    }

    /// <summary>
    /// Needs at least p_grade entries in the array and a non-null first entry, whose width sets the
    /// spacing. The y position is taken from the parent's own local position.
    /// </summary>
    public static void set_grade_star_position(UIWidget p_parent_widget, int p_x_offset, int p_grade, ref UISprite[] p_sprite_grade_icon_array, int p_add_depth) 
	{
		int parent_widget_height = p_parent_widget.height;
		float scale = 1.0f;
		UISprite first_sprite = p_sprite_grade_icon_array[0];
		if (p_parent_widget.height < first_sprite.height)
		{
			scale = (float)parent_widget_height / (float)first_sprite.width;
		}

		float total_width = first_sprite.width * p_grade + p_x_offset * (p_grade - 1);
		if (1 < p_grade && total_width > p_parent_widget.width)
		{
			p_x_offset = (p_parent_widget.width - (first_sprite.width * p_grade)) / (p_grade - 1);
		}

		total_width = first_sprite.width * p_grade + p_x_offset * (p_grade - 1);
		float left_pos_x = -(total_width / 2) + first_sprite.width / 2;

		Vector3 pos = Vector3.zero;
		pos.x = left_pos_x;
		pos.y = p_parent_widget.transform.localPosition.y;

		Vector3 add_pos = pos;

		for (int i_befor = 0; i_befor < p_grade; ++i_befor)
		{
			UISprite new_sprite = p_sprite_grade_icon_array[i_befor];
			new_sprite.transform.localPosition	= add_pos;
			new_sprite.depth					= p_parent_widget.depth + p_add_depth;

			add_pos.x += (first_sprite.width + p_x_offset);
		}

        // 지정된 갯수 보다 많은 별은 안보이는 곳에 위치시킴
        set_invaild_position(ref p_sprite_grade_icon_array, p_grade);
    }

    /// <summary>
    /// Every sprite from p_start_index to the end is moved to x = -1000 rather than deactivated.
    /// </summary>
    public static void set_invaild_position( ref UISprite[] p_sprite_list, int p_start_index) 
    {
        Vector3 invalid_pos = new Vector3(-1000.0f, 0.0f, 0.0f);
        for (int i = p_start_index; i < p_sprite_list.Length; ++i)
        {
            UISprite sprite = p_sprite_list[i];

            sprite.transform.localPosition = invalid_pos;
        }
    }

    public void clear_grade_sprite()
    {
        for (int i = 0; i < _sprite_grade_icon_list.Count; ++i)
        {
            mgr_grade_star_pool.singleton.return_grade_star(_sprite_grade_icon_list[i]);
        }
        _sprite_grade_icon_list.Clear();
    }

    private UISprite create_new_grade_sprite(int p_index, UIWidget p_parent_widget, UISprite p_sprite_grade_icon_orig, float p_scale, int p_add_depth)
    {
        UISprite new_sprite = mgr_grade_star_pool.singleton.get_grade_star();
        if (null == new_sprite)
        {
            return null;
        }

        new_sprite.transform.parent = p_parent_widget.transform;
        new_sprite.transform.localScale = Vector3.one;
        new_sprite.atlas        = p_sprite_grade_icon_orig.atlas;
        new_sprite.spriteName   = p_sprite_grade_icon_orig.spriteName;
        new_sprite.depth        = p_parent_widget.depth + p_add_depth;

        new_sprite.width    = (int)(p_scale * p_sprite_grade_icon_orig.width);
        new_sprite.height   = (int)(p_scale * p_sprite_grade_icon_orig.height);

        return new_sprite;
    }

    void OnDestroy()
    {
        this.clear_grade_sprite();
    }
}
