/*
 * Weapon kinds sword, staff and gun after _e_none; _e_max is 4.
 */
using UnityEngine;

public enum e_weapon_type
{
	_e_none,
    _e_sword,
    _e_staff,
    _e_gun,

    _e_max,
    _e_invalid,
}
