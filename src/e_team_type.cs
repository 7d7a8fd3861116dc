/*
 * Red and blue teams, with _e_max at 2 counting them.
 */
using UnityEngine;

public enum e_team_type
{
    _e_red,
    _e_blue,

    _e_max,
    _e_invalid,
}
