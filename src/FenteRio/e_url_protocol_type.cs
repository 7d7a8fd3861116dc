namespace FenteRio
{
	/// <summary>
	/// Scheme of a request url.
	/// </summary>
	public enum e_url_protocol_type
	{
		e_http,
		e_https,
	}
}
