namespace ZENVOVIA {
	public enum e_class {
		NONE = 0, //!< 없음.
		COMBATANT = 1, //!< 전투원.
		GUNNER = 2, //!< 스나이퍼.
		MAGE = 3, //!< 캐스터.
		CLERIC = 4, //!< 힐러.
		/// <summary>
		/// DEFAULT is 5, not 0; an unset class field is NONE.
		/// </summary>
		DEFAULT = 5, //!< 전투원,캐스터겸용.
	}
}
