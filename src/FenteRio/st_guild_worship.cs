using System;
using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// The user's guild worship: when it was done last, in the server's local time.
	/// </summary>
	public class st_guild_worship : IPacket
	{
		public DateTime _last_worship_time;

		public void read(Dictionary<string, object> _dic)
		{
			_last_worship_time = json_dic_parse.parse_date("last_tm", _dic);
		}
	}
}
