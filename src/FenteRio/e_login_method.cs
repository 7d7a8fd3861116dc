namespace FenteRio
{
	/// <summary>
	/// Sign-in method stored in login_info._method.
	/// </summary>
	public enum e_login_method
	{
		LM_ID_OR_FB,
		LM_ID_OR_P,
	}
}
