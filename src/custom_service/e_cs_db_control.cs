namespace custom_service
{
	/// <summary>
	/// What an admin control request does to its table (조회, 추가, 수정, 삭제); it travels as one
	/// byte.
	/// </summary>
	public enum e_cs_db_control
	{
		SELECT,
		INSERT,
		UPDATE,
		DELETE,
	}
}
