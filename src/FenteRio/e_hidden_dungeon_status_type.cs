namespace FenteRio
{
	/// <summary>
	/// Status of a hidden dungeon ("open", "close", "end").
	/// </summary>
	public enum e_hidden_dungeon_status_type
	{
		e_open,
		e_close,
		e_end,
	}
}
