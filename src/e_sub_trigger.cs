/*
 * Trigger kinds numbered 0 to 3, from _e_anyone to _e_region.
 */
using UnityEngine;

public enum e_sub_trigger
{
    _e_anyone,
    _e_friends,
    _e_avatar,
    _e_region,

}
