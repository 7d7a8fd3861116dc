using UnityEngine;

// UI가 종료될 때 서버 협조하기
public enum e_ui_action_from_server_request
{
    /// <summary>
    /// none is 0, the value an unset field of this type holds.
    /// </summary>
    none,

    nothing,

    go_prev_ui,
}
