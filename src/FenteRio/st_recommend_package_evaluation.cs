using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// The server's price of a recommended package: cash and coin added to it, and a gachapon
	/// given with it (0 for none).
	/// </summary>
	public class st_recommend_package_evaluation
	{
		public int _cash;
		public int _coin;
		public int _gachapon_id;

		public void read(Dictionary<string, object> _dic)
		{
			_cash = json_dic_parse.parse_int("cash", _dic);
			_coin = json_dic_parse.parse_int("coin", _dic);
			_gachapon_id = json_dic_parse.parse_int("gachapon_id", _dic);
		}
	}
}
