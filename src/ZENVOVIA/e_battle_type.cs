namespace ZENVOVIA {
	public enum e_battle_type {
		/// <summary>
		/// NONE is 0; the roles start at 1 with TANKER.
		/// </summary>
		NONE = 0,
		TANKER = 1, //!< 탱커
		DEALER = 2, //!< 딜러
		HEALER = 3, //!< 힐러
	}
}
