/*
 * Slots for atk, def and aid; _e_max is 3, _e_invaild 4.
 */
using UnityEngine;

public enum e_type_slot
{
    _e_atk,
    _e_def,
    _e_aid,

    _e_max,

    _e_invaild,
}
