/*
 * Message box kinds, from _e_none at 0 to _e_yes_no at 6.
 */
using UnityEngine;

public enum e_ui_msg
{
    _e_none,
    _e_ok_cancel,
    _e_ok,
    _e_cancel,
    _e_regen, 
    _e_input,
    _e_yes_no,
}
