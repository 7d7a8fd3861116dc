namespace ZENVOVIA {
	public enum e_buff_push {
		/// <summary>
		/// NONE is 0; the trigger kinds run from 1 to 8.
		/// </summary>
		NONE = 0,
		ACT_BEGIN = 1, //!< 은신일때 발동.
		ACT_END = 2, //!< 은신상태아닐때 발동.
		STAGE_BEGIN = 3, //!< 전투 시작시 발동.
		STAGE_END = 4, //!< 전투 종료시 발동.
		PASSIVE = 5, //!< Z.Passive 항상 액티브 상태.
		SKILL_USE = 6, //!< 액티브 스킬 발동시 액티브.
		COLLISION = 7, //!< 충돌
		MANUAL = 8, //!< 수동 버프 : 주위에 있는 스킬을 액티브
	}
}
