/*
 * Reads two friendliness point values, keys "s" and "ps", as doubles into private fields set only
 * by read.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio
{
	public class st_shop_friendly_info
	{
		private double shop_friendly_point;
		private double point_shop_friendly_point;
		public st_shop_friendly_info()
		{
		}

		public void read(Dictionary<string, object> _dic)
		{
			shop_friendly_point = json_dic_parse.parse_double("s", _dic);
			point_shop_friendly_point = json_dic_parse.parse_double("ps", _dic);
		}
	}
}
