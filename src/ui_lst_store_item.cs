/*
 * Store list entry that puts an item name on its label and stores it in _item. play_anim only
 * checks the drag flag, request_payment only logs, and OnDragStart and OnDragEnd toggle _b_drag.
 */
using UnityEngine;

public class ui_lst_store_item : MonoBehaviour {

    public UILabel _lbl_clip = null;

    public bool _b_drag = false;

    public string _item = string.Empty;

    public void set_info(string p_name)
    {
        _lbl_clip.text = p_name;
        _item = p_name;
    }

    public void play_anim()
    {
        if (_b_drag)
            return;
    }

    public void request_payment()
    {
        Debug.Log("####################### request_payment");
    }

    void OnDragStart()
    {
        _b_drag = true;
        Debug.Log("####################### OnDragStart");
    }

    void OnDragEnd()
    {

        Debug.Log("####################### OnDragEnd");
        _b_drag = false;
    }

}
