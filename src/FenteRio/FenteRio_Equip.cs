/*
 * Builds the requests for item enchanting and equipment evolution on a given avatar and parses
 * their replies. write() adds the avatar id, plus the material item ids for enchanting. It then
 * creates _response seeded with that id, logs the JSON and returns it as UTF-8 bytes. read() fills
 * that same _response, so it must follow write() on the same instance. Both readers take consume
 * items from "ucii" and the player update from "upi". The enchant reader also takes a message, the
 * new enchant step and a list of per-item results, and the evolution reader takes the next
 * equipment index.
 */
using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// 아이템 인챈트
	/// </summary>
	public class packet_item_enchant : packet
	{
		public class request
		{
			public request()
			{
				
			}
			
			public string		_avatar_id;	// 대상 아바타 인덱스.
			public List<string>	_material_item_id_list; 		// 재료 아이템 인덱스.
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public string 							_avatar_id;  // 대상 아바타 인덱스.
			public string 							_msg;  // 에러 메시지.
			public List<st_item_enchant_result>		_st_item_enchant_result_list; // 인챈트 결과 리스트.
			public List<st_consume_item>			_update_st_consume_item_list;   // 아이템 기존 정보.
			public st_player_update					_st_player_update;			// 플레이어 갱신.
			public uint								_update_enchant_step;   // 인챈트 단계

		} 

		public request			_request;
		public response			_response;
		
		public packet_item_enchant() : base("/on_item_enchant")
		{
			
		}		
		

		public override byte[] write()
		{
			var _req_dic						=	create_request_dic();
			
			_req_dic.Add("ava_id",				_request._avatar_id);
			// The material ids are passed as a List<string>, which MiniJSON writes out as a JSON
			// array of strings.
			_req_dic.Add("material_item_ids",			_request._material_item_id_list);

			_response							=	new response();
			_response._avatar_id				=	_request._avatar_id;

			string	_json_text					=	MiniJSON.Json.Serialize(_req_dic);
			UnityEngine.Debug.Log(_json_text);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
			if ( string.IsNullOrEmpty(_text) ) {
				return;
			}
			

             var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom (_text);
			
			// An object with zero keys stops parsing, leaving only the avatar id that write() set.
			if ( _json_dic.Count <= 0 ) {
				return;
			}
			

			// When "msg" is missing, parse_str returns the string.Empty passed as its fallback.
			_response._msg		=	json_dic_parse.parse_str("msg", _json_dic, string.Empty);


			_response._update_st_consume_item_list = json_dic_parse.parse_st_consume_item_list("ucii", _json_dic);

			_response._st_player_update				=	json_dic_parse.parse_st_player_update("upi", _json_dic);

			// The new enchant step is read from "echt_step" as an unsigned integer.
			_response._update_enchant_step			=	json_dic_parse.parse_uint("echt_step", _json_dic);
			
			// Each "lst" element is cast to a string-keyed dictionary and read into its own result
			// object in reply order; an absent or empty list leaves the result list null rather
			// than empty.
			var st_item_enchant_result_dic = json_dic_parse.parse_list("lst", _json_dic);

			if ( null != st_item_enchant_result_dic && 0 < st_item_enchant_result_dic.Count ) {

				_response._st_item_enchant_result_list		=	new List<st_item_enchant_result>();

				foreach ( var _row_dic in st_item_enchant_result_dic) {
					var st_item_enchant_result = new st_item_enchant_result();
					st_item_enchant_result.read( (Dictionary<string, object>)_row_dic);
					_response._st_item_enchant_result_list.Add(st_item_enchant_result);
				}
			}
		}
	}

	/// <summary>
	/// 장비 진화
	/// </summary>
	public class packet_item_evolution : packet
	{
		public class request
		{
			public request()
			{
				
			}
			
			public string		_avatar_id; // 진화할 장비 아바타 인덱스.
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public string 						_avatar_id;  // 대상 아바타 인덱스.

			public List<st_consume_item>			_update_st_consume_item_list;   		// 아이템 기존 정보.
			public st_player_update					_st_player_update;			// 플레이어 갱신.
			public uint								_next_weapon_index; 	// 진화 다음 장비 인덱스.
		} 

		public request			_request;
		public response			_response;
		
		public packet_item_evolution() : base("/on_item_evolution")
		{
			
		}		
		


		public override byte[] write()
		{
			var _req_dic						=	create_request_dic();
			
			_req_dic.Add("ava_id",				_request._avatar_id);
			

			_response							=	new response();
			_response._avatar_id				=	_request._avatar_id;

			string	_json_text					=	MiniJSON.Json.Serialize(_req_dic);
			UnityEngine.Debug.Log(_json_text);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
			if ( string.IsNullOrEmpty(_text) ) {
				return;
			}
			
            var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
			// A null or empty object stops parsing, leaving only the avatar id that write() set.
			if ( null == _json_dic || _json_dic.Count <= 0 ) {
				return;
			}
			

			_response._update_st_consume_item_list		=	json_dic_parse.parse_st_consume_item_list("ucii", _json_dic);


			_response._st_player_update					=	json_dic_parse.parse_st_player_update("upi", _json_dic);

			
			// The index of the equipment after evolution comes from "next_idx".
			_response._next_weapon_index				=	json_dic_parse.parse_uint("next_idx", _json_dic);
		}
	}
}
