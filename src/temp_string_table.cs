using UnityEngine;

/// <summary>
/// Fixed Korean interface texts grouped per screen in nested classes. The fields are static and not
/// readonly, so assigning one changes it for every later reader.
/// </summary>
public class temp_string_table : MonoBehaviour
{
	/********************************/
	/************ 모험 **********/
	/********************************/
	public class adventure
	{
		/// <summary>
		/// Text shown when entry is closed for the day.
		/// </summary>
		public static string _not_enough_free_invasion_ticket = "금일 입장 종료";
	}
	
	
	
	
	
	
	
	
	
	
	
	
	/********************************/
	/************ 마을 침공 **********/
	/********************************/
	public class attack_village
	{
		/*
		 * 마을 침공 페이지
		 */
		//타이틀.
		public static string _title = "마을침공";
		//탭.
		public static string _tab_invasion_info = "침략 정보";
		public static string _tab_village_info = "마을 정보";
		public static string _tab_records = "전투 정보";
		//침공 정보. 나의 순위.
		public static string _my_ranking = "나의 순위";
		/*
		 * 1 등-> 1위
		 * 2 등-> 2위
		 * 3 등-> 3위
		 * 99 등 -> 99위 등등
		 */
		public static string _my_ranking_th = "위";
		//침공 정보. 나의 점수.
		public static string _my_point = "나의 점수";
		/// <summary>
		/// Unit placed after the score number, e.g. 1200 gives "1200점".
		/// </summary>
		public static string _my_point_point = "점";
		//침공 정보. 침공 승리 횟수.
		public static string _my_attack_info__victory_left = "침공 승리 횟수";
		/// <summary>
		/// Each _left text is the label and each _right text is the unit after the count, e.g. 5
		/// wins show as "5승".
		/// </summary>
		public static string _my_attack_info__victory_right = "승";
		//침공 정보. 침공 패배 횟수.
		public static string _my_attack_info__lose_left = "침공 패배 횟수";
		public static string _my_attack_info__lose_right = "패";
		//침공 정보. 방어 성공 횟수.
		public static string _my_defense_info__success_left = "방어 성공 횟수";
		/// <summary>
		/// Defense success and failure share the unit "회".
		/// </summary>
		public static string _my_defense_info__success_right = "회";
		//침공 정보. 방어 실패 횟수.
		public static string _my_defense_info__fail_left = "방어 실패 횟수";
		public static string _my_defense_info__fail_right = "회";
		//침공 정보. 타워 폭파 개수.
		public static string _my_kill_info__tower_left = "타워 폭파 개수";
		/// <summary>
		/// Towers are counted with "개", and the heroes below with "명".
		/// </summary>
		public static string _my_kill_info__tower_right = "개";
		//침공 정보. 물리친 적 영웅 개수.
		public static string _my_kill_info__hero_left = "물리친 적 영웅";
		public static string _my_kill_info__hero_right = "명";
		
		//팀 구성.
		public static string _team_organization = "팀 구성";
		
		//리더 스킬.
		public static string _leader_skill = "리더 스킬";
		
		//파티 효과.
		public static string _party_effect = "파티 효과";
		
		//팀 스펙.
		public static string _team_spec = "팀 능력치";
		
		//팀.
		public static string _team = "팀";
		
		//변경하다.
		public static string _change_hero = "영웅 변경";
		
		//시작하다.
		public static string _start = "마을 침공 시작";
		
		//팝업 tab.
		public static string _records_attack = "공격";
		/// <summary>
		/// Attack and defense are the two tabs of the records popup.
		/// </summary>
		public static string _records_defense = "방어";
		
		//전투 시간.
		public static string _records_battle_time = "전투시간";
		/*
		 * "mm월 dd일" 으로 표시됨.
		 */
		public static string _records_battle_time_month = "월";
		/// <summary>
		/// Placed after the day number, e.g. month 3, day 7 gives "3월 7일".
		/// </summary>
		public static string _records_battle_time_day = "일";
		
