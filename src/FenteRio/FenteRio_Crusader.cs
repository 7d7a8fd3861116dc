/*
 * Builds the requests for the crusader reward, stage info, matching, progress update and degrade
 * calls. Each write() here starts from create_request_dic() and serializes it to UTF-8 JSON.
 * Matching adds the chosen difficulty, and update adds the avatar status list. The reward, info
 * and matching readers create _response themselves and return early on empty text or an empty
 * object, which leaves _response null. The update reader only logs the reply, and the degrade
 * reader ignores it.
 */
using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// 전사의 증표 보상 받기.
	/// </summary> 
	public class packet_crusader_get_reward : packet
	{
		public class response
		{
			public response()
			{
				
			}
			
			public st_reward				_st_reward;
		} 

		public response			_response;
		
		public packet_crusader_get_reward() : base("/on_crusader_get_reward")
		{
			
		}		

		public override byte[] write()
		{
			// No request fields are sent; the body holds only what create_request_dic() supplies.
			var _req_dic	=	create_request_dic();
			string			_json_text	=	MiniJSON.Json.Serialize(_req_dic);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
			if ( string.IsNullOrEmpty(_text) ) {
				return;
			}
			
            var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
			if ( null == _json_dic || _json_dic.Count <= 0 ) {
				return;
			}
			
			// _response is created only after the reply passes both checks, so callers see null
			// when the reply is empty or has no keys.
			_response				=	new response();
			
			// The granted reward is read from the nested "apply_reward" entry.
			_response._st_reward	=	json_dic_parse.parse_st_reward("apply_reward", _json_dic);			
		}
	}

	/// <summary>
	/// 전사의 증표 현재 스테이지 정보 읽어오기.
	/// </summary> 
	public class packet_crusader_info_select : packet
	{
		public class response
		{
			public response()
			{
				
			}
			
			public st_crusader			_st_crusader;
		} 

		public response			_response;
		
		public packet_crusader_info_select() : base("/on_crusader_info_select")
		{
			
		}		
		public override byte[] write()
		{
			var _req_dic	=	create_request_dic();
			string			_json_text	=	MiniJSON.Json.Serialize(_req_dic);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
			if ( string.IsNullOrEmpty(_text) ) {
				return;
			}
			
            var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
			if ( null == _json_dic || _json_dic.Count <= 0 ) {
				return;
			}
			
			_response				=	new response();
			
			// The whole top-level reply is passed to st_crusader.read(), so in this reply the
			// crusader fields sit at the top level rather than under a key.
			_response._st_crusader	=	new st_crusader();
			_response._st_crusader.read(_json_dic);
		}
	}

	/// <summary>
	/// 전사의 증표 매칭 정보 가저오기.
	/// </summary>
	public class packet_crusader_matching : packet
	{
		public class request
		{
			public request()
			{
				
			}
			
			public int 					_level_of_difficulty; // 선택된 난이도.
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public int 				_level_of_difficulty; // 선택된 난이도.
			public st_player_update	_st_player_update;
			public st_crusader		_st_crusader;
		} 

		public request			_request;
		public response			_response;
		
		public packet_crusader_matching() : base("/on_crusader_matching")
		{
			
		}		

		public override byte[] write()
		{
			// _request must be set before this call, because its difficulty is read directly and
			// sent under "lod".
			var _req_dic	=	create_request_dic();
			
			_req_dic.Add("lod",			_request._level_of_difficulty);

			string			_json_text	=	MiniJSON.Json.Serialize(_req_dic);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
			if ( string.IsNullOrEmpty(_text) ) {
				return;
			}
			
            var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
			if ( null == _json_dic || _json_dic.Count <= 0 ) {
				return;
			}
			
			_response				=	new response();

			_response._st_player_update		=	json_dic_parse.parse_st_player_update("upi", _json_dic);
			
			// Here, unlike info_select, the crusader data is nested under "crusader" and read only
			// when that object is non-empty; otherwise _st_crusader stays null.
			var st_crusader_dic = json_dic_parse.parse_dic("crusader", _json_dic);
			if ( null != st_crusader_dic && 0 < st_crusader_dic.Count ) {
				
				_response._st_crusader		=	new st_crusader();
				_response._st_crusader.read(st_crusader_dic);
			}			
		}
	}

	/// <summary>
	/// 전사의 증표 진행상황 업데이트.
	/// </summary>
	public class packet_crusader_update : packet
	{
		public class request
		{
			public request()
			{
				
			}
			
			public st_avatar_status_list	_st_avatar_status_list;
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public st_avatar_status_list	_st_avatar_status_list;
		} 

		public request			_request;
		public response			_response;
		
		public packet_crusader_update() : base("/on_crusader_update")
		{
			
		}		

		public override byte[] write()
		{
			var _req_dic	=	create_request_dic();
			

			// When the status list is missing, the error is logged but a body is still returned,
			// without "um", and _response is not created.
			if ( null == _request._st_avatar_status_list) {
				UnityEngine.Debug.LogError("_request._st_avatar_status_list is Null !!!");
			} else {
				// The status list serializes itself through its own write(), and the value it
				// returns is nested under "um".
				_req_dic.Add("um",		_request._st_avatar_status_list.write());
				
				_response							=	new response();
				// The response keeps the request's status list, because read() takes nothing from
				// the reply.
				_response._st_avatar_status_list	=	_request._st_avatar_status_list;
			}


			string			_json_text	=	MiniJSON.Json.Serialize(_req_dic);
			UnityEngine.Debug.Log(_json_text);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
			// The reply is only logged to the Unity console; _response keeps what write() set.
			UnityEngine.Debug.Log(_text);
		}
	}

	/// <summary>
	/// Sends only the base request dictionary, logs it, and does nothing with the reply text.
	/// </summary>
	public class packet_crusader_degrade : packet
	{
		public packet_crusader_degrade() : base("/on_crusader_degrade")
		{
			
		}		

		public override byte[] write()
		{
			var _req_dic	=	create_request_dic();
			string			_json_text	=	MiniJSON.Json.Serialize(_req_dic);
			UnityEngine.Debug.Log(_json_text);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
		}
	}
}
