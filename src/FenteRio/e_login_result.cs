namespace FenteRio
{
	/// <summary>
	/// Outcome of the login. e_not_process (e_none, the default) until a login has been processed:
	/// the login chain goes on in this state, and a network error in it fails the login.
	/// </summary>
	public enum e_login_result
	{
		e_not_process,
		e_none = e_not_process,
		e_succeed,
		e_fail,
		e_nickname_require,
		e_nickname_duplication,
		e_account_blocked,
	}
}
