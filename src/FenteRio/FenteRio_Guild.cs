/*
 * Builds the requests for creating, disbanding and viewing guilds, applying to one, and listing
 * joinable and other guilds, and parses their replies. Each reader here first creates _response
 * and then reads the "err" string. A non-empty error is logged and ends parsing. Before that, some
 * packets read extra data for particular errors: the "gid" value for "GuildMember" and, in
 * applications, a cooltime object for "Cooltime". Only when "err" is empty are the success fields
 * read: a new guild id, a player update, guild info, an application result or a list of guild
 * search entries. Across these packets, write() adds at most a name and icon, or a guild id with
 * an optional hidden-dungeon flag, to the base dictionary.
 */
using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// 길드 생성
	/// </summary>
	public class packet_guild_create : packet
	{
		public class request
		{
			public request()
			{
				
			}
			
			public string	_name;		// 길드이름.
			public string	_icon_id;	// 아이콘.
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public string			_error = string.Empty;	// 에러코드 [ success=정상, duplicate_serial=닉네임 중복, invalid=정상적이지 않는 값, throw_asset=상품 구매를 하지 못했다, invalid_asset=ASSET 값이 잘못되었다 ].
			public string			_guild_id;	// 생성된 길드 아이디.
			/// <summary>
			/// Set only when "err" is "GuildMember", from the reply's "gid"; otherwise it keeps its
			/// empty default.
			/// </summary>
			public string			_error_guild_id = string.Empty;
			public st_player_update	_st_player_update;		// 갱신 플레이어 정보
		} 

		public request			_request;
		public response			_response;
		
		public packet_guild_create() : base("/on_guild_create")
		{
			
		}		
		

		public override byte[] write()
		{
			// With no request, write() returns null instead of a body.
			if ( null == _request ) {
				return null;
			}

			var _req_dic					=	create_request_dic();
			
			// The guild name and icon id are sent under "nm" and "icon".
			_req_dic.Add("nm",		_request._name);
			_req_dic.Add("icon",		_request._icon_id);

			string		_json_text			=	MiniJSON.Json.Serialize(_req_dic);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
			// _response is created before any check, so callers get an object even when the reply
			// reports an error.
			_response					=	new response();
            var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
			

			// The reply counts as a success only when "err" parses to string.Empty. Strings
			// compare by value, so a null here would not equal string.Empty and would take the
			// error path.
			_response._error							=	json_dic_parse.parse_str("err", _json_dic);
			if ( string.Empty != _response._error ) {
				// A "GuildMember" error also carries a guild id under "gid", which is kept in
				// _error_guild_id before the log and return.
				if ( "GuildMember" == _response._error ) {
					_response._error_guild_id = json_dic_parse.parse_str("gid", _json_dic);
				}
				UnityEngine.Debug.LogError(string.Concat("_error:", _response._error));
				return;
			}
			
			// On success, the created guild's id comes from "guild_id".
			_response._guild_id											=	json_dic_parse.parse_str("guild_id", _json_dic);			

			object _ret;
			// The player update here sits under "up", not the "upi" used by other packets, and is
			// read only when that object has at least one key.
			if ( _json_dic.TryGetValue("up", out _ret) ) {
				var _row_dic_2	=	(System.Collections.Generic.Dictionary<string, object>)_ret;
				if ( 0 < _row_dic_2.Count) {
					_response._st_player_update	=	new st_player_update();
					_response._st_player_update.read(_row_dic_2);
				}
			}
		}
	}

	/// <summary>
	/// 길드 해체
	/// </summary>
	public class packet_guild_breakup : packet
	{
		public class request
		{
			public request()
			{
				
			}
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public string			_error = string.Empty;// 에러코드 [ success=정상, duplicate_serial=닉네임 중복, invalid=정상적이지 않는 값, throw_asset=상품 구매를 하지 못했다, invalid_asset=ASSET 값이 잘못되었다 ].
		} 

		public request			_request;
		public response			_response;
		
		public packet_guild_breakup() : base("/on_guild_breakup") 
		{
			
		}		
		

		public override byte[] write()		
		{
			// Disbanding sends only the base request dictionary.
			var _req_dic					=	create_request_dic();
			string		_json_text			=	MiniJSON.Json.Serialize(_req_dic);
			
			return new System.Text.UTF8Encoding().GetBytes(_json_text);
		}
		
		public override void read(string _text)
		{
			_response											=	new response();

            var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
		

			// On success nothing else is read, so an empty _error is the whole result.
			_response._error									=	json_dic_parse.parse_str("err", _json_dic);
			if ( string.Empty != _response._error ) {
				UnityEngine.Debug.LogError(string.Concat("_error:", _response._error));
				return;
			}
		}
	}

	/// <summary>
	/// 길드 정보
	/// </summary>
	public class packet_guild_info : packet
	{
		public class request
		{
			public request()
			{
				
			}
			
			public string	_guild_id;	// 길드아이디.
			public bool		_b_get_hidden_dungeon_req_cnt; // 히든 던젼 비경 요청 갯수`받기.
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public string			_error = string.Empty;	// 에러코드 [ success=정상, duplicate_serial=닉네임 중복, invalid=정상적이지 않는 값, throw_asset=상품 구매를 하지 못했다, invalid_asset=ASSET 값이 잘못되었다 ].
			public st_guild			_st_guild;  // 길드 정보.
		} 

		public request			_request;
		public response			_response;
		
		public packet_guild_info() : base("/on_guild_info")	
		{
			
		}		
		

		public override byte[] write()
		{
			var _req_dic						=	create_request_dic();
			// _request must be set before this call, because its guild id is read directly and
			// sent under "gid".
			_req_dic.Add("gid",		_request._guild_id);

			// The hidden-dungeon flag is sent only when true, as "hd_req": 1; when false the key
			// is left out entirely rather than sent as 0.
			if ( true == _request._b_get_hidden_dungeon_req_cnt ) {
				_req_dic.Add("hd_req",		1);
			}

			string		_json_text				=	MiniJSON.Json.Serialize(_req_dic);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
			_response												=	new response();
			
            var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
		

			// Same "err" check as guild creation; on error, _st_guild stays null.
			_response._error										=	json_dic_parse.parse_str("err", _json_dic);
			if ( string.Empty != _response._error ) {
				UnityEngine.Debug.LogError(string.Concat("_error:", _response._error));
				return;
			}

			_response._st_guild										=	new st_guild();
			// The whole reply object is passed to st_guild.read(), not an entry under a key.
			_response._st_guild.read(_json_dic);
		}
	}

	/// <summary>
	/// 길드 가입 요청
	/// </summary>
	public class packet_guild_application : packet
	{
		public class request
		{
			public request()
			{
				
			}
			
			public string	_guild_id;	// 길드아이디.
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public string						_error = string.Empty;	// 에러코드 [ success=정상, duplicate_serial=닉네임 중복, invalid=정상적이지 않는 값, throw_asset=상품 구매를 하지 못했다, invalid_asset=ASSET 값이 잘못되었다 ].
			public string						_error_guild_id = string.Empty;
			public st_guild_cooltime			_st_guild_cooltime;

			public string						_ret = string.Empty;
			public string						_guild_id = string.Empty;
		} 

		public request			_request;
		public response			_response;
		
		public packet_guild_application() : base("/on_guild_application")	
		{
			
		}		
		

		public override byte[] write()
		{
			var _req_dic							=	create_request_dic();
			// _request must be set before this call; the target guild id is sent under "gid".
			_req_dic.Add("gid",			_request._guild_id);
			
			string		_json_text					=	MiniJSON.Json.Serialize(_req_dic);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
			_response								=	new response();
			
            var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
		

			_response._error						=	json_dic_parse.parse_str("err", _json_dic);
			if ( string.Empty != _response._error ) {
				if ( "GuildMember" == _response._error ) {
					_response._error_guild_id = json_dic_parse.parse_str("gid", _json_dic);
				}

				// A "Cooltime" error also carries a "cooltime" object, read into
				// _st_guild_cooltime before the common log and return; the two error checks are
				// separate ifs.
				if (  "Cooltime" == _response._error ) {
					var _cooltime_dic = json_dic_parse.parse_dic("cooltime", _json_dic);
					_response._st_guild_cooltime			=	new st_guild_cooltime();
					_response._st_guild_cooltime.read(_cooltime_dic);
				}

				UnityEngine.Debug.LogError(string.Concat("_error:", _response._error));
				return;
			}

			
			// On success the reply's "ret" and "gid" are kept as strings, while _error_guild_id
			// and _st_guild_cooltime keep their defaults.
			_response._ret											=	json_dic_parse.parse_str("ret", _json_dic);
			_response._guild_id										=	json_dic_parse.parse_str("gid", _json_dic);
		}
	}

	/// <summary>
	/// 가입 할 수 있는 길드 목록 요청
	/// </summary>
	public class packet_guild_joinable_list : packet
	{
		public class request
		{
			public request()
			{
				
			}
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public string						_error = string.Empty;	// 에러코드 [ success=정상, duplicate_serial=닉네임 중복, invalid=정상적이지 않는 값, throw_asset=상품 구매를 하지 못했다, invalid_asset=ASSET 값이 잘못되었다 ].
			public string						_error_guild_id = string.Empty;
			
			public List<st_guild_search_info>	_st_guild_search_info_list;
		} 

		public request			_request;
		public response			_response;
		
		public packet_guild_joinable_list() : base("/on_guild_joinable_list")
		{
			
		}		
		

		public override byte[] write()
		{
			var _req_dic													=	create_request_dic();
			// The list request sends only the base dictionary, serialized and encoded in one step.
			return new System.Text.UTF8Encoding().GetBytes( MiniJSON.Json.Serialize(_req_dic) );
		}
		
		public override void read(string _text)
		{
			_response														=	new response();
			
            var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
		

			_response._error												=	json_dic_parse.parse_str("err", _json_dic);
			if ( string.Empty != _response._error ) {
				if ( "GuildMember" == _response._error ) {
					_response._error_guild_id = json_dic_parse.parse_str("gid", _json_dic);
				}
				UnityEngine.Debug.LogError(string.Concat("_error:", _response._error));
				return;
			}
			
			// Each "out" element is itself a JSON array, cast to List<object> and passed as a list
			// to st_guild_search_info.read(). An absent or empty list leaves the result list null.
			var _out_guils_dic = json_dic_parse.parse_list("out", _json_dic);
			if ( null != _out_guils_dic && _out_guils_dic.Count > 0 ) {
				_response._st_guild_search_info_list										=	new List<st_guild_search_info>();
				foreach ( var value in _out_guils_dic ) {
					var st_guild_search_info	=	new st_guild_search_info();
					st_guild_search_info.read( (List<object>)value );
					_response._st_guild_search_info_list.Add(st_guild_search_info);
				}				
			}
		}
	}

	/// <summary>
	/// 다른 길드 목록 요청
	/// </summary>
	public class packet_guild_other_guild_list : packet
	{
		public class request
		{
			public request()
			{
				
			}
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public string						_error = string.Empty;	// 에러코드 [ success=정상, duplicate_serial=닉네임 중복, invalid=정상적이지 않는 값, throw_asset=상품 구매를 하지 못했다, invalid_asset=ASSET 값이 잘못되었다 ].
			
			public List<st_guild_search_info>	_st_guild_search_info_list;
		} 

		public request			_request;
		public response			_response;
		
		public packet_guild_other_guild_list() : base("/on_guild_other_guild_list")
		{
			
		}		
		

		public override byte[] write()
		{
			var _req_dic													=	create_request_dic();
			return new System.Text.UTF8Encoding().GetBytes( MiniJSON.Json.Serialize(_req_dic) );
		}
		
		public override void read(string _text)
		{
			_response														=	new response();
			
            var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
		

			_response._error												=	json_dic_parse.parse_str("err", _json_dic);
			if ( string.Empty != _response._error ) {
				UnityEngine.Debug.LogError(string.Concat("_error:", _response._error));
				return;
			}
			
			// Same list handling as the joinable-guild list, but with no "GuildMember" branch and
			// no _error_guild_id field.
			var _out_guils_dic = json_dic_parse.parse_list("out", _json_dic);
			if ( null != _out_guils_dic && _out_guils_dic.Count > 0 ) {
				_response._st_guild_search_info_list										=	new List<st_guild_search_info>();
				foreach ( var value in _out_guils_dic ) {
					var st_guild_search_info	=	new st_guild_search_info();
					st_guild_search_info.read( (List<object>)value );
					_response._st_guild_search_info_list.Add(st_guild_search_info);
				}				
			}
		}
	}
}
