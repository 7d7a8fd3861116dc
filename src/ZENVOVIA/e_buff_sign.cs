namespace ZENVOVIA {
	public enum e_buff_sign {
		/// <summary>
		/// POINT is 0, so an unset sign field reads as POINT, not PERCENT.
		/// </summary>
		POINT = 0, //!< 포인트.
		PERCENT = 1, //!< 퍼센트 ; %.
	}
}
