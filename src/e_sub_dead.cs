/*
 * Whose death is meant, self or target, with _e_max at 3.
 */
using UnityEngine;

public enum e_sub_dead
{
    _e_none,

    _e_self, // 자신
    _e_target, // 적

    _e_max,
}
