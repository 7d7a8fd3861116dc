/*
 * Positions _e_center, _e_start and _e_end, numbered 0 to 2.
 */
using UnityEngine;

public enum e_tf_msg_pos
{
    _e_center,
    _e_start,
    _e_end,
}
