/*
 * Request and response packets for three guild endpoints: fetching the top-player reward info,
 * claiming a top-player reward, and worshipping a guild member. Each write() starts from
 * packet.create_request_dic(), adds its own keys and returns the JSON as UTF-8 bytes. Each read()
 * replaces _response and stores the "err" string. When that string is non-empty, read() logs it
 * and returns before any payload is parsed, so the payload fields stay null and an empty _error
 * means success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace FenteRio
{
	//길드 탑 플레이어 정보
	public class packet_guild_top_player_reward_list : packet
	{
		public packet_guild_top_player_reward_list() : base("/on_guild_top_player_reward_list") { }

		public override byte[] write()
		{
			// Only the common request fields are sent. The endpoint path alone says what is asked
			// for.
			var _dic = packet.create_request_dic();

			var json = MiniJSON.Json.Serialize(_dic);
			return (new UTF8Encoding()).GetBytes(json);
		}

		public override void read(string _text)
		{
			_response = new response();

			var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
			_response._error = json_dic_parse.parse_str("err", dic);
			if (string.Empty != _response._error)
			{
				UnityEngine.Debug.LogError("_error:" + _response._error);
				return;
			}

			_response._st_guild_top_player_reward = json_dic_parse.parse_ipacket<st_guild_top_player_reward>("tp_rwd", dic);
		}

		public class request
		{

		}

		public class response
		{
			public st_guild_top_player_reward _st_guild_top_player_reward;
			public string _error = string.Empty;
		}

		public request _request = null;
		public response _response = null;
	}
	//길드 탑 플레이어 부족 보상하기
	public class packet_guild_top_player_reward : packet
	{
		public packet_guild_top_player_reward() : base("/on_guild_top_player_reward") { }

		public override byte[] write()
		{
			var _dic = packet.create_request_dic();
			// _request is read without a null check, so it must be assigned before the packet is
			// written.
			_dic.Add("gid", _request._guild_id);
			_dic.Add("ava_id", _request._avatar_id);

			var json = MiniJSON.Json.Serialize(_dic);
			return (new UTF8Encoding()).GetBytes(json);
		}

		public override void read(string _text)
		{
			_response = new response();

			var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
			_response._error = json_dic_parse.parse_str("err", dic);
			if (string.Empty != _response._error)
			{
				UnityEngine.Debug.LogError("_error:" + _response._error);
				return;
			}

			_response._st_player_update = json_dic_parse.parse_st_player_update("upi", dic);

			// The created-content list stays null, not empty, when "ccl" is missing or has no
			// entries, so consumers must null-check it before iterating.
			var lstParse = json_dic_parse.parse_list("ccl", dic);
			if (null != lstParse && 0 < lstParse.Count)
			{
				_response._st_content_create_list = new List<st_content_create>();
				// Each "ccl" entry must be a JSON object, because the foreach cast to Dictionary
				// throws for any other element type.
				foreach (Dictionary<string, object> dicInfo in lstParse)
				{
					var _st_content_create = new st_content_create();
					_st_content_create.read(dicInfo);
					_response._st_content_create_list.Add(_st_content_create);
				}
			}
		}

		public class request
		{
			public string _guild_id;
			public string _avatar_id;
		}

		public class response
		{
			public List<st_content_create> _st_content_create_list;
			public st_player_update _st_player_update;
			public string _error = string.Empty;
		}

		public request _request = null;
		public response _response = null;
	}

	public class packet_guild_worship : packet
	{
		public packet_guild_worship() : base("/on_guild_worship") { }

		public override byte[] write()
		{
			var _dic = packet.create_request_dic();
			// Sends the guild id, the target user's id under "user_id" and the chosen reward id
			// under "rwd". All three come from _request, which must be set.
			_dic.Add("gid", _request._guild_id);
			_dic.Add("user_id", _request._target_user_id);
			_dic.Add("rwd", _request._reward_id);
			var json = MiniJSON.Json.Serialize(_dic);
			return (new UTF8Encoding()).GetBytes(json);
		}

		public override void read(string _text)
		{
			_response = new response();

			var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
			_response._error = json_dic_parse.parse_str("err", dic);
			if (string.Empty != _response._error)
			{
				UnityEngine.Debug.LogError("_error:" + _response._error);
				return;
			}

			// On success, both the player update ("upi") and the worship state ("gw") are read
			// from the same reply.
			_response._st_player_update = json_dic_parse.parse_st_player_update("upi", dic);
			_response._st_guild_worship = json_dic_parse.parse_ipacket<st_guild_worship>("gw", dic);

		}

		public class request
		{
			public string _guild_id;
			public string _target_user_id;
			public string _reward_id;
		}

		public class response
		{
			public st_player_update _st_player_update;
			public st_guild_worship _st_guild_worship;
			public string _error = string.Empty;
		}

		public request _request = null;
		public response _response = null;
	}




}
