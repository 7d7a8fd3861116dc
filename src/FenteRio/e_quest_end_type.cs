namespace FenteRio
{
	/// <summary>
	/// How a quest ended, sent by name ("end_type"). NONE and e_none are the same unset value,
	/// which is not sent.
	/// </summary>
	public enum e_quest_end_type
	{
		e_none = 0,
		NONE = e_none,
		e_succeed,
		e_succeed_low,
		e_succeed_mid,
		e_succeed_high,
		e_fail,
		e_forced,
	}
}
