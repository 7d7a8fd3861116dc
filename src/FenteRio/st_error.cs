namespace FenteRio
{
	/// <summary>
	/// A failed reply: _err is the server's error code ("system_fail" replies carry "err" and
	/// "msg"), or a local one such as "local_system_fail".
	/// </summary>
	public class st_error
	{
		public string _err;
		public string _msg;
	}
}
