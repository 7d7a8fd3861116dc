/*
 * Tip kinds; _e_max is 3 and _e_invalid follows at 4.
 */
using UnityEngine;

public enum e_tip_type
{
    _e_loading, // 로딩

    _e_room_name,
    _e_update_ver,

    _e_max,

    _e_invalid,
}
