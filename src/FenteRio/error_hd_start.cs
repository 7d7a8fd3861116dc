using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// A refused hidden dungeon start ("hd_err"); its presence ends the quest start reply. Its
	/// message, as error_hd_info reads it.
	/// </summary>
	public class error_hd_start : IPacket
	{
		public string _msg = string.Empty;

		public void read(Dictionary<string, object> _dic)
		{
			_msg = json_dic_parse.parse_str("msg", _dic);
		}
	}
}
