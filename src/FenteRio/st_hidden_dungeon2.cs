using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// A hidden dungeon of the second kind ("hd", "new_hd", list entries): its id (the "hid" every
	/// hd request sends back), its level and its boss's hp, as st_hidden_dungeon keeps them. The
	/// creation type is set from the list it came in.
	/// </summary>
	public class st_hidden_dungeon2 : IPacket
	{
		public e_HIDDEN_DUNGEON_CREATION_TYPE _e_hidden_dungeon_creation_type;
		public string _hidden_dungeon_id = string.Empty;
		public uint _level;
		public uint _boss_hp;
		public uint _boss_hp_curr;

		public void read(Dictionary<string, object> _dic)
		{
			_hidden_dungeon_id = json_dic_parse.parse_str("hid", _dic);
			_level = json_dic_parse.parse_uint("lv", _dic);

			Dictionary<string, object> _boss_dic = json_dic_parse.parse_dic("boss", _dic);
			if (null != _boss_dic)
			{
				_boss_hp = json_dic_parse.parse_uint("hp", _boss_dic);
				_boss_hp_curr = json_dic_parse.parse_uint("hp_curr", _boss_dic);
			}
		}
	}
}
