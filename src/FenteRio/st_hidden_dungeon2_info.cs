using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// The info shown once on entering a friend's hidden dungeon ("info"); handed on to the
	/// caller as it is.
	/// </summary>
	public class st_hidden_dungeon2_info : IPacket
	{
		public void read(Dictionary<string, object> _dic)
		{
		}
	}
}
