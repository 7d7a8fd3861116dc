namespace ZENVOVIA {
	/// <summary>
	/// NONE is 0; BASIC, RARE and EPIC are 1 to 3, the item grades of the same number.
	/// </summary>
	public enum e_weapon_rare {
		NONE = 0,
		BASIC = 1,
		RARE = 2,
		EPIC = 3,
	}
}
