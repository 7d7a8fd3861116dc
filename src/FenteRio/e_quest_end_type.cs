namespace FenteRio
{
	/// <summary>
<<<<<<< HEAD
	/// How a quest ended, sent by name ("end_type"). NONE and e_none are the same unset value,
	/// which is not sent.
=======
	/// How a quest ended, as sent with /on_quest_end: a success graded high, mid or low, a failure,
	/// or a forced end. e_none (and its older name NONE) is 0 and means not ended.
>>>>>>> world
	/// </summary>
	public enum e_quest_end_type
	{
		e_none = 0,
		NONE = e_none,
		e_succeed,
<<<<<<< HEAD
		e_succeed_low,
		e_succeed_mid,
		e_succeed_high,
=======
		e_succeed_high,
		e_succeed_mid,
		e_succeed_low,
>>>>>>> world
		e_fail,
		e_forced,
	}
}
