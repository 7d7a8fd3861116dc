/*
 * Ten anchor points: center, four edges, four corners and free.
 */
using UnityEngine;

public enum e_ui_anchor
{
    _e_center,
    _e_left,
    _e_right,
    _e_top ,
    _e_bottom,

    _e_top_left,
    _e_top_right,
    _e_bottom_left,
    _e_bottom_right,
    _e_free,
}