		//"점수 변화량.".
		public static string _records_point_variation = "점수 변화량";
		//피해 영웅 수.
		public static string _records_destroyed_my_hero = "피해 영웅 수";
		//파괴된 내 타워 수.
		public static string _records_destroyed_my_tower = "파괴된 내 타워 수";
		//쓰러뜨린 적 영웅 수.
		public static string _records_destroyed_enemy_hero = "쓰러뜨린 적 영웅 수";
		//파괴한 적 타워 수.
		public static string _records_destroyed_enemy_tower = "파괴한 적 타워 수";
		
		
		
		
		/*
		 * 에러 메세지.
		 */
		//팀원이 없어 시작 못할 때 우측 상단에 표시.
		public static string _err_empty_team_cannot_start = "팀원이 없어 시작할 수 없습니다.";
		//입장 비용이 없어 시작 못할 때 우측 상단에 표시.
		public static string _err_not_enough_cost = "입장 비용이 없어 시작할 수 없습니다.";
		//침공 할 상대를 찾을 수 없을 때 우측 상단에 표시.
		public static string _err_cant_find_target = "공성 대상을 찾을 수 없습니다.";
		//적당한 에러 메세지 없을 때 표시하는 문구.
		public static string _err_fail_to_start_attack_village = "공성 시작에 실패하였습니다.";
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	/********************************/
	/************ 마을 침공 배치 **********/
	/********************************/
	public class attack_village_deploy_team
	{
		//타이틀.
		public static string _team = "팀";
		/// <summary>
		/// Labels of the team deployment screen. Its _team holds the same text as
		/// attack_village._team but is a separate field.
		/// </summary>
		public static string _manage_hero = "영웅관리";
		public static string _deploy_team = "팀 배치";
		public static string _manage_team = "팀 관리";
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	/********************************/
	/************ 숨은 던전 발견 **********/
	/********************************/
	public class found_hidden_dungeon
	{
		public static string _enter_dungeon = "입장";
		public static string _close = "닫기";
		public static string _reward = "획득 가능 보상";
		public static string _limit_time = "입장제한시간";
		/// <summary>
		/// Prefix placed before a level number, e.g. "Lv." followed by 12.
		/// </summary>
		public static string _Lv = "Lv.";
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	/********************************/
	/************ 던전 챗팅 메세지 **********/
	/********************************/
	public class hidden_dungeon_chatmsg
	{
		//어떤 유저가 던전에 들어왔다.
		/*
		 * format -> "이름" 님께서 "던전 이름" 던전에 입장하였습니다.
		 * 
		 * 예시 1 -> "제우스" 님께서 "반도르의 숨은 보물창고" 던전에 입장하였습니다.
		 * 예시 2 -> "아테네" 님께서 "고대 매조품 던전" 던전에 입장하였습니다.
		 */
		public static string _other_enter = "{0} 님께서 {1} 던전에 입장하였습니다.";

		//어떤 유저가 던전 도전에 실패했다.
		/*
		 * format -> "이름" 님께서 "던전 이름" 던전 공략에 실패하였습니다.
		 * 
		 * 예시 1 -> "제우스" 님께서 "반도르의 숨은 보물창고" 던전 공략에 실패하였습니다.
		 * 예시 2 -> "아테네" 님께서 "고대 매조품 던전" 던전 공략에 실패하였습니다.
		 */
		public static string _other_fail = "{0} 님께서 {1} 던전 공략에 실패하였습니다.";

		//어떤 유저가 최후의 한방을 날렸다.
		/*
		 * format -> "이름" 님께서 "몬스터 종류" 에게 최후의 일격을 가하였습니다.
		 * 
		 * 예시 1 -> "제우스" 님께서 "어둠의 요정" 에게 최후의 일격을 가하였습니다.
		 * 예시 2 -> "아테네" 님께서 "미노타우르스" 에게 최후의 일격을 가하였습니다.
		 */
		public static string _other_final_attack = "{0} 님께서 {1}에게 최후의 일격을 가하였습니다.";
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	/********************************/
	/************ 숨은 던전 발견 참여자 목록 팝업 **********/
	/********************************/
	public class hidden_dungeon_record_popup
	{
		public static string _title = "참여자 목록";
		public static string _finder = "발견자";
		public static string _ok = "확인";
		/// <summary>
		/// Grade names for hidden dungeons: normal and higher.
		/// </summary>
		public static string _hidden_dungeon_grade_normal = "일반";
		public static string _hidden_dungeon_grade_rare = "상급";
		public static string _reward_final_attack = "최후일격보상";
		public static string _reward_max_damage = "최고피해보상";
	}
	
	
	
	
	
	
	
	
	
	
	
	
	/********************************/
	/************ 숨은 던전 보상알림 팝업 **********/
	/********************************/
	public class hidden_dungeon_reward
	{
		//최초확인보상.
		//기본참여보상.
		//최대피해보상.
		//최후일격보상.
		//보상 받는 종류에 따른 텍스트.
		public static string[] _reward_type =
		{
			"최초확인보상",
			"기본참여보상",
			"최대피해보상",
			"최후일격보상",
		};
		
		public static string _ok = "확인";
	}
	
	
	
	
	
	
	
	
	
	
	
	/********************************/
	/***** 인벤토리 2013.10.02 ******/
	/********************************/
	public class inventory
	{
		/*
		 * 공용.
		 */
		public static string _title = "아이템";
		
		
		
		
		
		
		
		
		
		
		
