namespace FenteRio
{
	/// <summary>
	/// Guild member grade, sent by name.
	/// </summary>
	public enum e_GUILD_MEMBER_GRADE
	{
		JUNIOR,
		SENIOR,
		MASTER,
	}
}
