using UnityEngine;

public enum e_sub_kill
{
    _e_none,

    _e_my_team, // 우리 팀을 죽이면,
    _e_enemy_all, // 적을 죽이면,
    _e_all, // 모두 죽이면,

    /// <summary>
    /// _e_max is 4, counting _e_none along with the three kill kinds.
    /// </summary>
    _e_max,
}
