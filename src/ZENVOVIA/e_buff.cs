namespace ZENVOVIA {
	public enum e_buff {
		/// <summary>
		/// Values are explicit and grouped by prefix: GD 0 to 27, CM 39, PT 40 to 48, AF 50 to 69.
		/// </summary>
		GD_ADD_PHY_DAMAGE = 0, //!< 주는 물리 데미지
		GD_ADD_MAG_DAMAGE = 1, //!< 주는 마법 데미지 
		GD_ATK = 2, //!< 공격력 
		GD_ATK_SPEED = 3, //!< 공격속도
		GD_COOL_TIME_GROUP = 4, //!< 쿨타임 감소
		GD_CRITICAL_RATE = 5, //!< 크리티컬 적용율
		GD_CRITICAL_DAMAGE = 6, //!< 크리티컬 효과
		GD_DAMAGE_RATE = 7, //!< 주는 데미지 효과
		GD_PHY_DEF = 8, //!< 물리적 방어력
		GD_MAG_DEF = 9, //!< 마법적 방어력
		GD_DDEF = 10, //!< 받는 모든 데미지 감소
		GD_DODGE_RATE = 11, //!< 회피율
		GD_FIGHTBACK = 12, //!< 받는 데미지 반사
		GD_HIT_RATE = 13, //!< 명중율
		GD_HP = 14, //!< 체력
		GD_HP_FROM_ATK = 15, //!< 공격시 받는다 (흡혈)
		GD_HP_FROM_DAM = 16, //!< 대미지시 받는 힐
		GD_HP_MAX = 17, //!< 최대 체력
		GD_MOVE_SPEED = 18, //!< 이동속도
		GD_MULTI_ELEMENT = 19, //!< 속성추가공격
		GD_RECOVERY_HP = 20, //!< 1턴마다 피 증가
		GD_LUCKY_COIN = 21, //!< 코인 획득율 변화
		GD_LUCKY_AVATAR = 22, //!< 아바타 획득율 변화
		GD_LUCKY_ITEM = 23, //!< 아이템 변화획득율 변화
		GD_LUCKY_EXP = 24, //!< 획득경험치 변화
		GD_LUCKY_EXP_RANK = 25, //!< 랭킹전 획득경험치 변화
		GD_COST = 26, //!< 코스트 증가
		GD_REDUCE_DAMAGE_RATE = 27, //!< 받는 모든 피해 감소 물리,마법,고정
		/// <summary>
		/// Values 28 to 38 have no member; casting one of them compiles but matches no name.
		/// </summary>
		CM_BUFF_CONDTION_VALUE = 39, //!< 다른 버프 조건에 사용될 값
		PT_BLIND = 40, //!< 암흑
		PT_ELECTRICSHOCK = 41, //!< 감전
		PT_FREEZING = 42, //!< 빙결
		PT_KNOCKBACK = 43, //!< 넉백
		PT_KNOCKDOWN = 44, //!< 넉다운
		PT_PETRIFY = 45, //!< 석화
		PT_SILENCE = 46, //!< 침묵
		PT_STUN = 47, //!< 기절
		PT_SLEEP = 48, //!< 수면
		/// <summary>
		/// 49 is unused, between the PT and AF groups.
		/// </summary>
		AF_ATTACK = 50, //!< 공격 (공격시 발동)
		AF_BE_ATTACKED = 51, //!< 공격받을시 발동
		AF_AGGRO_FULL = 52, //!< 어그로 100% HOLD
		AF_CANCLE_BUFF_ALL = 53, //!< ALL 버프효과제거
		AF_CANCLE_DEBUFF_ALL = 54, //!< ALL 디버프효과제거
		AF_HP_ATTACKER = 55, //!< 나를 공격한 상대 HP
		AF_HP_BE_ATTACKED = 56, //!< 내 HP
		AF_HP_LIMITED = 57, //!< HP 최대치
		AF_IGNORE_DEF = 58, //!< DEF 무시
		AF_IGNORE_SKILL_DAMAGE = 59, //!< 스킬데미지 무시
		AF_IMMUNITY = 60, //!< 면역 (특정 버프 무시)
		AF_INVINCIBLE = 61, //!< 무적 (데미지 와 버프 효과 무시)
		AF_RESURGENT = 62, //!< 부활
		AF_RESURGENT_RESERVED = 63, //!< 부활예약
		AF_SUB_ELEMENT = 64, //!< 보조 속성
		AF_SUMMON_NPC = 65, //!< 소환 NPC
		AF_SUMMON_QUEST = 66, //!< 소환 NPC(퀘스트)
		AF_IMMOLATION_ENEMY = 67, //!< 상대 자폭스킬 (죽을때 상대에게 데미지)
		AF_IMMOLATION_PARTY = 68, //!< 팀 자폭스킬 (죽을때 팀원들에게 힐)
		AF_ADD_BUFF_CONDITION = 69, //!< 조건을 충족하면 버프를 추가한다.
		DE_PHYSICAL_DAMAGE = 70,
	}
}
