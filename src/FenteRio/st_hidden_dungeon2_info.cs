using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// The info shown once on entering a friend's hidden dungeon ("info"): the dungeon, its finder
	/// and its level; handed on to the caller as it is.
	/// </summary>
	public class st_hidden_dungeon2_info : IPacket
	{
		public string _hidden_dungeon_id = string.Empty;
		public string _finder_name = string.Empty;
		public uint _level;

		public void read(Dictionary<string, object> _dic)
		{
			_hidden_dungeon_id = json_dic_parse.parse_str("hid", _dic);
			_finder_name = json_dic_parse.parse_str("name", _dic);
			_level = json_dic_parse.parse_uint("lv", _dic);
		}
	}
}
