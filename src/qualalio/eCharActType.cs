namespace qualalio
{
	/// <summary>
	/// What a character did, as MPID_GU_CHAR_ACT_NOTIFY carries it (an Int32). The act codes come
	/// from the game as ints; no code names a value.
	/// </summary>
	public enum eCharActType
	{
	}
}
