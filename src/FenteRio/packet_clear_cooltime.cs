/*
 * Clears the cooldown of the given type. The type is sent under "type". A successful reply echoes
 * the type back as a name string, which is parsed into e_clear_cooltime_type, along with a player
 * update. Empty text, empty JSON or a non-empty "err" stops parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace FenteRio
{



	public class packet_clear_cooltime : packet
	{
		public packet_clear_cooltime() : base("/on_clear_cooltime") { }

		public override byte[] write()
		{
			var _dic = packet.create_request_dic();
			_dic.Add("type", _request._e_clear_cooltime_type);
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

			// dic["type"] must exist and be a string that names an enum member. Otherwise the
			// indexer throws KeyNotFoundException, the cast throws, or Enum.Parse throws
			// ArgumentException.
			_response._e_clear_cooltime_type = (e_clear_cooltime_type)Enum.Parse(typeof(e_clear_cooltime_type), (string)dic["type"]);
			UnityEngine.Debug.Log(_response._e_clear_cooltime_type);

			// The player update is read from "up" here, not from "upi" as in most other packets.
			_response._st_player_update = json_dic_parse.parse_st_player_update("up", dic);
		}

		public class request
		{
			public e_clear_cooltime_type _e_clear_cooltime_type;
		}

		public class response
		{
			public e_clear_cooltime_type _e_clear_cooltime_type;
			public st_player_update _st_player_update;
			public string _error = string.Empty;
		}

		public request _request = null;
		public response _response = null;
	}




}
