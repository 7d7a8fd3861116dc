/*
 * Scope of friend, enemy or all, with _e_max at 3.
 */
using UnityEngine;

public enum e_sub_del
{
    _e_friend,
    _e_enemy,
    _e_all,

    _e_max,
}
