namespace FenteRio
{
	/// <summary>
	/// Hidden dungeon type of the chat broadcast HDUNGEON_CLEAR_NOTIFY, parsed from its name: the
	/// kinds the tables name for hidden dungeons (CONSTANT_HIDDEN_*_NORMAL/HARD,
	/// HIDDEN_DUNGEON_NORMAL/SPECIAL/EVENT_*).
	/// </summary>
	public enum e_HIDDEN_DUNGEON_TYPE
	{
		NORMAL,
		HARD,
		SPECIAL,
		EVENT,
	}
}
