/*
 * Sends an account change request with the target account id, its auth type and an optional
 * selection. It reads back an error string and the existing player data of the account being
 * switched to. write() creates _response and copies the account id and selection into it. read()
 * fills the rest of that same object, so read() must run after write() on the same instance.
 */
using System.Collections.Generic;
using MiniJSON;

namespace FenteRio
{
	
	/// <summary>
	/// 계정 변경.
	/// </summary>
	public class packet_idp_change : packet
	{
		public class request
		{
			public request()
			{
				
			}
			
			public string		_change_accont_id;		// 변경 할 계정 아이디.
			public string		_change_account_type;	// 변경 할 계정 인증 타입.
			public string		_select_type = string.Empty;
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public string			_change_accont_id;		// 변경 할 계정 아이디.
			public st_player		_past_st_player;			// 변경 시도한 계정의 기존 정보.
			public string			_select_type = string.Empty;
			public string			_err = string.Empty;		// 에러.

		} 

		public request			_request;
		public response			_response;
		
		public packet_idp_change() : base("/on_idp_change")
		{
			
		}		

		public override byte[] write()
		{
			var _req_dic																				=	create_request_dic();
			
			_req_dic.Add("acc_id",						_request._change_accont_id);
			_req_dic.Add("acc_type",					_request._change_account_type);
			// The selection is added unless it equals "none". The default string.Empty is not
			// "none", so an untouched request still sends "select" with an empty value.
			if ( "none" != _request._select_type ) {
				_req_dic.Add("select",					_request._select_type);
			}

			_response																					=	new response();
			_response._change_accont_id																	=	_request._change_accont_id;
			
			_response._select_type																		=	_request._select_type;

			string			_json_text																	=	MiniJSON.Json.Serialize(_req_dic);
            UnityEngine.Debug.Log(_json_text);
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
			// When "err" is missing, parse_str returns the string.Empty passed as its fallback.
			// The past player below is read whether or not an error came back.
			_response._err = json_dic_parse.parse_str("err", _json_dic, string.Empty);

			
			// The earlier player data is nested under "past" and read only when that object is
			// non-empty; otherwise _past_st_player stays null.
			var st_player_dic = json_dic_parse.parse_dic("past", _json_dic);
			if ( null != st_player_dic && 0 < st_player_dic.Count ) {
				_response._past_st_player		=	new st_player();
				_response._past_st_player.read(st_player_dic);
			}
		}
	}
}
