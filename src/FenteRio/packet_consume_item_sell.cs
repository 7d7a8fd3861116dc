/*
 * Sells consumable items. write() turns each item in the sell list into its own JSON form under
 * "lst". read() returns the player update ("upi") and the changed consumable items ("ucii").
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace FenteRio
{

	public class packet_consume_item_sell : packet
	{
		public packet_consume_item_sell() : base("/on_consume_item_sell") { }

		public override byte[] write()
		{
			// Returns null with no request. The sell list must also be non-null, because foreach
			// over null throws.
			if (null == _request)
			{
				return null;
			}

			var items = new List<object>();
			foreach (var key in _request._sell_st_consume_item_list)
			{
				items.Add(key.write());
			}

			var _dic = packet.create_request_dic();
			_dic.Add("lst", items);

			var json = MiniJSON.Json.Serialize(_dic);
			return (new UTF8Encoding()).GetBytes(json);
		}

		public override void read(string _text)
		{


			var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

			// Empty JSON returns before _response is replaced. No "err" key is read.
			if (null == dic || dic.Count <= 0)
			{
				return;
			}

			_response = new response();

			UnityEngine.Debug.Log(dic.Count);
			_response._st_player_update = json_dic_parse.parse_st_player_update("upi", dic);
			_response._update_st_consume_item_list = json_dic_parse.parse_st_consume_item_list("ucii", dic);

		}

		public class request
		{
			public List<st_consume_item> _sell_st_consume_item_list;

		}

		public class response
		{
			public st_player_update _st_player_update;
			public List<st_consume_item> _update_st_consume_item_list;
		}

		public request _request = null;
		public response _response = null;
	}



}
