namespace custom_service
{
	/// <summary>
	/// A server control command, as one byte ahead of its Int32 value. The commands are set by the
	/// admin tool; no code names a value.
	/// </summary>
	public enum e_cs_command
	{
	}
}
