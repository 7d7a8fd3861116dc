/*
 * Packets for rating a recommended package and for buying one. Both write() methods return null
 * when no request is set. The rating request turns each recommended item into its own JSON form
 * and sends them under "lst". The purchase request sends the receipt and a hidden-dungeon id only
 * when they are non-empty, and its reply carries just a player update under "upi".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace FenteRio
{

	#region packet_recommend_package_evaluation - 추천패키지 평가
	public class packet_recommend_package_evaluation : packet
	{
		public packet_recommend_package_evaluation() : base("/on_recommend_package_evaluation") { }

		public override byte[] write()
		{
			if (null == _request)
			{
				return null;
			}

			// Items keep the order of _st_recommend_item_list. That list must be non-null, because
			// foreach over null throws.
			var json_lst = new List<object>();
			foreach (var key in _request._st_recommend_item_list)
			{
				json_lst.Add(key.write());
			}

			var _dic = packet.create_request_dic();
			_dic.Add("lst", json_lst);

			var json = MiniJSON.Json.Serialize(_dic);
			return (new UTF8Encoding()).GetBytes(json);
		}

		public override void read(string _text)
		{
			if (string.IsNullOrEmpty(_text) || string.Empty == _text)
			{
				return;
			}

			var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

			if (null == dic || dic.Count <= 0)
			{
				return;
			}

			// The rating is read from the whole top-level reply object, not from a nested key.
			_response = new response();

			_response._st_recommend_package_evaluation = new st_recommend_package_evaluation();
			_response._st_recommend_package_evaluation.read(dic);
		}

		public class request
		{
			public List<st_recommend_item> _st_recommend_item_list;

		}

		public class response
		{
			public st_recommend_package_evaluation _st_recommend_package_evaluation;
		}

		public request _request = null;
		public response _response = null;
	}
	#endregion

	#region packet_recommend_package_purchase - 추천패키지 구입
	public class packet_recommend_package_purchase : packet
	{
		public packet_recommend_package_purchase() : base("/on_recommend_package_purchase") { }

		public override byte[] write()
		{
			if (null == _request)
			{
				return null;
			}

			var _dic = packet.create_request_dic();
			// Either field may be left out. With both empty, only the common request fields are
			// sent.
			if (string.Empty != _request._receipt)
				_dic.Add("receipt", _request._receipt);
			if (string.Empty != _request._hidden_dungeon_id)
				_dic.Add("hd_id", _request._hidden_dungeon_id);

			var json = MiniJSON.Json.Serialize(_dic);
			return (new UTF8Encoding()).GetBytes(json);
		}

		public override void read(string _text)
		{
			var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

			// Empty JSON returns before _response is replaced.
			if (null == dic || dic.Count <= 0)
			{
				return;
			}

			_response = new response();
			_response._st_player_update = json_dic_parse.parse_st_player_update("upi", dic);
		}

		public class request
		{
			public string _receipt = string.Empty; //결제 영수증
			public string _hidden_dungeon_id = string.Empty; //히든던전 구입 할때 필요
		}

		public class response
		{
			public st_player_update _st_player_update;
		}

		public request _request = null;
		public response _response = null;
	}
	#endregion

}
