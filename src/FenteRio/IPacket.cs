using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// A reply structure read from its JSON object (json_dic_parse.parse_ipacket).
	/// </summary>
	public interface IPacket
	{
		void read(Dictionary<string, object> _dic);
	}
}
