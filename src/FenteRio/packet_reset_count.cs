/*
 * Resets the count of the given type. Like the cooldown-clear packet, it sends the type under
 * "type", and a successful reply echoes the type back as a name string. The reply also carries the
 * new count under "cnt" and a player update under "up". Empty text, empty JSON or a non-empty
 * "err" stops parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace FenteRio
{

	public class packet_reset_count : packet
	{
		public packet_reset_count() : base("/on_reset_count") { }

		public override byte[] write()
		{
			var _dic = packet.create_request_dic();
			_dic.Add("type", _request._e_reset_count_type);
			var json = MiniJSON.Json.Serialize(_dic);

			return (new UTF8Encoding()).GetBytes(json);
		}

		public override void read(string _text)
		{
			if (string.IsNullOrEmpty(_text))
			{
				return;
			}

			var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

			if (null == dic || dic.Count <= 0)
			{
				return;
			}

			_response = new response();

			_response._error = json_dic_parse.parse_str("err", dic);
			if (string.Empty != _response._error)
			{
				UnityEngine.Debug.LogError(_response._error);
				return;
			}

			// _set_count is filled before the type is parsed, so a bad "type" value throws after
			// _set_count is already set.
			_response._set_count = json_dic_parse.parse_uint("cnt", dic);
			// "type" must exist and name an e_reset_count_type member. Otherwise the indexer, the
			// cast or Enum.Parse throws.
			_response._e_reset_count_type = (e_reset_count_type)Enum.Parse(typeof(e_reset_count_type), (string)dic["type"]);
			UnityEngine.Debug.Log(_response._e_reset_count_type);

			_response._st_player_update = json_dic_parse.parse_st_player_update("up", dic);
		}

		public class request
		{
			public e_reset_count_type _e_reset_count_type;
		}

		public class response
		{

			public uint _set_count;
			public e_reset_count_type _e_reset_count_type;
			public st_player_update _st_player_update;
			public string _error = string.Empty;
		}

		public request _request = null;
		public response _response = null;
	}




}
