using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// The result of a hidden dungeon run of the second kind ("hd_rslt"): the dungeon, the score
	/// of the run and the boss's hp left.
	/// </summary>
	public class st_hidden_dungeon2_result : IPacket
	{
		public string _hidden_dungeon_id = string.Empty;
		public uint _score;
		public uint _boss_hp_curr;

		public void read(Dictionary<string, object> _dic)
		{
			_hidden_dungeon_id = json_dic_parse.parse_str("hid", _dic);
			_score = json_dic_parse.parse_uint("score", _dic);

			Dictionary<string, object> _boss_dic = json_dic_parse.parse_dic("boss", _dic);
			if (null != _boss_dic)
			{
				_boss_hp_curr = json_dic_parse.parse_uint("hp_curr", _boss_dic);
			}
		}
	}
}
