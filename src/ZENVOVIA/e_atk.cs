namespace ZENVOVIA {
	public enum e_atk {
		ALL = 0, //!< 전체.
		PHYSIC = 1, //!< 물리.
		MAGIC = 2, //!< 마법.
		/// <summary>
		/// DEFAULT is 3, after ALL, PHYSIC and MAGIC; the zero value is ALL.
		/// </summary>
		DEFAULT = 3
	}
}
