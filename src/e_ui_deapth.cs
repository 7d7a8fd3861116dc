/*
 * Depth layers in steps of five, then top layers from 160 to 190; _e_max becomes 191.
 */
using UnityEngine;

public enum e_ui_deapth
{
    _e_back     = 5,
    _e_normal   = 10,
    _e_over     = 15,
    _e_front    = 20,
    _e_top      = 25,

    _e_top_back   = 160,
    _e_top_normal = 170,
    _e_top_over   = 180,
    _e_top_front  = 190,

    _e_max,
    _e_invalid,
}
