using System;

namespace FenteRio
{
	/// <summary>
	/// The wait after leaving a guild before joining one again.
	/// </summary>
	public class st_guild_rejoin_cooltime
	{
		public DateTime _unlock_time;
	}
}
