namespace FenteRio
{
	/// <summary>
	/// Mission kind, a byte of the achieve table.
	/// </summary>
	public enum e_achieve_type
	{
		Daily,
		Weekly,
		Duration,
		Event,
	}
}
