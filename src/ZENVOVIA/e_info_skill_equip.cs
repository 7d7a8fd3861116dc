namespace ZENVOVIA {
	/// <summary>
	/// Skill equipment kind. SWORD is 0 and the only value.
	/// </summary>
	public enum e_info_skill_equip {
		SWORD = 0, //!< 검 스킬.
	}
}
