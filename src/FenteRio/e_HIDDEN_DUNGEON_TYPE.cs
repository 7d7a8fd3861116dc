namespace FenteRio
{
	/// <summary>
	/// Hidden dungeon type of the chat broadcast HDUNGEON_CLEAR_NOTIFY.
	/// </summary>
	public enum e_HIDDEN_DUNGEON_TYPE
	{
	}
}