		/*
		 * 인벤토리.
		 */
		public static string get_weapon_type_string(ZENVOVIA.e_weapon p_weapon_type)
		{
			// The enum value is used directly as an array index, so _z_string_to_weapon_type must
			// list names in ZENVOVIA.e_weapon order. Its 13 entries cover values 0 to 12, and any
			// other value throws IndexOutOfRangeException.
			return _z_string_to_weapon_type[(int)p_weapon_type];
		}

		//영웅장비.
		public static string _hero_equipment = "영웅장비";
		
		//설명 문구.
		public static string _explanation = "아이템을 장착 및 해제시킬 수 있습니다.";
		
		//보유량.
		public static string _number_of_items = "보유량";
		
		//탭.
		public static string _tab_weapon = "무기";
		/// <summary>
		/// Weapon and rune are the two inventory tabs.
		/// </summary>
		public static string _tab_rune = "룬";
		
		//정렬.
		public static string _sort_popup_title = "정렬 순서를 선택하세요.";
		public static string _sort_popup_ok = "확인";
		/// <summary>
		/// Four choices for the sort popup, an ascending and descending pair by grade and another
		/// by acquisition time.
		/// </summary>
		public static string _sort_grade_descending = "등급 높은순";
		public static string _sort_grade_ascending = "등급 낮은순";
		public static string _sort_acquisition_time_descending = "획득 빠른순";
		public static string _sort_acquisition_time_ascending = "획득 느린순";
		
		//무기 종류 선택.
		public static string _weapon_popup_title = "무기 종류를 선택하세요.";
		public static string _weapon_popup_ok = "확인";

		//특수 효과 종류.
		//특수효과.
		public static string _item_popup_item_buff = "특수효과";
		//장착.
		public static string _item_popup_equip = "장착";
		//판매
		public static string _item_popup_sell = "판매";
		//확인.
		public static string _item_popup_ok = "확인";
		
		//확장하다.
		public static string _expand = "+5칸 확장";
		//확장 성공.
		public static string _success_expand = "인벤토리 확장에 성공하였습니다.";
		//확장 실패
		public static string _error_expand = "인벤토리 확장에 실패하였습니다.";
		
		//통화 부족 현상.
		public static string _error_not_enough_cost = "비용이 부족 합니다.";
		//착용 가능한 캐릭터 없음.
		public static string _error_no_wearable_avatar = "해당 아이템을 착용할 수 있는 캐릭터가 없습니다.";
		
		//무기 타입.
		private static string[] _z_string_to_weapon_type = new string[]
		{
			"NONE",
			"칼과 방패",
			"한손검",
			"쌍검",
			"양손검",
			"해머",
			"듀얼건",
			"라이플",
			"활",
			"런처",
			"지팡이",
			"글러브",
			"완드"
		};
	}
	
	
	
	
	
	
	
	
	
	
	
	
	/********************************/
	/***** 영웅관리 (배치화면) 2013.10.16 *****/
	/********************************/
	public class manage_hero
	{
		//타이틀.
		public static string _title = "영웅관리";
		
		//추천팀.
		public static string _recommended_team = "추천팀";
		
		//팀 구성.
		public static string _team_organization = "팀 구성";
		
		//팀 추가.
		public static string _add_team = "팀추가";
		
		//팀.
		public static string _team = "팀";
		
		//보유 영웅.
		public static string _possession_hero = "보유영웅";

		//영웅보관함.
		public static string _hero_storage = "영웅 보관함";
		
		
		
		
		//영웅 카드 정보.
		//등급.
		public static string _grade = "등급";
		//레벨.
		public static string _level = "레벨";
		//속성.
		public static string _element = "속성";
		
		
		
		
		//리더 스킬.
		public static string _leader_skill = "리더스킬:";
		
		
		
		
		//파티 효과.
		public static string _party_effect = "파티 효과";
		
		
		
		
		//팀 능력치.
		public static string _team_spec = "팀 능력치";
		
		
		
		
		//확장.
		public static string _expand = "+5칸 확장";
		
		//팀 능력치 목록.
		//체력.
		public static string _team_spec_1 = "체력";
		//공격력.
		public static string _team_spec_2 = "공격력";
		//방어력.
		public static string _team_spec_3 = "방어력";
		//치명타.
		public static string _team_spec_4 = "치명타";
		//치명률.
		public static string _team_spec_5 = "치명률";
		//회피율.
		public static string _team_spec_6 = "회피율";
		
		//파티 효과 없을 경우.
		public static string _party_effect_none = "없음";
		

				
		
		
		
		
		
		
		
		
		//슬롯 확장 성공.
		public static string _success_expand_hero_slot = "영웅 슬롯 확장에 성공하였습니다.";
		//영웅 슬롯 확장 실패.
		public static string _error_expand_hero_slot = "영웅 슬롯 확장에 실패하였습니다.";
		//팀 슬롯 확장 성공.
		public static string _success_expand_team_slot = "팀 슬롯 확장에 성공하였습니다.";
		//팀 슬롯 확장 실패.
		public static string _error_expand_team_slot = "팀 슬롯 확장에 실패하였습니다.";
		
