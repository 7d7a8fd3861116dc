/*
 * Stores one season reward row. read copies seven dictionary entries, whose keys match the field
 * names, into obscured integer and string fields. The empty constructor leaves the fields at their
 * defaults until read runs.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio 
{
	public class info_hidden_dungeon_season_reward
	{
		public ObscuredUInt info_id;
		public ObscuredUInt info_grade;
		public ObscuredUInt info_max;
		public ObscuredString info_range_type;
		public ObscuredString info_league;
		public ObscuredUInt info_reward_cash;
		public ObscuredUInt info_reward_coin;

		public info_hidden_dungeon_season_reward()
		{
		}
		public void read(Dictionary<string, object> _dic)
		{
			info_id = (ObscuredUInt)json_dic_parse.parse_uint("info_id", _dic);
			info_grade = (ObscuredUInt)json_dic_parse.parse_uint("info_grade", _dic);
			info_max = (ObscuredUInt)json_dic_parse.parse_uint("info_max", _dic);
			// Range type and league are kept as strings, so they are parsed with parse_str rather
			// than parse_uint.
			info_range_type = (ObscuredString)json_dic_parse.parse_str("info_range_type", _dic);
			info_league = (ObscuredString)json_dic_parse.parse_str("info_league", _dic);
			info_reward_cash = (ObscuredUInt)json_dic_parse.parse_uint("info_reward_cash", _dic);
			info_reward_coin = (ObscuredUInt)json_dic_parse.parse_uint("info_reward_coin", _dic);
		}
	}
}
