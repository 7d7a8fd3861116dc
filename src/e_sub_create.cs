/*
 * Creation sources; _e_max is 2 and _e_tbl_enemy_package follows it as 3.
 */
using UnityEngine;

public enum e_sub_create
{
    _e_tbl_enemy,
    _e_tbl_avatar,

    _e_max,
    _e_tbl_enemy_package,
}
