/*
 * Stores one VIP refresh cost row. read copies a category string, a refresh count, a cost type
 * string and a cost amount from keys named like the fields into obscured values. The empty
 * constructor leaves them at their defaults until read runs.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio 
{
	public class info_vip_refresh
	{
		public ObscuredString info_category;
		public ObscuredUInt info_refresh_count;
		public ObscuredString info_cost_type;
		public ObscuredUInt info_cost;

		public info_vip_refresh()
		{
		}
		public void read(Dictionary<string, object> _dic)
		{
			info_category = (ObscuredString)json_dic_parse.parse_str("info_category", _dic);
			info_refresh_count = (ObscuredUInt)json_dic_parse.parse_uint("info_refresh_count", _dic);
			info_cost_type = (ObscuredString)json_dic_parse.parse_str("info_cost_type", _dic);
			info_cost = (ObscuredUInt)json_dic_parse.parse_uint("info_cost", _dic);
		}
	}
}
