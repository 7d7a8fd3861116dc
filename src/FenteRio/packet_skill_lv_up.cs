/*
 * Requests a level-up for one skill of one avatar and reads back the updated coins, player data
 * and changed skills. write() needs _request set beforehand. read() creates _response only after a
 * non-empty JSON object arrives, so an empty reply leaves it null.
 */
using System.Collections.Generic;

namespace FenteRio
{
	public class packet_skill_lv_up : packet
	{
		public class request
		{
			public request()
			{
			
			}

			public uint					_skill_index;		// 습득할 스킬 인덱스.
			public uint					_avatar_index;		// 습득할 스킬 아바타 인덱스.			
		} 

		public class response
		{
			public response()
			{
			
			}
			
			public st_game_coin			_update_st_game_coin;		// 갱신 골드 정보.
			public st_player_update		_update_st_player_update;	// 갱신되는 플레이어 정보.
			public List<st_skill>		_update_st_skill_list;		// 갱신되는 스킬 정보.
		} 

		public request		_request;
		public response		_response;
		
		public packet_skill_lv_up() : base("/on_skill_lv_up")
		{
			
		}

		public override byte[] write()
		{
			var _req_dic							=	create_request_dic();
			
			// Both indices are sent as uint, under "idx" and "ava_idx".
			_req_dic.Add("idx",				_request._skill_index);
			_req_dic.Add("ava_idx",			_request._avatar_index);
			
			string	_json_text						=	MiniJSON.Json.Serialize(_req_dic);
			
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
			
			_response										=	new response();

			// Coins come from "upgc" and the player update from "upi", both through
			// json_dic_parse.
			_response._update_st_game_coin					=	json_dic_parse.parse_st_game_coin("upgc", _json_dic);			

			_response._update_st_player_update				=	json_dic_parse.parse_st_player_update("upi", _json_dic);

			// Each "upsi" row is cast to a dictionary and read into a new st_skill in reply order;
			// an absent or empty list leaves _update_st_skill_list null.
			var st_skill_list_dic = json_dic_parse.parse_list("upsi", _json_dic);
			if ( null != st_skill_list_dic && 0 < st_skill_list_dic.Count ) {
				
				_response._update_st_skill_list			=	new List<st_skill>();
				
				foreach ( var _row_dic in st_skill_list_dic) {
					var st_skill = new st_skill();
					st_skill.read( (Dictionary<string, object>)_row_dic);
					_response._update_st_skill_list.Add(st_skill);
				}
			}
		}
	}
}
