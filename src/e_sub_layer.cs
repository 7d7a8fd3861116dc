/*
 * Three layer kinds, _e_char, _e_enemy and _e_movable, numbered 0 to 2.
 */
using UnityEngine;

public enum e_sub_layer
{
    _e_char,
    _e_enemy,
    _e_movable,

}
