/*
 * Stores one VIP gold exchange row. read copies the exchange count, the cash cost and the gold
 * amount from keys named like the fields into obscured unsigned integers. All three stay zero
 * until read runs.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio 
{
	public class info_vip_exchange
	{
		public ObscuredUInt info_exchange_count;
		public ObscuredUInt info_cost_cash;
		public ObscuredUInt info_exchange_gold;

		public info_vip_exchange()
		{
		}
		public void read(Dictionary<string, object> _dic)
		{
			info_exchange_count = (ObscuredUInt)json_dic_parse.parse_uint("info_exchange_count", _dic);
			info_cost_cash = (ObscuredUInt)json_dic_parse.parse_uint("info_cost_cash", _dic);
			info_exchange_gold = (ObscuredUInt)json_dic_parse.parse_uint("info_exchange_gold", _dic);
		}
	}
}
