/*
 * Shows the first p_grade entries of a fixed array of grade sprites, tinted white, and hides the
 * rest up to Constant.Logic._max_grade.
 */
using UnityEngine;

public class ui_grade_icons : MonoBehaviour
{
    public UIWidget _widget;

    public UISprite[] _sprite_grade = new UISprite[Constant.Logic._max_grade];

    public void update_ui(int p_grade)
    {
        int grade = 0;
        // The array is indexed directly, so p_grade must not exceed its length.
        while (grade < p_grade)
        {
            util_common.set_active(_sprite_grade[grade].gameObject, true);
			
			UISprite  uis = _sprite_grade[grade];
			uis.color = Color.white;

            ++grade;
        }

        while (grade < Constant.Logic._max_grade)
        {
            util_common.set_active(_sprite_grade[grade].gameObject, false);
            ++grade;
        }
    }
}
