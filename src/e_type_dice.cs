/*
 * Dice kinds for move and battle; _e_max is 2, _e_invalid 3.
 */
using UnityEngine;

public enum e_type_dice
{
    _e_move,
    _e_battle,

    _e_max,
    _e_invalid,
}
