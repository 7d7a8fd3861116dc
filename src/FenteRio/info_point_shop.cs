/*
 * Stores one point shop entry parsed from a dictionary. Ids, counts and costs are held as
 * ObscuredUInt, and category and type labels as ObscuredString.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio 
{
	public class info_point_shop
	{
		public ObscuredUInt info_id;
		public ObscuredString info_category;
		public ObscuredUInt info_product_id;
		public ObscuredString info_product_type;
		public ObscuredUInt info_count;
		public ObscuredString info_cost_type;
		public ObscuredUInt info_cost;

		public info_point_shop()
		{
		}
		/// <summary>
		/// Unlike the other info_ classes here, the keys are short and differ from the field names;
		/// for example, info_product_id is read from pd_id. A changed source key must be updated in
		/// this method, not in the field name.
		/// </summary>
		public void read(Dictionary<string, object> _dic)
		{
			info_id = (ObscuredUInt)json_dic_parse.parse_uint("id", _dic);
			info_category = (ObscuredString)json_dic_parse.parse_str("cat", _dic);
			info_product_id = (ObscuredUInt)json_dic_parse.parse_uint("pd_id", _dic);
			info_product_type = (ObscuredString)json_dic_parse.parse_str("pd_tp", _dic);
			info_count = (ObscuredUInt)json_dic_parse.parse_uint("cnt", _dic);
			info_cost_type = (ObscuredString)json_dic_parse.parse_str("cost_tp", _dic);
			info_cost = (ObscuredUInt)json_dic_parse.parse_uint("cost", _dic);
		}
	}
}
