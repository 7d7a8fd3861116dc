using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// A refused hidden dungeon start ("hd_err"); its presence ends the quest start reply.
	/// </summary>
	public class error_hd_start : IPacket
	{
		public void read(Dictionary<string, object> _dic)
		{
		}
	}
}
