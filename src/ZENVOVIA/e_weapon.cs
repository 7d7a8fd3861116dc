namespace ZENVOVIA {
	/// <summary>
	/// NONE is 0 and SWORD_SHIELD to WAND run 1 to 12 in the order of the inventory names
	/// (temp_string_table._z_string_to_weapon_type); KNUCKLE and DEFAULT come after them.
	/// </summary>
	public enum e_weapon {
		NONE = 0, //!< 없음.
		SWORD_SHIELD = 1, //!< 칼과 방패.
		ONE_HAND_SWORD = 2, //!< 한손검.
		DUAL_HAND_SWORD = 3, //!< 쌍검.
		TWO_HAND_SWORD = 4, //!< 양손검.
		HAMMER = 5, //!< 해머.
		DUAL_GUN = 6, //!< 듀얼건.
		RIFLE = 7, //!< 라이플.
		BOW = 8, //!< 활.
		LAUNCHER = 9, //!< 런처.
		STAFF = 10, //!< 지팡이.
		GLOVE = 11, //!< 글러브.
		WAND = 12, //!< 완드.
		KNUCKLE = 13, //!< 너클.
		DEFAULT = 14, //!< 기본 무기.
	}
}
