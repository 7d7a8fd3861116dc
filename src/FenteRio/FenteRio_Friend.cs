/*
 * Builds the requests for finding a buddy by name, loading attendance info and claiming an
 * attendance reward, and reads their replies. The buddy search sends a name and reads the whole
 * reply object as one st_buddy, writing into the _response that write() created. Attendance info
 * sends a group number and stores the reply as the text returned by zlib.parse_and_unzip, without
 * parsing it as JSON. The attend call sends year, month, day and a VIP flag. It reads back the
 * day, two reward flags sent as numbers, a player update and a list of created contents.
 */
using System.Collections.Generic;

namespace FenteRio
{

	/// <summary>
	/// 친구 검색
	/// </summary> 
	public class packet_buddy_find : packet
	{
		public class request
		{
			public request()
			{
				
			}
			
			public string _name;			// 용사명. 
		} 

		public class response
		{
			public response()
			{
				
			}

			public st_buddy			_find_st_buddy;
			public List<st_buddy>	_find_st_buddy_list;
		} 

		public request			_request;
		public response			_response;
		
		public packet_buddy_find() : base("/on_buddy_find")
		{
			
		}		


		public override byte[] write()
		{
			var _req_dic					=	create_request_dic();

			_req_dic.Add("name",	_request._name);

			// The response is created before sending, and read() writes into it, so read() depends
			// on write() having run first.
			_response						=	new response();

			string	_json_text				=	MiniJSON.Json.Serialize(_req_dic);
			UnityEngine.Debug.Log(_json_text);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
			if ( string.IsNullOrEmpty(_text) ) {
				return;
			}
			
            var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom (_text);
			// An object with no keys leaves _find_st_buddy null.
			if ( _json_dic.Count <= 0 ) {
				return;
			}
			
			_response._find_st_buddy				=	new st_buddy();
			// The top-level reply object itself is read as the found buddy rather than an entry
			// under a key.
			_response._find_st_buddy.read(_json_dic);
		}
	}

	public class packet_attend_info_select : packet
	{
		public class request
		{
			public request()
			{
				
			}
			
			public uint	_group_num;		// 출석부 그룹번호.
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public string	_basis_info_json_str;		// 출석부 정보.
		} 

		public request			_request;
		public response			_response;
		
		public packet_attend_info_select() : base("/on_attend_info_select")
		{
			
		}		
		
		public override byte[] write()
		{
			// With no request, write() returns null instead of a body.
			if ( null == _request ) {
				return null;
			}

			var _req_dic									=	create_request_dic();
			
			// The attendance group number is sent as a uint under "g".
			_req_dic.Add("g",			_request._group_num);

			string				_json_text					=	MiniJSON.Json.Serialize(_req_dic);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
			if ( string.IsNullOrEmpty(_text) ) {
				return;
			}			
			
			_response													=	new response();
			// The reply text goes through zlib.parse_and_unzip, and the resulting string is stored
			// as it is, without JSON parsing here.
			_response._basis_info_json_str								=	zlib.parse_and_unzip(_text);
		}
	}

	public class packet_attend : packet
	{
		public class request
		{
			public request()
			{
				
			}
			
			public uint	_year;				// 년
			public uint	_month;				// 월
			public uint	_day;				// 일
			public bool	_get_vip_bonus_reward;	// VIP 보너스 보상 받기.
		} 
		
		public class response
		{
			public response()
			{
				
			}
			
			public uint								_day;			// 출석부 일차.
			public bool								_get_reward_normal;	// 기본 보상 받음.
			public bool								_get_reward_vip;	// vip 보상 받음.
			
			public List<st_content_create>			_st_content_create_list;				// 컨텐츠 항목
			public st_player_update					_st_player_update;						// 플레이어 정보
		} 

		public request			_request;
		public response			_response;
		
		public packet_attend() : base("/on_attend")
		{
			
		}		
		

		public override byte[] write()
		{
			if ( null == _request ) {
				return null;
			}
			
			var _req_dic					=	create_request_dic();

			_req_dic.Add("y",		_request._year);
			_req_dic.Add("m",		_request._month);
			_req_dic.Add("d",		_request._day);
			// The VIP bonus choice is sent as 1 or 0, not as a JSON boolean.
			_req_dic.Add("vip",		_request._get_vip_bonus_reward ? 1 : 0 );
			
			string				_json_text	=	MiniJSON.Json.Serialize(_req_dic);
			
			return new System.Text.UTF8Encoding().GetBytes( _json_text );
		}
		
		public override void read(string _text)
		{
			// _response is created before parsing, so it exists even when the reply holds none of
			// the expected keys.
			_response = new response();
			var _json_dic =  (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            _response._day				=	json_dic_parse.parse_uint("d", _json_dic);

			uint _n, _v;
			_n				=	json_dic_parse.parse_uint("n", _json_dic);
			_v				=	json_dic_parse.parse_uint("v", _json_dic);

			// Only the exact value 1 counts as received. For example, "n" = 1 and "v" = 0 mark the
			// normal reward received and the VIP reward not; a value of 2 would also read as
			// false.
			_response._get_reward_normal	=	1 == _n ? true : false;
			_response._get_reward_vip		=	1 == _v ? true : false;

			object _ret;
			// The player update is read by hand from "upi". A present value is cast to a
			// dictionary and read only if it has at least one key; a missing key leaves
			// _st_player_update null.
			if ( _json_dic.TryGetValue("upi", out _ret) ) {
				var _row_dic_23	=	(System.Collections.Generic.Dictionary<string, object>)_ret;
				if ( 0 < _row_dic_23.Count) {
					_response._st_player_update	=	new st_player_update();
					_response._st_player_update.read(_row_dic_23);
				}
			}
			
			// Each "ccl" row is cast to a dictionary and read into a new st_content_create in
			// reply order; an absent or empty list leaves the list null.
			var st_content_create_dic = json_dic_parse.parse_list("ccl", _json_dic);
			if ( null != st_content_create_dic && 0 < st_content_create_dic.Count ) {
				_response._st_content_create_list			=	new List<st_content_create>();
				foreach ( var _row_dic in st_content_create_dic) {
					var st_content_create = new st_content_create();
					st_content_create.read( (Dictionary<string, object>)_row_dic);
					_response._st_content_create_list.Add(st_content_create);
				}
			}
		}
	}
}
