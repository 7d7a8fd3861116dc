/*
 * Packets for ending an invasion battle and for collecting invasion battle and mine rewards. The
 * battle-end and mine-reward packets create _response inside write() and copy request values into
 * it. Their read() then fills that same object, so write() must run before read() on the same
 * instance. The battle-reward packet has no request and creates its response in read(). Each
 * read() returns early on empty text or empty JSON, and none of them reads an "err" key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace FenteRio
{

	public class packet_invasion_battle_end : packet
	{
		public packet_invasion_battle_end() : base("/on_invasion_battle_end") { }

		public override byte[] write()
		{
			var _dic = packet.create_request_dic();

			// "um" is added only when the status list exists and has entries. "end_type" is added
			// only when non-empty.
			if (null != _request._st_avatar_status_list && 0 < _request._st_avatar_status_list.get_count())
			{
				_dic.Add("um", _request._st_avatar_status_list.write());
			}
			if (string.Empty != _request._end_type)
			{
				_dic.Add("end_type", _request._end_type);
			}


			// The response is built here so it carries back the status list and end type that were
			// sent, whatever the reply holds.
			_response = new response();
			_response._st_avatar_status_list = _request._st_avatar_status_list;
			_response._end_type = _request._end_type;

			var json = MiniJSON.Json.Serialize(_dic);

			UnityEngine.Debug.Log(json);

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

			// _gain_st_content stays null when "gain" is missing or empty. Each entry must be a
			// JSON object.
			var lstParse = json_dic_parse.parse_list("gain", dic);
			if (null != lstParse && 0 < lstParse.Count)
			{
				_response._gain_st_content = new List<st_content>();
				foreach (Dictionary<string, object> dicInfo in lstParse)
				{
					var st_content = new st_content();
					st_content.read(dicInfo);
					_response._gain_st_content.Add(st_content);
				}
			}
		}

		public class request
		{
			public st_avatar_status_list _st_avatar_status_list;
			public string _end_type = string.Empty;
		}

		public class response
		{
			public st_avatar_status_list _st_avatar_status_list;
			public string _end_type;
			public List<st_content> _gain_st_content;
		}
		public request _request = null;
		public response _response = null;
	}
	public class packet_invasion_battle_get_reward : packet
	{
		public packet_invasion_battle_get_reward() : base("/on_invasion_battle_get_reward") { }

		public override byte[] write()
		{
			var _dic = packet.create_request_dic();

			var json = MiniJSON.Json.Serialize(_dic);

			UnityEngine.Debug.Log(json);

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

			// The response is created only after the body proves to be non-empty JSON. Otherwise
			// _response is left as it was.
			_response = new response();

			_response._st_player_update = json_dic_parse.parse_st_player_update("upi", dic);
		}

		public class response
		{
			public st_player_update _st_player_update;
		}

		public response _response = null;
	}
	public class packet_invasion_mine_get_reward : packet
	{
		public packet_invasion_mine_get_reward() : base("/on_invasion_mine_get_reward") { }

		public override byte[] write()
		{
			var _dic = packet.create_request_dic();

			// mine_id is sent without any check, so _request must be set.
			_dic.Add("mine_id", _request._mine_id);

			_response = new response();
			_response._mine_id = _request._mine_id;

			var json = MiniJSON.Json.Serialize(_dic);

			UnityEngine.Debug.Log(json);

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

			// This fills the response created in write(), whose _mine_id already holds the
			// requested mine.
			_response._st_player_update = json_dic_parse.parse_st_player_update("upi", dic);
		}

		public class request
		{
			public string _mine_id;
		}

		public class response
		{
			public string _mine_id;
			public st_player_update _st_player_update;
		}

		public request _request = null;
		public response _response = null;
	}
}
