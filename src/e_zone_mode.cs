using UnityEngine;

public enum e_zone_mode
{
    e_time_attack,
    e_catch_flag,
    e_death_match,
    e_team_time_attack,
    e_team_catch_flag,
    e_team_death_match,

    /// <summary>
    /// e_invalid is 6, right after the six modes; there is no max member.
    /// </summary>
    e_invalid, // mode가 결정되지 않아 e_invalid 인 경우 체크 방식이 달라져야 한다.
}
