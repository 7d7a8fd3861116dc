namespace ZENVOVIA {
	public enum e_arrow_weapon {
		/// <summary>
		/// Values 0 to 13 are explicit; keep each number when adding arrows.
		/// </summary>
		NORMAL = 0, //!< 일반 화살.
		BOMB = 1, //!< 폭탄 화살.
		MULTI = 2, //!< 멀티 샷.
		FIRE = 3, //!< 불화살.
		MISSILE = 4, //!< 유도.
		IRON = 5, //!< 관통.
		SLOW_SHOT = 6, //!< 슬로우 화살.
		MULTI_FIRE = 7, //!< 멀티 불화살.
		MULTI_MISSILE = 8, //!< 멀티 유도화살
		MULTI_IRON = 9, //!< 멀티 관통화살
		FIRE_PIECE = 10, //!< 파편 불화살
		ICESHOT = 11, //!< 얼음 화살
		MULTI_ICESHOT = 12, //!< 인터셉트
		WINDSHOT = 13, //!< 바람 화살
	}
}
