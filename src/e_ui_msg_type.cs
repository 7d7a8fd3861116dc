using UnityEngine;

public enum e_ui_msg_type
{
    _e_normal,
    _e_processing,

    _e_battle_invite,   // 배틀 초대 메시지 : 나, 무시
    _e_gs_access,       // GameServer 접속 : Join, 로비
    _e_gs_change,       // GameServer 변경 : 바꾸기, 그대로
    _e_zone_join,       // ZoneServer 접속 : 입장, 로비
    _e_use_jewel,       // 보옥 사용
    _e_regen,           // 다시 시도
    _e_regen_auto,      // 자동 다시 시도
    _e_notice,          // 공지

    _e_connet_server, // 접속중

    _e_change_channel, // 채널 변경
    _e_reconnect_ing, // 재연결 중.
    _e_reconnect, // 다시 접속합니다.
    _e_quite, // 종료 시 메세지.
    _e_quite_process, // 종료 시 구매통신.

    /// <summary>
    /// _e_max is 16, the count of message types from _e_normal through _e_quite_process; add new
    /// types above it.
    /// </summary>
    _e_max,
    _e_invalid,
}
