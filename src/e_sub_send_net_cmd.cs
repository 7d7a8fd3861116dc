using UnityEngine;

public enum e_sub_send_net_cmd
{
    _e_none,

    /// <summary>
    /// _e_hidden_fail is 1; 0 belongs to _e_none, the unset default.
    /// </summary>
    _e_hidden_fail, // 히든 던전이 실패함.

}
