namespace custom_service
{
	/// <summary>
	/// Which statistic a stats request asks for and a game_stats row holds, as one byte. No code
	/// names a value.
	/// </summary>
	public enum e_game_stats
	{
	}
}