		//통화 부족 에러.
		public static string _error_not_enough_cost = "비용이 부족합니다.";
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	/********************************/
	/***** 소탕 보상 2013.11.27 *****/
	/********************************/
	public class pass_ticket_reward
	{
		/// <summary>
		/// Format with the number of uses, e.g. 3 gives "소탕 3회 연속 사용".
		/// </summary>
		public static string _title = "소탕 {0}회 연속 사용";
		/// <summary>
		/// Format with the round number, e.g. 2 gives "제 2회".
		/// </summary>
		public static string _title_1 = "제 {0}회";
		
		/// <summary>
		/// Heading for the rewards given on top of the per-round results.
		/// </summary>
		public static string _title_2 = "추가 보상";
		
		public static string _acquired_coin = "획득 골드";
		public static string _acquired_exp = "획득 경험치";
		public static string _acquired_hero = "획득 영웅";
		public static string _acquired_item = "획득 아이템";
		
		public static string _failed_to_get = "획득 실패";
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	/********************/
	/***** PVP 진입 2013.11.18 *****/
	/********************/
	public class pvp_enter
	{
		//타이틀.
		public static string _title = "PVP";
		
		//대표파티.
		public static string _representative_party = "대표파티";
		
		//영웅변경.
		public static string _change_hero = "영웅변경";
		
		//내순위.
		public static string _myrank = "내순위";
		
		//승리.
		public static string _victory = "승리";
		
		//패배.
		public static string _defeat = "패배";
		
		//대전점수.
		public static string _score = "대전점수";
		
		//참여가능횟수.
		public static string _join_number = "참여가능횟수";
		
		//대전시작
		public static string _start_pvp = "대전시작";
		
		//대전기록.
		public static string _battle_record_title = "대전기록";
		
		//보상.
		public static string _reward = "보상";
		
		//전체랭킹.
		public static string _total_ranking = "전체랭킹";
		
		//친구랭킹.
		public static string _friend_ranking = "친구랭킹";
		
		//지난기록.
		public static string _record = "지난기록";

		//PVP 시작에 실패하였습니다.
		public static string _err_fail_to_start = "영웅대전 시작 실패하였습니다.";

		//상대를 찾을 수 없습니다.
		public static string _err_fail_to_find_target = "영웅대전 대상을 찾을 수 없습니다.";
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	/********************/
	/***** 월드맵 2013.11.20 *****/
	/********************/
	public class world_map
	{
		public static string _title = "월드맵";
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	
	/********************/
	/***** 기획팀 체크 2013.11.29 *****/
	/********************/
	public class design_error
	{
		//no set id.
		public static string _no_set_id = "[기획팀체크] 아바타에 세팅된 set id에 해당하는 데이터가 없습니다.";
		
		//failed to find dgs key string in buff info.
		public static string _failed_to_find_dgs_key_string_in_buff_info = "[기획팀체크] buff_str을 완성하는 과정에서 오류가 발생했습니다. buff_str의 param 타입에 맞는 정보를 buff info에서 얻지 못했습니다.";
		
		//not enough dgs parameter.
		public static string _not_enough_dgs_parameter = "[기획팀체크] buff_str를 완성하는 과정에서 제대로 얻은 param의 개수가 부족합니다.";

		//coin is invalid for dungeon reward.
		public static string _coin_is_invalid_dungeon_reward = "[기획팀체크] 코인은 던전 보상으로 사용되지 않아야 합니다.";
		
		//failed to find info_enemy_package.
		public static string _failed_to_find_info_enemy_package = "[기획팀체크] info_enemy_package를 찾을 수 없습니다."; 
		
		//failed to find info_enemy.
		public static string _failed_to_find_info_enemy = "[기획팀체크] info_enemy를 찾을 수 없습니다.";
		
		//failed to find info_avatar.
		public static string _failed_to_find_info_avatar = "[기획팀체크] info_avatar를 찾을 수 없습니다.";
		
		//failed to find string from table.
		public static string _failed_to_find_string_from_table = "[기획팀체크] string table로 부터 string 정보를 찾을 수 없습니다.";
	}
	
	
	
	
	
	
	
	
	
	
	/********************/
	/***** 던전 정보 팝업 2013.12.02 *****/
	/********************/
	public class dungeon_info_popup
	{
	}
	
	
	
	
	
	
	
	
	
	/********************/
	/***** Error 2013.12.09 *****/
	/********************/
	public class error
	{

	}
}
