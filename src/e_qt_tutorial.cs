/// <summary>
/// Values are implicit from 0 to 24. 25 to 27 are explicit, 28 to 65 follow on, and 101 to 109 are
/// explicit.
/// </summary>
public enum e_qt_tutorial
{
	_e_pl_tut_none, // 자동 설정 튜토리얼
	_e_pl_tut_skill_slot, // 스킬 슬롯 튜토리얼
	_e_pl_tut_lobby_shop, // 로비 상점열기 튜토리얼
	_e_pl_tut_gacha, // 로비 상점열기 튜토리얼
	_e_pl_tut_gacha_premium, // 영웅 상점 튜토리얼
	_e_pl_tut_gacha_normal, // 영웅 일반 튜토리얼
	_e_pl_tut_gacha_buy, // 영웅 구매 튜토리얼
	_e_pl_tut_shop_drag, // 상점 드래그
	_e_pl_tut_hero_admin, // 영웅 관리 튜토리얼
	_e_pl_tut_hero_back, // 영웅 관리 나가기 튜토리얼
	_e_pl_tut_hero_info, // 영웅 정보 튜토리얼
	_e_pl_tut_hero_growup, // // 영웅 성장 튜토리얼
	_e_pl_tut_hero_enchant, // // 영웅 주술 튜토리얼
	_e_pl_tut_hero_enchant_success, // 영웅 주술 성공 튜토리얼
	_e_pl_tut_dungeon_list, // 던전 리스트 튜토리얼
	_e_pl_tut_dungeon_friends, // 던전 친구 튜토리얼
	_e_pl_tut_dungeon_result, // 던전 결과 튜토리얼
	_e_pl_tut_item_admin, // 탐험가 가방
	_e_pl_tut_item_info, // 장비 정보
	_e_pl_tut_shop_back, // 상점 나가기
	_e_pl_tut_gacha_buy_back, // 영웅 구매 나가기 튜토리얼 
	_e_pl_tut_hero_select_party, // 파티 영웅 선택
	_e_pl_tut_hero_add_party, // 영웅 추가
	_e_pl_tut_team_admin, // 팀 관리
	/// <summary>
	/// This member is 24, so the explicit 25 on the next member continues without a gap.
	/// </summary>
	_e_pl_tut_team_recommend_party, // 추천 파티
	// 팀 관리 뒤로 가기
	_e_pl_tut_team_back = 25,
	// 팀 파티 저장하기
	_e_pl_tut_team_save_party = 26,
	// 영웅 선택하기
	_e_pl_tut_team_hero_select = 27,
	// 던전 가기
	_e_pl_tut_dungeon,
	// 출정하기
	_e_pl_tut_dungeon_ready_start,
	// 친구 영웅
	_e_pl_tut_dungeon_ready_friend,
	// 보상 확인 
	_e_pl_tut_dungeon_reward,
	// 던전 결과 확인
	_e_pl_tut_dungeon_back,
	// 장비 장착
	_e_pl_tut_item_equip,
	// 장비 장착 선택
	_e_pl_tut_item_equip_select,
	// 가방 장비 나가기
	_e_pl_tut_item_back,
	// 영웅 성장
	_e_pl_tut_hero_growup_select,
	// 영웅 성장 시작
	_e_pl_tut_hero_growup_start,
	// 영웅 성장 성공
	_e_pl_tut_hero_growup_success,
	// 영웅 성장 나가기
	_e_pl_tut_hero_growup_back,
	// 영웅 정보 나가기
	_e_pl_tut_hero_info_back,
	// 레벨업
	_e_pl_tut_user_levelup_back,
	// 던전 분투 선택 나가기
	_e_pl_tut_dungeon_select_back ,
	// 던전 분투 선택
	_e_pl_tut_dungeon_select,
	// 던전 분투 준비
	_e_pl_tut_dungeon_info_ready,
	// 조각 선택창 나가기
	_e_pl_tut_episode_select_back,
	// 조각 선택하기
	_e_pl_tut_episode_select,
	// 조각 선택 조각 그룹 선택창
	_e_pl_tut_episode_group_popup,
	// 로비 메뉴
	_e_pl_tut_lobby_menu,
	// 영웅 상점 나가기
	_e_pl_tut_gacha_back,
	// 파티 메뉴
	_e_pl_tut_dungeon_make_party,
	// 영웅 관리 나가기
	_e_pl_tut_hero_admin_back,
	// 영웅 스킬 가이드
	_e_pl_tut_hero_skill,
	// 영웅 스킬 레벨업
	_e_pl_tut_hero_skill_levelup,
	// 영웅 유물
	_e_pl_tut_hero_enchant_rune,
	// 유물 장착
	_e_pl_tut_hero_enchant_rune_equip,
	// 영웅 구매 나가기
	_e_pl_tut_gacha_result_close,
	// 영웅 선택하기
	_e_hero_select,
	// 계정 연동 팝업
	_e_accounts_link_popup,
	// 던전 준비 팝업 - 파티 설정
	_e_pl_tut_dungeon_ready_party_set,
	// 던전 준비 - 리더 관련
	_e_pl_tut_dungeon_ready_leader,
	// 던전 준비 - 영웅 관련
	_e_pl_tut_dungeon_ready_merc,
	// 던전 분투 선택창 영웅
	_e_pl_tut_dungeon_select_merc,
	// 달성 팝업 - 나가기
	_e_pl_tut_achieve_list_back,
	// 달성 팝업 - 달성 항목 선택
	_e_pl_tut_achieve_list_select,
	// 달성 보상 팝업 - 나가기
	_e_pl_tut_achieve_reward_back,
	// 로비 하단 왼쪽 버튼
	_e_pl_tut_lobby_bottom_left = 101,
	// 로비 하단 오른쪽 버튼
	_e_pl_tut_lobby_bottom_right = 102,
	// 로비 영웅도감 버튼
	_e_pl_tut_collection_book = 103,
	// 로비 PVP 입장 튜토리얼.
	_e_pl_tut_enter_pvp = 104,
	// 주술소켓 장착 튜토리얼. 
	_e_pl_tut_insert_avatar_soul = 105,
	// 영웅 소울 주입 나가기.
	_e_pl_tut_avatar_orig = 106,
	// 주문서 사용 튜토리얼.
	_e_pl_tut_rune_info = 107,
	// 근원 선택 (장비 장착 튜토리얼).
	_e_pl_tut_equip_weapon = 108,
	// 장비 근원 튜토리얼.
	_e_pl_tut_weapon_orig = 109,
};
