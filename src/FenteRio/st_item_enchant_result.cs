/*
 * Reads the outcome of an item enchant from short dictionary keys: a success flag, the material
 * item id, the cost type and amount, and the index and count of the consumed material.
 */
using System.Collections.Generic;

namespace FenteRio
{
	public class st_item_enchant_result
	{
		public bool _b_succeed;				// 결과
		public string _material_item_id;	// 소비슨 재료 아이템
		public string _cost_type;			// 요금
		public uint _cost;					// 양
		public uint _consume_item_index;	// 재료 아이템 고유 값
		public uint _consume_count;			// 재료 아이템 갯수
		
		public st_item_enchant_result ()
		{
		}

		public void read( Dictionary<string, object> _dic ){
			// Any non-zero "s", for example 1 or 2, counts as success; only 0 counts as failure.
			_b_succeed = json_dic_parse.parse_uint( "s", _dic ) == 0? false : true;
			_material_item_id = json_dic_parse.parse_str( "mid", _dic );
			_cost_type = json_dic_parse.parse_str( "ct", _dic );
			_cost = json_dic_parse.parse_uint( "c", _dic );
			_consume_item_index = json_dic_parse.parse_uint( "cidx", _dic );
			_consume_count = json_dic_parse.parse_uint( "ccnt", _dic );
		}
	}

}
