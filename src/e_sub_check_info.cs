/*
 * Check kinds numbered 0 to 12, with _e_none at zero.
 */
using UnityEngine;

public enum e_sub_check_info
{
    _e_none,

    _e_clear_quest, 
    _e_main_lobby, 
    _e_player_level, 
    _e_dungeon_list
    ,_e_skill_mp,
    _e_gacha_result,
    _e_hud_reward,
    _e_equip_rune_in_ui,
    _e_enchant_in_ui,
    _e_have_ava,
    _e_have_item,
    _e_have_comsume,
}
