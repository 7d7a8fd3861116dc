namespace ZENVOVIA {
	public enum e_buff_type {
		/// <summary>
		/// BUFF is 0, so an unset type field reads as BUFF.
		/// </summary>
		BUFF = 0, //!< 버프.
		DEBUFF = 1, //!< 디버프.
	}
}
