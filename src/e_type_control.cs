using UnityEngine;

public enum e_type_control
{
    _e_joystic, // 조이스틱 컨트롤
    _e_board, // 말판 컨트롤
    _e_targeting, // 타기팅 컨트롤

    /// <summary>
    /// _e_max is 3, the control kind count; _e_invalid sits past it at 4.
    /// </summary>
    _e_max,
    _e_invalid,
}
