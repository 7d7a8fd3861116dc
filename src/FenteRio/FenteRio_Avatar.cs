/*
 * Builds the request bodies for avatar evolution, item mixing and avatar locking, and reads the
 * JSON replies for the first two. Each write() starts from create_request_dic(), adds the request
 * fields, serializes with MiniJSON and returns UTF-8 bytes. write() also creates _response and
 * copies the request's identifying fields into it. read() fills that existing _response instead of
 * making a new one, so read() must run after write() on the same instance. Reply data comes
 * through the json_dic_parse helpers under short keys such as "upi", "ucii" and "mission".
 */
using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// 아바타 진화.
	/// </summary>
	public class packet_avatar_evolution : packet
	{
		public class request
		{
			public request()
			{
				
			}
			
			public string			_avatar_id_target;	// 진화할 아바타 인덱스.
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public string			_avatar_id_target;			// 진화할 아바타 인덱스.
			public uint				_evo_ava_idx;				// 진화 된 아바타 인덱스.
			public st_player_update	_st_player_update;			// 플레이어 갱신.
			public List<st_consume_item>	_update_st_consume_item;	// 갱신된 소모 아이템 정보.
			public st_mission_prog_info	_st_mission_prog_info;	// 임무 진행 정보 리스트.
		} 

		public request			_request;
		public response			_response;
		
		public packet_avatar_evolution() : base("/on_avatar_evolution2")
		{
			
		}		

		public override byte[] write()
		{
			// With no request, write() returns null instead of a body, and _response is not
			// created.
			if ( null == _request) {
				return null;
			}
			
			var _req_dic = create_request_dic();
			
			_req_dic.Add("ava_id",			_request._avatar_id_target);
			
			// The response is created here, before any reply arrives, and seeded with the target
			// id because read() never parses that id from the reply.
			_response					=	new response();
			_response._avatar_id_target	=	_request._avatar_id_target;
			
			string			_json_text	=	MiniJSON.Json.Serialize(_req_dic);
			
			// GetBytes returns only the encoded JSON text, with no byte order mark in front.
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
			// Null or empty reply text leaves _response holding only the target id set by write().
			if ( string.IsNullOrEmpty(_text) ) {
				return;
			}
			
             // The reply's top level is cast to a string-keyed dictionary, so a non-null top level
             // that is not a JSON object throws InvalidCastException here.
             var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
		
			_response._evo_ava_idx = json_dic_parse.parse_uint("evo_ava_idx", _json_dic);
			
			var st_mission_prog_info_dic = json_dic_parse.parse_list("mission", _json_dic);
			// The mission block is built only when "mission" gives a non-empty list; otherwise
			// _st_mission_prog_info stays null, so callers must check it before use.
			if (null != st_mission_prog_info_dic && 0 < st_mission_prog_info_dic.Count ) {
				_response._st_mission_prog_info = new st_mission_prog_info();
				_response._st_mission_prog_info.read(st_mission_prog_info_dic);
			}

            // What the consume-item list and the player update hold when "ucii" or "upi" is absent
            // is decided by json_dic_parse.
            _response._update_st_consume_item = json_dic_parse.parse_st_consume_item_list("ucii", _json_dic);

            _response._st_player_update = json_dic_parse.parse_st_player_update("upi", _json_dic);
		}
	} 
	
	/// <summary>
	/// 아이템 조합
	/// </summary>
	public class packet_item_mix : packet
	{
		public class request
		{
			public request()
			{
				
			}
			
			public uint	_target_consume_item_info_id;	// 조합할 아이템 대상 인덱스.
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public uint	_target_consume_item_info_id;		// 조합 대상 타겟 아이템 인덱스.
			public List<st_consume_item>	_update_st_consume_item;	// 갱신된 소모 아이템 정보.
			public st_player_update	_st_player_update;					// 플레이어 갱신.
			public st_mission_prog_info	_st_mission_prog_info;		// 임무 진행 정보 리스트.
		} 

		public request			_request;
		public response			_response;
		
		public packet_item_mix() : base("/on_item_mix")
		{
			
		}		
		
		public override byte[] write()
		{
			if ( null == _request) {
				return null;
			}
			
			var _req_dic = create_request_dic();
			
			// The target id is sent as a uint under "target_consume_idx" and copied into the fresh
			// _response so that it is still there after read().
			_req_dic.Add("target_consume_idx",			_request._target_consume_item_info_id);
			
			_response						=	new response();
			_response._target_consume_item_info_id	=	_request._target_consume_item_info_id;
			
			string			_json_text	=	MiniJSON.Json.Serialize(_req_dic);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
             // Empty text leaves only the target id copied in write(), as in the other readers here.
             if ( string.IsNullOrEmpty(_text) ) {
                 return;
             }
             var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
		
			// A null result or an object with no keys stops parsing, leaving every response field
			// except the target id unset.
			if ( null == _json_dic || _json_dic.Count <= 0 ) {
				return;
			}
			// Logs the number of top-level keys in the reply to the Unity console.
			UnityEngine.Debug.Log( _json_dic.Count);
			// 갱신된 소모 아이템 정보.
			_response._update_st_consume_item		=	json_dic_parse.parse_st_consume_item_list("ucii", _json_dic);			

			// 갱신된 플레이어 정보.
			_response._st_player_update				=	json_dic_parse.parse_st_player_update("upi", _json_dic);
			
			// As in avatar evolution, the mission block is kept only for a non-empty "mission"
			// list.
			var st_mission_prog_info_dic = json_dic_parse.parse_list("mission", _json_dic);
			if (null != st_mission_prog_info_dic && 0 < st_mission_prog_info_dic.Count ) {
				_response._st_mission_prog_info = new st_mission_prog_info();
				_response._st_mission_prog_info.read(st_mission_prog_info_dic);
			}			
		}
	}
	
	/// <summary>
	/// 아바타 잠금.
	/// </summary>
	public class packet_avatar_lock : packet
	{
		public class request
		{
			public request()
			{
				
			}
			
			public string	_avatar_id;	// 대상 아바타 인덱스.
			public bool		_b_lock;	// 대상 아바타 잠금여부.
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public string	_avatar_id;	// 대상 아바타 인덱스.
			public bool		_b_lock;	// 대상 아바타 잠금여부.
		} 

		public request			_request;
		public response			_response;
		
		public packet_avatar_lock() : base("/on_avatar_lock")
		{
			
		}		
		

		public override byte[] write()
		{
			if ( null == _request) {
				return null;
			}
			
			var _req_dic = create_request_dic();
			
			_req_dic.Add("ava_id",			_request._avatar_id);
			// The lock flag is sent as a number, not a JSON boolean: true becomes 1 and false
			// becomes 0.
			_req_dic.Add("lock",			_request._b_lock ? 1 : 0);
			
			// read() parses nothing from the reply, so the id and flag copied here from the
			// request are all the response holds.
			_response				=	new response();
			_response._avatar_id	=	_request._avatar_id;
			_response._b_lock		=	_request._b_lock;
			
			string			_json_text	=	MiniJSON.Json.Serialize(_req_dic);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
		}
	}
}
