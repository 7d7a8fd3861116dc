namespace ZENVOVIA
{
    /// <summary>
    /// The grades rise in value from NORMAL (0) to LEGEND (3). A comparison such as grade &gt;=
    /// RARE depends on this order, so new grades belong in the matching place by rank. Any place
    /// that stores grades as numbers needs the same care.
    /// </summary>
    public enum e_consume_item_grade
    {
        NORMAL,	// 0 : 일반
        RARE,	// 1 : 희귀
        EPIC,	// 2 : 영웅
        LEGEND,	// 3 : 전설
    }

   public enum e_consume_item_type
    {
        CONSUME,	// 0 : 소비형 아이템
    }

    // 장착 슬롯의 종류
    public enum e_item_equip
    {
        NONE,		//장착불가
        WEAPON,     //무기   
        SOCKET,		//룬
    }

    /// <summary>
    /// NONE is 0, meaning no cost. An uninitialized cost field is therefore free, not a charge in
    /// some currency.
    /// </summary>
    public enum e_cost_type
    {
        NONE,
        CASH,
        COIN,
        HONOR,
        STAMINA,
        ENERGY,
        CONSUME_ITEM,
    }

    // 게임모드의 종류
    public enum e_gameplay_type
    {
        NORMAL,             // 일반 던전
        TIME_SURVIVAL,      // 제한시간 생존전
        TIME_KILL,          // 제한시간 전멸전
        ALL_KILL,           // 다 잡아전
        BOSS,               // 히든
        ONESHOT,            // 스킬시험장
        BONUS,              // 보너스 데미지 던전
    }

    // 상품의 지급 타입
    public enum e_package_drop
    {
        AVATAR, // 영웅지급
        ITEM,   // 아이템 지급
        GACHAPON,   // 가챠
        COIN,       // 코인
        PASS_TICKET,// 영웅티켓
        CONSUME,    // 소모품
    }

    // 퀘스트 타입
    public enum e_quest_type
    {
        EVENT_SCENE,    // 이벤트
        TUTORIAL,       // 튜토리얼
        REPEAT_QUEST, // 반복보상
        SCENARIO_QUEST, // 메인 퀘스트
        USER_QUEST,     // 유저 퀘스트

        HIDDEN_QUEST,       // 히든 퀘스트
        DAILY_MISSION,      // 데일리 미션
        WEEKLY_MISSION,     // 위클리 미션
        SUCCESSIVE_MISSION, // 누적형 미션
        EVENT_MISSION,      // 깜짝 미션

        USER_PVP,   // 전신구 퀘스트
        USER_TPVP,  // 삼신 퀘스트

        EPISODE_QUEST,  // 에피소드 퀘스트
        WEEKLY_QUEST,   // 위클리 퀘스트
        EVENT_QUEST,    // 이벤트성 퀘스트

        TRIAL_QUEST,    // 시련의 탑
        INVASION_QUEST, // 침략
        CRUSADER_QUEST, // 신군

        OUTLAND_QUEST,  // 빠른 이동
        SKILL_TEST,     // 스킬 시험
        EXPLAIN_QUEST,  // 전수 퀘스트
    }

    /// <summary>
    /// NONE is 0, so an unset reward kind grants nothing. The three gacha kinds come after their
    /// direct counterparts.
    /// </summary>
    public enum e_reward_value_type
    {
        NONE,
        AVATAR,
        ITEM,
        CONSUME,
        GACHA_AVA,
        GACHA_ITEM,
        GACHA_CONSUME
    }

   /// <summary>
   /// Members carry implicit values counted from zero in declaration order, so each key's number is
   /// its position in this list. Any value stored or exchanged as a number depends on that
   /// position. Add new keys only at the end; inserting, removing or reordering shifts every key
   /// after it.
   /// </summary>
   public enum e_constant
    {
        // 인게임 (battle, Level...)
        CONSTANT_PVE_HITRATE_LEVELGAP_CORRECTION,
        CONSTANT_PVE_DAMAME_LEVELGAP_CORRECTION,
        CONSTANT_MIN_PVE_LEVELGAP_CORRECTION,
        CONSTANT_PVE_LEVELGAP_WEIGHT,

        // 경험치
        CONSTANT_REWARD_SELECT_COST_CASH,  // 경험치 구슬 선택 비용
        CONSTANT_REWARD_SELECT_PROB_FIRST_1,   // 경험치 구슬 선택 첫시도 성공 확률 
        CONSTANT_REWARD_SELECT_PROB_FIRST_2,
        CONSTANT_REWARD_SELECT_PROB_FIRST_3,
        CONSTANT_REWARD_SELECT_PROB_SND_2, // 경험치 구슬 선택 두번째 시도 성공 확률 
        CONSTANT_REWARD_SELECT_PROB_SND_3,

        // 아이템 판매 수익 공식에 사용되는 가중치
        CONSTANT_SELL_GRADE_WEIGHT,
        CONSTANT_SELL_LEVEL_WEIGHT,
        CONSTANT_SELL_ENCHANT_WEIGHT,
        CONSTANT_AVATAR_SELL_GRADE_WEIGHT,
        CONSTANT_AVATAR_SELL_LEVEL_WEIGHT,
        CONSTANT_AVATAR_SELL_ENCHANT_WEIGHT,
        CONSTANT_ITEM_SELL_GRADE_WEIGHT,
        CONSTANT_ITEM_SELL_ENCHANT_WEIGHT,

        // 경험치
        CONSTANT_EXP_TRANSMIT_RATIO,   // 경험치 전송
        CONSTANT_LUCKY_EXP_PROB,       // 돌림판 효과를 결정하는 확률값
        CONSTANT_LUCKY_EXP_MULI_WEIGHT,// 돌림판 값
        CONSTANT_LUCKY_EXP_SAME_ELEMENT_WEIGHT,    // 돌림판 같은 속성 보너스
        CONSTANT_TRANSCEND_LEVELMAX_WEIGHT,        // 경험치 전송 일 경우 증가하는 최대 레벨

        // 적 몬스터 배율
        CONSTANT_ENEMY_NORMAL_SIZE_WEIGHT,
        CONSTANT_ENEMY_BOSS_SIZE_WEIGHT,

        // 히든
        CONSTANT_HIDDEN_FIND_PROB_NORMAL,
        CONSTANT_HIDDEN_FIND_PROB_HARD,
        CONSTANT_HIDDEN_NORMAL_TIMER_SEC,
        CONSTANT_HIDDEN_HARD_TIMER_SEC,

        // 경험치 회복
        CONSTANT_CHARGE_STAMINA_COUNT,
        CONSTANT_CHARGE_STAMINA_INTERVAL,
        CONSTANT_CHARGE_ENERGY_COUNT,
        CONSTANT_CHARGE_ENERGY_INTERVAL,

        CONSTANT_DROP_REWARD_COIN_WEIGHT,
        CONSTANT_EVENT_VERSION,
        CONST_GACHA_PROUD_ITEM_MIN_GRADE, // 프라우드 가챠 최소 전설 장비
        CONST_GACHA_PROUD_AVATAR_MIN_GRADE, // 프라우드 가챠 최소 전설 영웅

        CONSTANT_MAX_INVEN_TEAM,     // 부대인벤 최대 갯수
        CONSTANT_MAX_INVEN_AVATAR,   // 영웅인벤 최대 갯수
        CONSTANT_MAX_INVEN_ITEM,     // 장비인벤 최대 갯수

        CONSTANT_SHOP_VERSION,
        CONSTANT_HERO_SHOP_RESET_TIME_01,   // 영웅 상점 리셋 시간
        CONSTANT_HERO_SHOP_RESET_COST_01,   // 영웅 상점 리셋 비용
        CONSTANT_ITEM_SHOP_RESET_TIME_01,   // 장비 상점 리셋 시간
        CONSTANT_ITEM_SHOP_RESET_COST_01,   // 장비 상점 리셋 비용
        CONSTANT_POINT_SHOP_VERSION,        // 포인트 상점 이벤트 버전
        CONSTANT_POINT_SHOP_RESET_TIME_01,  // 포인트 상점 리셋 시간
        CONSTANT_POINT_SHOP_RESET_TIME_02,  // 포인트 상점 상품 출현 시간
        CONSTANT_POINT_SHOP_RESET_TERM,     // 포인트 상점 리셋 기간
        CONSTANT_POINT_SHOP_RESET_COST,     // 포인트 상점 리셋 금액
        CONSTANT_POINT_SHOP_SLOT_NUMBER_PVP,    // 포인트 상점 슬롯 갯수(전신구)
        CONSTANT_POINT_SHOP_SLOT_NUMBER_RVR,    // 포인트 상점 슬롯 갯수(차원침공전)
        CONSTANT_POINT_SHOP_SLOT_NUMBER_HERO,   // 포인트 상점 슬롯 갯수(영웅)
        CONSTANT_POINT_SHOP_SLOT_NUMBER_ITEM,   // 포인트 상점 슬롯 갯수(장비)
        CONSTANT_POINT_SHOP_SLOT_NUMBER_ETC,    // 포인트 상점 슬롯 갯수(기타)
        CONSTANT_SHOP_EXPAND_INVEN_TEAM_00,     // 상점 인벤토리 확장 비용 (부대)
        CONSTANT_SHOP_EXPAND_INVEN_AVATAR_00,   // 상점 인벤토리 확장 비용 (영웅)
        CONSTANT_SHOP_EXPAND_INVEN_ITEM_00,     // 상점 인벤토리 확장 비용 (장비)

        // 전신구
        CONST_PVP_MATCHEABLE_AVATAR_MIN_COUNT,
        CONST_PVP_CORRECTION_BATTLE_COUNT,
        CONST_PVP_CORRECTION_RATING_POINT_MAG,
        CONST_PVP_TOP_RANK_COUNT,
        CONSTANT_PVP_OPEN_LEVEL,     // 전신구 오픈 유저 레벨
        CONSTANT_PVP_COOLTIME_SEC,   // 전신구 쿨타입 (초)
        CONSTANT_PVP_DAILY_TRY_COUNT, // 전신구 일일 시도 가능 횟수
        CONSTANT_PVP_RANKBOARD_MAX_COUNT,   // 전신구 순위표에 기록될 개수
        CONSTANT_PVP_SHOP_RESET_TIME,       // 전신구 상점 리셋 시간
        CONSTANT_PVP_SHOP_REFRESH_COST,     // 전신구 상점 갱신 비용
        CONSTANT_PVP_TIMEOUT_SEC,           // 전신구 전장 타임아웃 (초)
        CONSTANT_PVP_STAGE_TIMEOUT_SEC,     // 전신구 스테이지 타임아웃 (초)
        CONSTANT_PVP_RESET_HOUR,            // 전신구 일일 초기화 시간
        CONSTANT_PVP_REFRESH_COOLTIME,      // 전신구 매칭 쿨타임 초기화 시간
        CONSTANT_PVP_COOLTIME_RESET_PRICE,  // 전신구 쿨타임 초기화 가격
        CONSTANT_PVP_ENTRY_CHANCE_RESET_PRICE, // 전신구 입장 기회 증가 가격

        //삼신
        CONSTANT_TPVP_USERLEVEL_MIN,
        CONSTANT_TPVP_CHARLEVEL_MIN,
        CONSTANT_TPVP_COOLTIME_SEC,
        CONSTANT_TPVP_RESET_HOUR,
        CONSTANT_TPVP_PARTY_MAX_COUNT,
        CONSTANT_TPVP_RANKBOARD_MAX_COUNT,
        CONSTANT_TPVP_TIMEOUT_SEC,
        CONSTANT_TPVP_STAGE_TIMEOUT_SEC,
        CONSTANT_TPVP_DAILY_TRY_COUNT,
        CONSTANT_TPVP_REFRESH_COOLTIME,
        CONSTANT_TPVP_COOLTIME_RESET_PRICE,
        CONSTANT_TPVP_ENTRY_CHANCE_RESET_PRICE,
        CONSTANT_TPVP_OPEN_LEVEL,

        // 차원 침공전
        CONST_RVR_ATTACK_WIN_POINT,
        CONST_RVR_ATTACK_LOSE_POINT,
        CONST_RVR_DEFENCE_WIN_POINT,
        CONST_RVR_DEFENCE_LOSE_POINT,
        CONST_RVR_MATCHEABLE_PLAYER_MIN_LEVEL,
        CONST_RVR_MATCHING_PLAYER_LEVEL_RANGE_MIN,
        CONST_RVR_MATCHING_PLAYER_LEVEL_RANGE_MAX,
        CONST_RVR_PROTECTION_HOUR,
        CONSTANT_RVR_WIN_MIN,
        CONSTANT_RVR_WIN_MAX,
        CONSTANT_RVR_DEFEAT_MIN,
        CONSTANT_RVR_DEFEAT_MAX,
        CONSTANT_RVR_INTERVAL,
        CONSTANT_RVR_WIN_DEFAULT,
        CONSTANT_RVR_DEFEAT_DEFAULT,
        CONSTANT_RVR_WIN_DOUBLE_POINT_MAG,
        CONSTANT_RVR_DEFEAT_DOUBLE_POINT_MAG,
        CONSTANT_RVR_DOUBLE_POINT_TIME_HOUR,
        CONSTANT_RVR_DOUBLE_POINT_GIVE_PLAY_COUNT,
        CONSTANT_RVR_TOP_RANK_COUNT,

        // 신군
        CONSTANT_CRUSADER_RESET_TIME,   //신군 초기화 시간
        CONSTANT_CRUSADER_USER_LEVEL,   //신군 오픈 유저 레벨
        CONSTANT_CRUSADER_REWARD_HONOR, //신군 매칭 성공시 증정하는 진급훈장
        CONSTANT_CRUSADER_MATCHING_VALUE_REFRESH_HOUR, //신군 매칭상대 갱신 시간
        CONSTANT_CRUSADER_MATCHING_VALUE_MIN,           //신군 매칭 상대 랜덤값 최소치
        CONSTANT_CRUSADER_MATCHING_VALUE_MAX,           //신군 매칭 상대 랜덤값 최대치
        CONSTANT_CRUSADER_TOTAL_STAGE,                  //신군 전체 스테이지 숫자
        CONSTANT_CRUSADER_MATCHING_SHUFFLE_SECTOR_COUNT,//신군 압박 시 하던 셔플 횟수
        CONSTANT_CRUSADER_AVA_LEVEL,                    //신군 매칭포인트 증가에 필요한 수호각성수치

        // 약탈
        CONSTANT_PLUNDER_STAMINA_DEFALUT, // 약탈 초기 체력
        CONSTANT_PLUNDER_STAMINA_COST, // 약탈 체력 회복 경험치 구슬
        CONSTANT_DIG_A_RESOURCE_SMALL_TIME, // 약탈 보너스 타임 소형 시간
        CONSTANT_DIG_A_RESOURCE_MEDIUM_TIME, // 약탈 보너스 타임 중형 시간
        CONSTANT_DIG_A_RESOURCE_BIG_TIME, // 약탈 보너스 타임 대형 시간

        /// <summary>
        /// The ten search keys run in order, so the key for step n is SEARCHING_1 plus (n - 1), as
        /// long as the block stays contiguous.
        /// </summary>
        CONSTANT_PLUNDER_SEARCHING_1, // 약탈 이벤트 검색 기금 
        CONSTANT_PLUNDER_SEARCHING_2,
        CONSTANT_PLUNDER_SEARCHING_3,
        CONSTANT_PLUNDER_SEARCHING_4,
        CONSTANT_PLUNDER_SEARCHING_5,
        CONSTANT_PLUNDER_SEARCHING_6,
        CONSTANT_PLUNDER_SEARCHING_7,
        CONSTANT_PLUNDER_SEARCHING_8,
        CONSTANT_PLUNDER_SEARCHING_9,
        CONSTANT_PLUNDER_SEARCHING_10,

        // 차원 침공전
        CONSTANT_INVASION_OPEN_LEVEL,   // 차원 침공전(초기 컨텐츠) 오픈 레벨
        CONSTANT_INVASION_AVATAR_LEVEL, // 차원 침공전(고급 컨텐츠) 오픈 레벨
        CONSTANT_INVASION_STAMINA_CHARGE, // 차원 침공전 체력 충전 금액
        CONSTANT_INVASION_RESET_HOUR, // 차원 침공전 체력 회복 시간
        CONSTANT_INVASION_MATCHING_PLAYER_LEVEL_UNDER_RANGE_1, // 매칭 시 유저 레벨 이하 범위
        CONSTANT_INVASION_MATCHING_PLAYER_LEVEL_OVER_RANGE_2, // 매칭 시 유저 레벨 이상 범위
        CONSTANT_INVASION_HISTORY_LIST_MAX, // 차원 침공전 공격, 수비 기록
        CONSTANT_INVASION_HISTORY_LIST_EXPIRATION_HOURS, // 차원 침공전 습격 기록 보관 시간
        CONSTANT_INVASION_BATTLE_COOLTIME_MINUTE, // 차원 침공전 공격 쿨타임
        CONSTANT_INVASION_MATCHING_EFFECTIVE_TIME_MINUTE, // 차원 침공전 매칭 유효시간

        // 친구
        CONST_BUDDY_SUMMON_COOL_TIME_HOUR,	// 쿨타임
        CONST_BUDDY_GIFT_HONOR_POINT,	    // 명예 지급
        CONST_BUDDY_GIFT_HONOR_COOL_TIME_HOUR,	// 명예 지급 쿨타임


        // 속성구슬
        CONSTANT_ATTRIBUTE_BEAD_STAR_1,
        CONSTANT_ATTRIBUTE_BEAD_STAR_2,
        CONSTANT_ATTRIBUTE_BEAD_STAR_3,
        CONSTANT_ATTRIBUTE_BEAD_STAR_4,
        CONSTANT_ATTRIBUTE_BEAD_STAR_5,
        CONSTANT_ATTRIBUTE_BEAD_STAR_6,

        // 하드모드 속성구슬
        CONSTANT_ATTRIBUTE_GHACA_LIGHT_STAR_1,
        CONSTANT_ATTRIBUTE_GHACA_LIGHT_STAR_2,
        CONSTANT_ATTRIBUTE_GHACA_LIGHT_STAR_3,
        CONSTANT_ATTRIBUTE_GHACA_LIGHT_STAR_4,
        CONSTANT_ATTRIBUTE_GHACA_LIGHT_STAR_5,
        CONSTANT_ATTRIBUTE_GHACA_LIGHT_STAR_6,

        CONSTANT_ATTRIBUTE_GHACA_DARK_STAR_1,
        CONSTANT_ATTRIBUTE_GHACA_DARK_STAR_2,
        CONSTANT_ATTRIBUTE_GHACA_DARK_STAR_3,
        CONSTANT_ATTRIBUTE_GHACA_DARK_STAR_4,
        CONSTANT_ATTRIBUTE_GHACA_DARK_STAR_5,
        CONSTANT_ATTRIBUTE_GHACA_DARK_STAR_6,

        CONSTANT_ATTRIBUTE_GHACA_TREE_STAR_1,
        CONSTANT_ATTRIBUTE_GHACA_TREE_STAR_2,
        CONSTANT_ATTRIBUTE_GHACA_TREE_STAR_3,
        CONSTANT_ATTRIBUTE_GHACA_TREE_STAR_4,
        CONSTANT_ATTRIBUTE_GHACA_TREE_STAR_5,
        CONSTANT_ATTRIBUTE_GHACA_TREE_STAR_6,

        CONSTANT_ATTRIBUTE_GHACA_WATER_STAR_1,
        CONSTANT_ATTRIBUTE_GHACA_WATER_STAR_2,
        CONSTANT_ATTRIBUTE_GHACA_WATER_STAR_3,
        CONSTANT_ATTRIBUTE_GHACA_WATER_STAR_4,
        CONSTANT_ATTRIBUTE_GHACA_WATER_STAR_5,
        CONSTANT_ATTRIBUTE_GHACA_WATER_STAR_6,

        CONSTANT_ATTRIBUTE_GHACA_FIRE_STAR_1,
        CONSTANT_ATTRIBUTE_GHACA_FIRE_STAR_2,
        CONSTANT_ATTRIBUTE_GHACA_FIRE_STAR_3,
        CONSTANT_ATTRIBUTE_GHACA_FIRE_STAR_4,
        CONSTANT_ATTRIBUTE_GHACA_FIRE_STAR_5,
        CONSTANT_ATTRIBUTE_GHACA_FIRE_STAR_6,

        CONSTANT_ATTACKED_RATIO,
        CONSTANT_BE_ATTACKED_RATIO,

        CONSTANT_DEFAULT_INVEN_TEAM,	// 초기 부대 보유수
        CONSTANT_DEFAULT_INVEN_AVATAR,	// 초기 영웅 보유수
        CONSTANT_DEFAULT_INVEN_ITEM,	// 초기 장비 보유수
        CONSTANT_SPECIAL_RESET_TIME, // 특수 지급 시간
        CONSTANT_PASS_TICKET_MAX_COUNT, // 상점 진입시 최대 티켓 보유수
        CONSTANT_VIP_PAY_MAIL_SEND_HOUR, // VIP 카운트 우편 증정 시간
        CONSTANT_EPISODE_OPEN_LEVEL,	// 에피소드 이벤트 오픈 레벨
        CONSTANT_TUTORIAL_INSTANT_EPISODE, // 튜토리얼 진행 시 난이도
        CONSTANT_SAME_AVATAR_ADD_SOUL_ENERGY, // 동일 영웅 획득(각성 가능 시) 영혼 에너지 지급 갯수

        // 수호각성(명성) 수치
        CONSTANT_AVA_LEVEL_COEFFICIENT,
        CONSTANT_AVA_LEVEL_VALUE1,
        CONSTANT_AVA_LEVEL_VALUE2,
        CONSTANT_AVA_LEVEL_VALUE3,
        CONSTANT_AVA_LEVEL_VALUE4,

        // 영웅 고용
        CONSTANT_CHARGE_SP_MAX,
        CONSTANT_CHARGE_SP_COUNT,
        CONSTANT_CHARGE_SP_INTERVAL,
        CONSTANT_DEFAULT_HIREDSOLDIER_TIME,		// 신청가능 최대 시간

        CONSTANT_INIT_SEQUENCE_QUEST_INDEX,		// 유저 생성시 기본 연출 퀘스트 인덱스
        CONSTANT_INIT_TUTORIAL_QUEST_INDEX,		// 유저 생성시 기본 시작 튜토리얼 인덱스

        /// <summary>
        /// The name says hours, but the existing note says days. The unit cannot be confirmed from
        /// the name alone.
        /// </summary>
        CONSTANT_MAIL_STORAGE_TIME_HOUR_PVP_REWARD,     // 랭킹 전장 보상 우편 보관 시간(일)
        CONSTANT_CALC_HIT_RATE_LEVEL_WEIGHT,            // 적팀/우리팀 레벨 차이에 따른 명중률 계산 가중치
        CONSTANT_CALC_HIT_RATE_LEVEL_CORRECTION,        // 적팀/우리팀 레벨 차이에 따른 명중률 계산 보정값
        CONSTANT_PARTY_MEMBER_MAX_COUNT,                // 파티 구성 가능 인원수

        CONSTANT_MAIL_STORAGE_TIME_HOUR_MERCENARY_HIRED_REWARD, // 부대고용 보상금
        CONSTANT_DAILY_MISSION_RESET_HOUR,              // 일일/주간 미션 초기화 시간

        CONSTANT_MAX_FRIENDS,                               // 최대 친구수
        CONSTANT_MAX_FRIENDS_REQUEST,                       // 최대 친구 요청수 (다른사람들에게 요청보낸 수)
        CONSTANT_MAX_FRIENDS_ADD,                           //  최대 받은 친구 요청 수 

        CONSTANT_PVP_HISTORY_MAX_COUNT,                    // 전신구 기록 max count (최대 1개월치)
        CONSTANT_PVP_HISTORY_KEEP_PERIOD_DAY,              // 전신구 기록 보관 기간 day  (최대 1개월치)
        CONSTANT_TPVP_HISTORY_MAX_COUNT,                    // 삼신 기록 max count (최대 1개월치)
        CONSTANT_TPVP_HISTORY_KEEP_PERIOD_DAY,              // 삼신 기록 보관 기간 day  (최대 1개월치)

        //Attendance Event 일자 설정
        CONSTANT_ATTENDANCE_EVENT_MAX_DAY,                  // Attendance Event 최대일
        CONSTANT_ATTENDANCE_EVENT_RESET_HOUR,               // Attendace Event 리셋 시간

        //시련의 탑
        CONSTANT_TRIALS_OPEN_LEVEL,                          // 시련의 탑 오픈 유저 레벨

        CONSTANT_WEEKLY_OPEN_LEVEL,                     //시련의 탑, 차원침공전 오픈 레벨
        CONSTANT_HERO_SELECT,                           //영웅변경 가능 퀘스트 인덱스

        CONSTANT_GUILD_OPEN_USER_LEVEL,                 // 유저가 길드 개설이 가능한 레벨
        CONSTANT_GUILD_MEMBER_MAX,                      // 길드 최대 인원
        CONSTANT_GUILD_OPEN_CASH,                       // 길드 개설 캐쉬
        CONSTANT_GUILD_NAME_CHANGE_CASH,                // 길드 이름 변경 캐쉬
        CONSTANT_GUILD_MEMBER_REQUEST_ADMISSION_MAX,    // 길드 유저 가입 가능 최대 요청 수
        CONSTANT_GUILD_STAMINA_MAX,                    // 길드 총 기력
        CONSTANT_GUILD_MEMBER_GAIN_STAMINA_MAX,        // 유저 최대 기력
        CONSTANT_GUILD_HIRED_DEFAULT_MAX_MEMBER,       // 길드원 스카우트 최대 수
        CONSTANT_GUILD_MERCENARY_UNREGISTER_COOLTIME_MINUTE,   // 길드 스카우트 해제 가능 시간(분단위)
        CONSTANT_GUILD_WORSHIP_GAP,
        CONSTANT_GUILD_JOIN_LIMIT_MINUTE,
        CONSTANT_GUILD_REJOIN_LIMIT_MINUTE,
        CONSTANT_GUILD_WEEKLY_JOIN_COUNT_MAX,
        CONSTANT_GUILD_WORSHIP_CHANCE, // 길드 축성 획득 가능 횟수
        CONSTANT_GUILD_LIST_MAX, // 길드 목록 최대 수
        CONSTANT_GUILD_RESET_HOUR,
        CONSTANT_GUILD_WORSHIP_REWARD_COIN, // 길드 축성 보상 코인
        CONSTANT_GUILD_WORSHIP_DEFAULT, // 길드 기본 축성 포인트

        // 우편
        CONSTANT_MAIL_STORAGE_TIME_HOUR_FIRST_PURCHASE, // 선입금 전수 우편 시간(시)
        /// <summary>
        /// The VIP purchase mail time exists in two units, milliseconds here and hours on the next
        /// line. Keep them consistent when tuning either one.
        /// </summary>
        CONSTANT_MAIL_STORAGE_TIME_MSEC_VIP_PAY,        // VIP 구매 우편 시간(밀리세컨드)
        CONSTANT_MAIL_STORAGE_TIME_HOUR_VIP_PAY,        // VIP 구매 우편 시간(시)
        CONSTANT_MAIL_STORAGE_DEFAULT_TIME_HOUR,        // 우편 기본 시간(시)

        /// <summary>
        /// The portal level keys OPEN_LEVEL through OPEN_LEVEL6 sit next to each other. Keeping
        /// them together lets code reach them by offset from OPEN_LEVEL.
        /// </summary>
        CONSTANT_OUTLANDPORTAL_AVATAR_LEVEL,            // 이세계 입장 애바타 요구레벨
        CONSTANT_OUTLANDPORTAL_OPEN_LEVEL,              // 이세계 개방 게이트 입장 요구 레벨
        CONSTANT_OUTLANDPORTAL_OPEN_LEVEL2,             // 이세계 개방 게이트 입장 요구 레벨
        CONSTANT_OUTLANDPORTAL_OPEN_LEVEL3,             // 이세계 개방 게이트 입장 요구 레벨
        CONSTANT_OUTLANDPORTAL_OPEN_LEVEL4,             // 이세계 개방 게이트 입장 요구 레벨
        CONSTANT_OUTLANDPORTAL_OPEN_LEVEL5,             // 이세계 개방 게이트 입장 요구 레벨
        CONSTANT_OUTLANDPORTAL_OPEN_LEVEL6,             // 이세계 개방 게이트 입장 요구 레벨

        CONSTANT_INVASION_OPEN_QUEST,                   // 차원 침공전 개방 퀘스트 인덱스

        // 길드
        CONSTANT_GUILD_ICON_ATLAS_MAX_COUNT,            // 길드 변경 가능한 아틀라스 총 개수
        CONSTANT_GUILD_CONTRIBUTION_POINT_PERIOD_MAX,   // 길드 기여 포인트(주간)


        // VIP
        CONSTANT_VIP_MAX_LEVEL,                // 최대 VIP 레벨(구매 제한)

        // 마궁
        CONSTANT_GUILD_DUNGEON_LIMIT_HOURS,                     // 주간 최대 기여 시간
        CONSTANT_GUILD_DUNGEON_CLEAR_BONUS_HOURS,               // 던전 클리어 보상 시간
        CONSTANT_GUILD_DUNGEON_ENTER_LIMIT_SECONDS,             // 던전 입장 제한 시간
        CONSTANT_GUILD_DUNGEON_TROPHY_GIVE_TIME_MINUTE,         // 트로피 지급 예정 시간
        CONSTANT_GUILD_DUNGEON_MAX_CAHNCE_COUNT,                // 일일 도전 횟수
        CONSTANT_GUILD_DUNGEON_CAHNCE_COUNT_RESET_TIME,         // 일일 도전 횟수 초기화 시간

        CONSTANT_COIN_EFFECT_ID,

        CONSTANT_MAIL_STORAGE_TIME_HOUR_ATTEND,    // 출석 보상 유지 시간

        //팀파워 가중치
        CONSTANT_TEAM_POWER_RUNE_WEIGHT,             
        CONSTANT_TEAM_POWER_WEAPON_WEIGHT,            
        CONSTANT_TEAM_POWER_ACTIVE_WEIGHT,            
        CONSTANT_TEAM_POWER_ASSISTANTSKILL_WEIGHT,    
        CONSTANT_TEAM_POWER_PASSIVESKILL_WEIGHT,      
        CONSTANT_TEAM_POWER_WEAPONSKILL_WEIGHT,      
        CONSTANT_TEAM_POWER_LEADERSKILL_WEIGHT,       

        // 경험치 구슬
        CONSTANT_SCROLL_LOW_EFFECT_ID,
        CONSTANT_SCROLL_MIDDLE_EFFECT_ID,
        CONSTANT_SCROLL_HIGH_EFFECT_ID,

        CONSTANT_BOX_BRONZE_EFFECT_ID,
        CONSTANT_BOX_GOLD_EFFECT_ID,
        CONSTANT_BOX_SILVER_EFFECT_ID,

        // 에피소드 이벤트 난이도별 오픈 레벨
        CONSTANT_EPISODE_OPEN_LEVEL_DIFFICULTY1,	// 에피소드 이벤트 난이도1 오픈 레벨
        CONSTANT_EPISODE_OPEN_LEVEL_DIFFICULTY2,	// 에피소드 이벤트 난이도2 오픈 레벨
        CONSTANT_EPISODE_OPEN_LEVEL_DIFFICULTY3,	// 에피소드 이벤트 난이도3 오픈 레벨
        CONSTANT_EPISODE_OPEN_LEVEL_DIFFICULTY4,	// 에피소드 이벤트 난이도4 오픈 레벨
        CONSTANT_EPISODE_OPEN_LEVEL_DIFFICULTY5,	// 에피소드 이벤트 난이도5 오픈 레벨

        // 히든던전
        CONSTANT_HIDDEN_OCCUR_SELF_MAX_LIST,	// 캐릭터별 보유 가능 히든던전 현황
        CONSTANT_HIDDEN_BASE_OCCUR_COST_VALUE,	// 히든던전 상점 발견 비용 기본 가중치
        /// <summary>
        /// This value and the maximum below are in parts per thousand, so 50 means 5%. The special
        /// boss probability further down is a plain percentage.
        /// </summary>
        CONSTANT_HIDDEN_OCCUR_MIN_PROB,	// 히든던전 발견 확률 최소치 (1000분율)
        CONSTANT_HIDDEN_OCCUR_MAX_PROB,	// 히든던전 발견 확률 최대치 (1000분율)
        CONSTANT_HIDDEN_SPECIAL_OCCUR_MIN_LEVEL,	// 히든던전 특수 보스 발생 최소 레벨
        CONSTANT_HIDDEN_SPECIAL_OCCUR_PROB,	// 히든던전 특수 보스 발생 확률 (%)
        CONSTANT_HIDDEN_BP_LOW_VALUE,	// 유저 체크 BP상한치(입장조건/히든)
        CONSTANT_HIDDEN_BP_HIGH_VALUE,	// 유저 파티 BP하한치 (입장조건/히든)
        CONSTANT_HIDDEN_OCCUR_FRIEND_MAX_LIST,	// 친구가 소유한 히든던전 발견 리스트 갯수
        CONSTANT_HIDDEN_OCCUR_EVENT_MAX_LIST,		// 전체(영웅뽑기/병사공개모집) 발견 리스트 갯수
        CONSTANT_HIDDEN_CONTINUE_LIMIT_TIME_SEC,	// 히든 던전 이어하기 제한 시간(초)
        CONSTANT_HIDDEN_CONTINUE_CASH_COST,	// 히든 던전 이어하기 캐쉬
        CONSTANT_HIDDEN_ALARM_MSG_CLOSE_TIME_SEC,	// 히든던전 알람 강제 삭제 기준 지속 시간(초)
        CONSTANT_HIDDEN_CLEAR_TIME_RATE,	//차감 계수
        CONSTANT_HIDDEN_HELP_USER_MAX_COUNT,	//도우미 일일 지원 횟수
        CONSTANT_HIDDEN_NORMAL_CLOSE_LIMIT_TIME_HOUR,	        // 일반 던전 만료시간
        CONSTANT_HIDDEN_SPECIAL_CLOSE_LIMIT_TIME_HOUR,	        //  특수 던전 만료시간

        // 패키지 추천
        CONSTANT_RECOMMEND_PACKAGE_MAX_LIST_COUNT,	// 추천 패키지 확인 우편 리스트 갯수
        CONSTANT_RECOMMEND_PACKAGE_HERO_LIMITED_GRADE,	// 영웅 추천 패키지 최대 가능 등급
        CONSTANT_RECOMMEND_PACKAGE_GRADE_LIMITED_GRADE,	// 등급 추천 패키지 최대 가능 등급
        CONSTANT_RECOMMEND_PACKAGE_MEMORY_TICKET_COUNT,	// 기억조각용 입장권 소모량

        CONSTANT_MAIL_STORAGE_TIME_HOUR_HIDDEN_DUNGEON_SEASON_REWARD,      // 히든 던전 시즌 랭킹 보상 우편 보관 시간
        CONSTANT_MAIL_STORAGE_TIME_HOUR_HIDDEN_DUNGEON_FINISH_REWARD,      // 히든 던전 클리어 보상 우편 보관 시간


        // 우호도 포인트
        CONSTANT_FRIENDLY_POINT_PER_GOLD,              //골드로 회복할때 추가할 우호도포인트
        CONSTANT_FRIENDLY_POINT_PER_CASH,              //캐시로 회복할때 추가할 우호도포인트
        CONSTANT_HIDDEN_RESET_HOUR,                     //히든던전 일일초기화 시간
        CONSTANT_PASS_TICKET_SELL_CASH_COST,          // 전수 티켓 판매 캐시 환급

        CONSTANT_MAIL_STORAGE_TIME_HOUR_MERCENARY_INCOME,       // 부대고용수입
        CONSTANT_VIP_PURCHASE_RESET_HOUR,               // vip 무한 상품 구매 초기화 시간
        CONSTANT_POINTSHOP_RESET_HOUR,                  // 포인트 상점 상품 출현 시간

        //Calculate
        CONSTANT_ATK_FACTOR,
        CONSTANT_CRI_RATE_FACTOR,
        CONSTANT_CRI_DAMAGE_FACTOR,
        CONSTANT_HIT_RATE_FACTOR,
        CONSTANT_ATK_SPEED_FACTOR,
        CONSTANT_PHY_DEF_FACTOR,
        CONSTANT_MAG_DEF_FACTOR,
        CONSTANT_DODGE_FACTOR,
        CONSTANT_HP_FACTOR,
        CONSTANT_RECOVER_FACTOR,
    }

    /// <summary>
    /// NONE is 0, meaning no first-purchase rule applies. ACCOUNT is 1 and DAY is 2.
    /// </summary>
    public enum e_first_purchase_type
    {
        NONE,
        ACCOUNT,
        DAY,
    }

    /// <summary>
    /// The numbering starts at AVATAR = 0 with no NONE member. An unset field of this type
    /// therefore reads as AVATAR, not as empty.
    /// </summary>
    public enum e_guarantee_drop_type
    {
        AVATAR, // 영웅아이템 선지급
        ITEM,   // 장비아이템 선지급
        ALL,    // agent에서 map생성시 item_type선택 필요...
        CONSUME,
    }

    /// <summary>
    /// GTE means the value must be at least the target, and EQUAL means it must match exactly. NONE
    /// is 0 and is the default for an unset field.
    /// </summary>
    public enum e_guarantee_type
    {
        NONE,
        GTE, // 이상 greater & equal
        EQUAL, // 같을 
    }

    /// <summary>
    /// ACTOR is 0, so an unset skill type targets the actor itself.
    /// </summary>
    public enum e_skill_type
    {
        ACTOR,
        TARGET,
        PARTY,
        DEAD,
        ALLENEMY,
        POINTER,
        OFFENSIVE,
    }

    /// <summary>
    /// BASE is 0, so a skill slot that is never set reads as the base slot.
    /// </summary>
    public enum e_skill_equip
    {
        BASE,
        LEADER,
        ACTIVE,
        PASSIVE,
        SUBELEMENT,
        SET,
        Q,
    }

   /// <summary>
   /// NONE is 0, meaning no force type applies.
   /// </summary>
   public enum e_skill_force
    {
        NONE,
        NORMAL,
        EXPLOSION,
        PIERCE,
        CREATION,
    }

    /// <summary>
    /// WEAPON is 0, so an unset start point is the weapon. The members are not grouped by body or
    /// map; AVA_MID follows TARGET, for example. Numbers cannot be read as ranges of related
    /// points.
    /// </summary>
    public enum e_skill_start
    {
        WEAPON,
        AVA_BOT,
        AVA_TOP,
        TARGET,
        AVA_MID,
        HAND_R,
        HAND_L,
        AVA_BONE,
        MAP_HOME,
        MAP_AWAY,
        MAP_CENTER,
        MAP_SKY,
        AVA_FOOT,
        TRAIL_R,
        TRAIL_L,
        HAND,
        BONE_H_R,
    }

    /// <summary>
    /// NONE is pinned to 0 so that an unset field of this type means no target. The other members
    /// count up from 1 in order.
    /// </summary>
    public enum e_interface_target
    {
        NONE = 0,   // 없슴
        SELF,    // 나 혼자
        TARGET_ANY, // 타겟잡은 단일 대상자 아무나
        TARGET_ENEMY, // 타겟잡은 단일 적
        TARGET_PARTY,   // 파티 적아군 구분없이
        ANY,
    }

    /// <summary>
    /// NONE is 0 and sits ahead of OPEN and CLOSE, so an unset view state is neither open nor
    /// closed.
    /// </summary>
    public enum e_figure_view_type
    {
        NONE,
        OPEN,
        CLOSE,
    }

    /// <summary>
    /// Five portrait layouts take values 0 to 4. A default-initialized field reads as A.
    /// </summary>
    public enum e_portrait_type
    {
        A,
        B,
        C,
        D,
        E,
    }
    /// <summary>
    /// BottomToUp is 0 and is the value of an unset field.
    /// </summary>
    public enum e_mob_appear_type
    {
        BottomToUp,
        LeftToRight,
        TopToBottom,
        STATIC,
    }

    /// <summary>
    /// AVATAR is 0, so an unset object type is an avatar.
    /// </summary>
    public enum e_object_type
    {
        AVATAR,
        TOWER,
        NEXUS,
    }

    // 적의 종류
    public enum e_enemy_type
    {
        NONE,
        NORMAL,
        REPEAT_ACT_BOSS,
        HIDDEN_NORMAL_BOSS,
        HIDDEN_HARD_BOSS,
        REPEAT_STAGE_BOSS,
    }

    /// <summary>
    /// NONE is 0, so an unset collection state is neither open nor closed. Its numbering matches
    /// e_release and e_figure_view_type, but the types are separate and any mapping between them is
    /// by value only.
    /// </summary>
    public enum e_collection_type
    {
        NONE,
        OPEN,   // 오픈
        CLOSE,  // 클로즈
    }

    /// <summary>
    /// NONE is 0, followed by OPEN as 1 and CLOSE as 2.
    /// </summary>
    public enum e_release
    {
        NONE,
        OPEN,
        CLOSE
    }

    /// <summary>
    /// NONE is last here (2), not first. A default-initialized status reads as ALIVE, not as NONE.
    /// </summary>
    public enum e_status
    {
        ALIVE,
        DEATH,
        NONE
    }

    /// <summary>
    /// NORMAL is pinned to 0, so an unset group reads as the normal group. COLLABO is 1 and TOP is
    /// 2.
    /// </summary>
    public enum e_sethero_type
    {
        NORMAL = 0,	//  일반 그룹
        COLLABO,	// 콜라보 그룹
        TOP,		// 먼저 들어가는 스킬
    }

    // 데미지 배율 케이스
    public enum e_damage
    {
        NORMAL = 0,
        CRITICAL,
    }

    // 데미지 이펙트 케이스
    public enum e_damage_desc
    {
        BEATEN = 0,
        UP_HP,
        REVERSE_ELE_UP,
        REVERSE_ELE_DOWN,
        DEFLECT,
        INVINCIBLE,
    }

    // 강화 속성
    public enum e_elem
    {
        ALL = 0,
        FIRE,
        WATER,
        WOOD,
        LIGHT,
        DARK,
        /// <summary>
        /// DEFAULT is placed after every real element, so it has the highest value. FIRE through
        /// DARK run 1 to 5, and ALL holds 0. A loop over the real elements has to skip ALL and stop
        /// before DEFAULT.
        /// </summary>
        DEFAULT,    // last, 0 은 특정속성없는 속성..
    }

    /// <summary>
    /// OFF is 0 and ON is 1, so a value cast from a bool maps directly. BOTH is 2 and has no bool
    /// counterpart.
    /// </summary>
    public enum e_switch
    {
        OFF,
        ON,
        BOTH,
    }
}
