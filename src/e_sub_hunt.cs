using UnityEngine;

public enum e_sub_hunt
{
    _e_none,

    _e_kill_target, 
    _e_kill_count,
    _e_my_team, 
    _e_enemy_all, 
    _e_siege,       // 공성전
    _e_siege_my_team,// 공성전 내 팀

    /// <summary>
    /// _e_max is 7, including _e_none; new entries go above it.
    /// </summary>
    _e_max,

}
