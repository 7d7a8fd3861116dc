/// <summary>
/// _e_none is 0. The values run up to _e_move_to_prev_panel_from_dungeon_ready at 20.
/// </summary>
public enum e_qt_next_step
{
	_e_none,
	_e_home, // 게임으로
	_e_next_scenario, // 다음 시나리오
	_e_replay, // 복기
	_e_pre_dungeon, // 이전 던전
	_e_next_dungeon, // 다음 던전
	_e_select_dungeon, // 던전 선택 창
	_e_save_info, // 저장 알림
	_e_adventure, // 모험의 시작.
	_e_siege, // 정복하기.
	_e_hidden, // 시련 정복하기.
	_e_reward, // 보상 받기.
	_e_scenario_retry_success,
	_e_scenario_retry_fail,
	_e_scenario_not_remove_pre_process, // 이전 조각에 대한 지워지지 않은 프로세스 처리
	_e_outland_ready, // 야영지 도착
	_e_hidden_dungeon_list, // 던전 선택으로 가기
	_e_world_map, // 월드 맵(에피소드 선택 리스트)로 가기
	_e_none_for_result,
	_e_move_to_episode_from_tutorial, // 튜토리얼 종료후 에피소드 선택 화면으로 나가기
	_e_move_to_prev_panel_from_dungeon_ready, // 던전 준비창 나가기 -> 이전 창으로 이동
}
