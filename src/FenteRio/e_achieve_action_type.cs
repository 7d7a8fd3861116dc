namespace FenteRio
{
	/// <summary>
	/// Mission action, a byte of the achieve table; 0 is no action.
	/// </summary>
	public enum e_achieve_action_type
	{
		e_none,
		e_free_stamina,
	}
}
