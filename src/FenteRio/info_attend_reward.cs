/*
 * Stores one attendance reward row taken from a dictionary of parsed JSON. read copies each entry
 * into an ObscuredUInt or ObscuredString, which are CodeStage Anti-Cheat Toolkit types that keep
 * values encoded in memory. The constructor does nothing, so the fields hold no data until read is
 * called.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio 
{
	public class info_attend_reward
	{
		public ObscuredUInt info_id;
		public ObscuredUInt info_group_num;
		public ObscuredUInt info_day;
		public ObscuredString info_reward_type;
		public ObscuredUInt info_reward_id;
		public ObscuredUInt info_reward_count;
		public ObscuredUInt info_vip_level;
		public ObscuredUInt info_vip_multiple;
		public ObscuredUInt info_is_bonus;

		public info_attend_reward()
		{
		}
		/// <summary>
		/// Each field is read from the dictionary key spelled exactly like the field. Renaming a
		/// field therefore does not change the key it reads.
		/// </summary>
		public void read(Dictionary<string, object> _dic)
		{
			info_id = (ObscuredUInt)json_dic_parse.parse_uint("info_id", _dic);
			info_group_num = (ObscuredUInt)json_dic_parse.parse_uint("info_group_num", _dic);
			info_day = (ObscuredUInt)json_dic_parse.parse_uint("info_day", _dic);
			info_reward_type = (ObscuredString)json_dic_parse.parse_str("info_reward_type", _dic);
			info_reward_id = (ObscuredUInt)json_dic_parse.parse_uint("info_reward_id", _dic);
			info_reward_count = (ObscuredUInt)json_dic_parse.parse_uint("info_reward_count", _dic);
			info_vip_level = (ObscuredUInt)json_dic_parse.parse_uint("info_vip_level", _dic);
			info_vip_multiple = (ObscuredUInt)json_dic_parse.parse_uint("info_vip_multiple", _dic);
			// This value is parsed as an unsigned integer rather than a bool, so callers must
			// compare it as a number.
			info_is_bonus = (ObscuredUInt)json_dic_parse.parse_uint("info_is_bonus", _dic);
		}
	}
}
