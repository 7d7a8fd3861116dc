/*
 * Packets for the hidden-dungeon flow: listing dungeons, fetching one dungeon's info, starting,
 * ending, dying in and continuing a run, and fetching the season ranking. Requests aimed at one
 * dungeon send "hid" only when the id is non-empty, and info, die and continue always add the
 * creation type under "ctp". Most read() methods treat a non-empty "err" string as failure, log it
 * and stop. packet_hd_info parses "err" as an error_hd_info object instead, and packet_hd_list
 * reads no error key. Parsed lists stay null when their key is missing or empty, except the
 * ranking list, which is always created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace FenteRio
{

	#region packet_hd_list - 히든던전 리스트 가져오기
	public class packet_hd_list : packet
	{
		public packet_hd_list() : base("/on_hd_list") { }

		public override byte[] write()
		{
			var _dic = packet.create_request_dic();
			var json = MiniJSON.Json.Serialize(_dic);

			return (new UTF8Encoding()).GetBytes(json);
		}

		public override void read(string _text)
		{
			var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

			// An empty or unparsable body returns before _response is replaced, so callers must
			// check _response before use.
			if (null == dic || dic.Count <= 0)
			{
				return;
			}

			_response = new response();

			// The three arrays are read the same way and differ only in the creation type stamped
			// on each entry: "lst" gives USER, "evt_lst" gives EVENT and "frnd_lst" gives FRIEND.
			// The type is set after read(), so it comes from the array the entry was in and
			// replaces any value read() assigned.
			var lstParse = json_dic_parse.parse_list("lst", dic);
			if (null != lstParse && 0 < lstParse.Count)
			{
				// Created only when the array has entries. With no owned dungeons, _list_hd_mine
				// stays null rather than empty, and the same holds for the event and friend lists.
				_response._list_hd_mine = new List<st_hidden_dungeon2>();
				foreach (Dictionary<string, object> dicInfo in lstParse)
				{
					var st_content = new st_hidden_dungeon2();
					st_content.read(dicInfo);
					st_content._e_hidden_dungeon_creation_type = e_HIDDEN_DUNGEON_CREATION_TYPE.USER;
					_response._list_hd_mine.Add(st_content);
				}
			}
			var lstParse_ = json_dic_parse.parse_list("evt_lst", dic);
			if (null != lstParse_ && 0 < lstParse_.Count)
			{
				_response._list_hd_event = new List<st_hidden_dungeon2>();
				foreach (Dictionary<string, object> dicInfo in lstParse_)
				{
					var st_content = new st_hidden_dungeon2();
					st_content.read(dicInfo);
					st_content._e_hidden_dungeon_creation_type = e_HIDDEN_DUNGEON_CREATION_TYPE.EVENT;
					_response._list_hd_event.Add(st_content);
				}
			}
			var lstParse__ = json_dic_parse.parse_list("frnd_lst", dic);
			if (null != lstParse__ && 0 < lstParse__.Count)
			{
				_response._list_hd_friend = new List<st_hidden_dungeon2>();
				foreach (Dictionary<string, object> dicInfo in lstParse__)
				{
					var st_content = new st_hidden_dungeon2();
					st_content.read(dicInfo);
					st_content._e_hidden_dungeon_creation_type = e_HIDDEN_DUNGEON_CREATION_TYPE.FRIEND;
					_response._list_hd_friend.Add(st_content);
				}
			}


		}

		public class request
		{

		}

		public class response
		{
			public List<st_hidden_dungeon2> _list_hd_mine; //나의 히든던전 정보
			public List<st_hidden_dungeon2> _list_hd_event; //이벤트 히든던전 정보
			public List<st_hidden_dungeon2> _list_hd_friend; //친구 히든던전 정보
			public string _error = string.Empty;
		}

		public request _request = null;
		public response _response = null;
	}
	#endregion

	#region packet_hd_info - 히든던전 정보 가져오기
	public class packet_hd_info : packet
	{
		public packet_hd_info() : base("/on_hd_info") { }

		public override byte[] write()
		{
			var _dic = packet.create_request_dic();

			if (string.Empty != _request._hidden_dungeon_id) //친구나이벤트의 경우에는 hid를 보냄 미보내도됨 미터보에서는 안봄
				_dic.Add("hid", _request._hidden_dungeon_id);
			// "ctp" is sent even when "hid" is left out.
			_dic.Add("ctp", _request._e_HIDDEN_DUNGEON_CREATION_TYPE);
			var json = MiniJSON.Json.Serialize(_dic);
			return (new UTF8Encoding()).GetBytes(json);
		}

		public override void read(string _text)
		{
			_response = new response();

			var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
			// Here the error is an object rather than a string. A null _error means success. On
			// failure, nothing is logged and both dungeon fields stay null.
			_response._error = json_dic_parse.parse_ipacket<error_hd_info>("err", dic);
			if (null != _response._error)
			{
				return;
			}

			// "hd" and "info" are parsed from the same reply into separate objects.
			_response._st_hidden_dungeon2 = json_dic_parse.parse_ipacket<st_hidden_dungeon2>("hd", dic);
			_response._st_hidden_dungeon2_info = json_dic_parse.parse_ipacket<st_hidden_dungeon2_info>("info", dic);
		}

		public class request
		{
			public e_HIDDEN_DUNGEON_CREATION_TYPE _e_HIDDEN_DUNGEON_CREATION_TYPE; //지금 어떤 창인지 인지 구분 용 이벤트 히든 던전 정보 받기용
			public string _hidden_dungeon_id = string.Empty; //친구나 이벤트의 경우 히든던전 id 를 보냄
		}

		public class response
		{
			public error_hd_info _error;
			public st_hidden_dungeon2 _st_hidden_dungeon2; //정보
			public st_hidden_dungeon2_info _st_hidden_dungeon2_info; //친구꺼 바로 들어 갈때 정보를 한번 보여주기 위해
		}

		public request _request = null;
		public response _response = null;
	}

	#endregion

	#region packet_hd_start - 히든던전 시작하기
	public class packet_hd_start : packet
	{
		public packet_hd_start() : base("/on_hd_start") { }

		public override byte[] write()
		{
			var _dic = packet.create_request_dic();
			// _request must be set. An empty id leaves only the common request fields in the body.
			if (string.Empty != _request._hidden_dungeon_id)
				_dic.Add("hid", _request._hidden_dungeon_id);
			var json = MiniJSON.Json.Serialize(_dic);
			return (new UTF8Encoding()).GetBytes(json);
		}

		/// <summary>
		/// The response holds the error string, so success is signalled by _error staying
		/// string.Empty, and the dungeon id of the request.
		/// </summary>
		public override void read(string _text)
		{
			_response = new response();
			// The request's id is copied before parsing, so even a failed start reports which
			// dungeon was attempted. This needs _request to still hold the value used in write().
			_response._hidden_dungeon_id = _request._hidden_dungeon_id;

			var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
			_response._error = json_dic_parse.parse_str("err", dic);
			if (string.Empty != _response._error)
			{
				UnityEngine.Debug.LogError("_error:" + _response._error);
				return;
			}
		}

		public class request
		{
			public string _hidden_dungeon_id = string.Empty; //지금 플레이 하는 히든던전 아이디
		}

		public class response
		{
			public string _error = string.Empty;
			public string _hidden_dungeon_id = string.Empty; //시작한 히든던전 아이디
		}

		public request _request = null;
		public response _response = null;
	}

	#endregion

	#region packet_hd_end - 히든던전 종료하기
	public class packet_hd_end : packet
	{
		public packet_hd_end() : base("/on_hd_end") { }

		public override byte[] write()
		{
			// No dungeon id or creation type is sent, unlike the die and continue requests.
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
		}

		public class request
		{

		}

		public class response
		{
			public string _error = string.Empty;

		}

		public request _request = null;
		public response _response = null;
	}
	#endregion

	#region packet_hd_die - 히든던전 때 내가 죽었을때
	public class packet_hd_die : packet
	{
		public packet_hd_die() : base("/on_hd_die") { }

		public override byte[] write()
		{
			var _dic = packet.create_request_dic();
			// Same "hid"/"ctp" shape as packet_hd_info and packet_hd_continue.
			if (string.Empty != _request._hidden_dungeon_id)
				_dic.Add("hid", _request._hidden_dungeon_id);
			_dic.Add("ctp", _request._e_HIDDEN_DUNGEON_CREATION_TYPE);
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
		}

		public class request
		{
			public e_HIDDEN_DUNGEON_CREATION_TYPE _e_HIDDEN_DUNGEON_CREATION_TYPE;
			public string _hidden_dungeon_id = string.Empty; //지금 플레이 하는 히든던전 아이디
		}

		public class response
		{
			public string _error = string.Empty;
		}

		public request _request = null;
		public response _response = null;
	}
	#endregion

	#region packet_hd_continue - 히든던전 이어하기
	public class packet_hd_continue : packet
	{
		public packet_hd_continue() : base("/on_hd_continue") { }

		public override byte[] write()
		{
			var _dic = packet.create_request_dic();
			if (string.Empty != _request._hidden_dungeon_id)
				_dic.Add("hid", _request._hidden_dungeon_id);
			_dic.Add("ctp", _request._e_HIDDEN_DUNGEON_CREATION_TYPE);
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

			// A successful continue returns a player update under "upi". Die and end return
			// nothing beyond the error.
			_response._st_player_update = json_dic_parse.parse_st_player_update("upi", dic);
		}

		public class request
		{
			public e_HIDDEN_DUNGEON_CREATION_TYPE _e_HIDDEN_DUNGEON_CREATION_TYPE;
			public string _hidden_dungeon_id = string.Empty; //지금 플레이 하는 히든던전 아이디
		}

		public class response
		{
			public st_player_update _st_player_update;
			public string _error = string.Empty;
		}

		public request _request = null;
		public response _response = null;
	}
	#endregion

	#region packet_hd_ranking - 히든던전 전체 랭킹 정보 가저오기
	public class packet_hd_ranking : packet
	{
		public packet_hd_ranking() : base("/on_hd_ranking") { }

		public override byte[] write()
		{
			var _dic = packet.create_request_dic();
			// "rwd_ver" is sent only when a version is held locally, so a request with an empty
			// version leaves the key out.
			if (string.Empty != _request._season_reward_table_version)//CDN 관련 해서 보냄
				_dic.Add("rwd_ver", _request._season_reward_table_version); //db에 rwd_tbl에 있는 json파일 읽어서 여기서 적용해 주기

			var json = MiniJSON.Json.Serialize(_dic);
			return (new UTF8Encoding()).GetBytes(json);
		}

		public override void read(string _text)
		{
			// The raw response text is logged in full before parsing.
			UnityEngine.Debug.Log(_text);
			_response = new response();

			var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
			_response._error = json_dic_parse.parse_str("err", dic);
			if (string.Empty != _response._error)
			{
				UnityEngine.Debug.LogError("_error:" + _response._error);
				return;
			}

			// "rwd_tbl" is passed through zlib.parse_and_unzip only when present. Otherwise
			// _season_reward_table_json_str stays string.Empty, meaning no new table came back.
			var str_season_reward_table_json = json_dic_parse.parse_str("rwd_tbl", dic);
			if(string.Empty != str_season_reward_table_json)
				_response._season_reward_table_json_str = zlib.parse_and_unzip(str_season_reward_table_json);//CDN 관련 해서 받은 json 으로 다시 파싱하기

			// Created before "lst" is read, so on success the ranking list is never null, only
			// empty when "lst" is missing or empty.
			_response._st_hidden_dungeon2_rankinfo_list = new List<st_hidden_dungeon2_rankinfo>();
			var lstParse = json_dic_parse.parse_list("lst", dic);
			if (null != lstParse && 0 < lstParse.Count)
			{
				// Ranking rows arrive as JSON arrays, not objects, so each entry is cast to
				// List<object> and passed as a list to st_hidden_dungeon2_rankinfo.read.
				foreach (List<object> dicInfo in lstParse)
				{
					var st_content = new st_hidden_dungeon2_rankinfo();
					st_content.read(dicInfo);
					_response._st_hidden_dungeon2_rankinfo_list.Add(st_content);
				}
			}
		}

		public class request
		{
			public string _season_reward_table_version = string.Empty; //태이블 version 올라가면 받아 조건 넣어 주기
		}

		public class response
		{
			public List<st_hidden_dungeon2_rankinfo> _st_hidden_dungeon2_rankinfo_list;
			public string _season_reward_table_json_str = string.Empty; //클라에서 파싱후 저장해 놓음 다시 요청 안함
			public string _error = string.Empty;
		}

		public request _request = null;
		public response _response = null;
	}

	#endregion





}
