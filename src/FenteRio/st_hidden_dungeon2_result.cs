using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// The result of a hidden dungeon run of the second kind ("hd_rslt").
	/// </summary>
	public class st_hidden_dungeon2_result : IPacket
	{
		public void read(Dictionary<string, object> _dic)
		{
		}
	}
}
