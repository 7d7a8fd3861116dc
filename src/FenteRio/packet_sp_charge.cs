/*
 * Sends a bare request and reads back a player update and an event record from the JSON reply.
 */
using System.Collections.Generic;

namespace FenteRio
{
	public class packet_sp_charge : packet
	{
		public class response
		{
			public response()
			{
			
			}
			
			public st_player_update		_st_player_update;		// 갱신된 전투력 정보.
			public st_event_record		_sp_charge_st_event_record;   // 갱신 이벤트 기록 정보.
		} 

		public response		_response;
		
		public packet_sp_charge() : base("/on_sp_charge")
		{
			
		}

		public override byte[] write()
		{
			var 	_req_dic	=	create_request_dic();
			string	_json_text	=	MiniJSON.Json.Serialize(_req_dic);
			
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
			
			_response								=	new response();
			
			// The player update is read from "up", not "upi", and the event record from "uvp".
			// Both are read only after the reply proves to be a non-empty object; otherwise
			// _response stays null.
			_response._st_player_update				=	json_dic_parse.parse_st_player_update("up", _json_dic);			

			_response._sp_charge_st_event_record	=	json_dic_parse.parse_st_event_record("uvp", _json_dic);
		}
	}
}
