using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// The guild top player reward state ("tp_rwd"); the client keeps nothing of it.
	/// </summary>
	public class st_guild_top_player_reward : IPacket
	{
		public void read(Dictionary<string, object> _dic)
		{
		}
	}
}
