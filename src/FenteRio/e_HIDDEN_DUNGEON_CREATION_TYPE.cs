namespace FenteRio
{
	/// <summary>
	/// Who made a hidden dungeon: the list (lst, evt_lst, frnd_lst) it came in.
	/// </summary>
	public enum e_HIDDEN_DUNGEON_CREATION_TYPE
	{
		USER,
		EVENT,
		FRIEND,
	}
}
