/*
 * Stores one VIP stamina charge row. read copies the charge count, the cash cost and the stamina
 * amount from keys named like the fields into obscured unsigned integers. All three stay zero
 * until read runs.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio 
{
	public class info_vip_charge
	{
		public ObscuredUInt info_charge_count;
		public ObscuredUInt info_cost_cash;
		public ObscuredUInt info_charge_stamina;

		public info_vip_charge()
		{
		}
		public void read(Dictionary<string, object> _dic)
		{
			info_charge_count = (ObscuredUInt)json_dic_parse.parse_uint("info_charge_count", _dic);
			info_cost_cash = (ObscuredUInt)json_dic_parse.parse_uint("info_cost_cash", _dic);
			info_charge_stamina = (ObscuredUInt)json_dic_parse.parse_uint("info_charge_stamina", _dic);
		}
	}
}
