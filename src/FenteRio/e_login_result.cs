namespace FenteRio
{
	/// <summary>
	/// Outcome of the login; e_none while a login is under way.
	/// </summary>
	public enum e_login_result
	{
		e_none,
		e_succeed,
		e_fail,
		e_nickname_require,
		e_nickname_duplication,
		e_account_blocked,
		e_not_process,
	}
}
