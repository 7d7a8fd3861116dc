/*
 * Shows an avatar's grade as a row of star sprites. Buttons can switch the avatar in the
 * blackboard's collection container to the avatar of the same group that has the chosen grade.
 * update_grade and change_grade only record the grade and raise _b_update. The next Update
 * repaints every slot once and then lowers the flag, so several grade changes within one frame
 * cost a single repaint. In preview mode, change_grade also swaps the preview avatar and clears
 * the reward HUD's preview flag.
 */
using UnityEngine;
using System.Collections.Generic;

/**
* @brief 캐릭터의 진화 단계 처리. 
*/
public class ui_change_ava : MonoBehaviour
{
    /// <summary>
    /// Number of stars to light: the zero-based slot i is lit when _cur_grade is at least i + 1.
    /// </summary>
    public int _cur_grade = 0;
    public bool _b_update = false;

    public List<UISprite> _list_slot = new List<UISprite>();

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!_b_update)
            return;

        for (int i = 0; i < _list_slot.Count; i++)
        {
            UISprite slot = _list_slot[i];
            if (null == slot)
                continue;

            // Example: with grade 3 and five slots, slots 0 to 2 get the on sprite and slots 3 and
            // 4 get the disabled sprite.
            if (_cur_grade < (i + 1))
            {
                slot.spriteName = "ui_starDisable_icon02";
            }
            else
            {
                slot.spriteName = "ui_starOn_icon02";
            }
        }

        _b_update = false;
    }

    public void update_grade(int p_grade)
    {
        _b_update = true;
        _cur_grade = p_grade;
    }

    public void change_grade(int p_grade)
    {
        obj_container con = mgr_blackboard.singleton._con_collection;
        if (null == con)
            return;

        //  같은 등급이면 그냥 돌려.
        if (con.get_avatar_grade() == p_grade)
            return;

        int next_idx = 0;
        // next_idx is filled only on success. If the group has no avatar with this grade, the
        // grade, the stars and the preview all stay as they were.
        bool find = util_avatar.find_avatar_in_same_group_with_grade(con.get_avatar_table_id(), p_grade, ref next_idx);
        if (false == find)
            return;

        _cur_grade = p_grade;
        _b_update = true;

        //  프리뷰인 경우 
        if (mgr_blackboard.singleton.is_preview())
        {
            mgr_blackboard.singleton.replace_preview_avatar(next_idx);

            ui_panel_hud_reward reward = mgr_gui.singleton._pl_hud_reward;
            if (null != reward)
            {
                reward._b_preview = false;
            }
        }
    }

    public void on_change_grade_1()
    {
        change_grade(1);
    }

    public void on_change_grade_2()
    {
        change_grade(2);
    }

    public void on_change_grade_3()
    {
        change_grade(3);
    }

    public void on_change_grade_4()
    {
        change_grade(4);
    }

    public void on_change_grade_5()
    {
        change_grade(5);
    }

    public void on_change_grade_6()
    {
        change_grade(6);
    }

    public void add_slot(GameObject p_obj)
    {
        UISprite sp = p_obj.GetComponent<UISprite>();
        if (null != sp)
            _list_slot.Add(sp);
    }
}
