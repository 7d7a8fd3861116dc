/*
 * Sends a bead id to the "/on_attr_bead_use" endpoint and reads the JSON reply into a new response
 * holding created contents, a player update and an updated consumable item list. write expects
 * _request to be set. read replaces _response only when the reply parses to a non-empty JSON
 * object.
 */
namespace FenteRio
{
	using System.Collections.Generic;
	using System.Text;
	using UnityEngine;
	using MiniJSON;
	
	public class packet_attr_bead_use : packet
	{
		public request _request ;
		public response _response ;
		
		public packet_attr_bead_use() : base("/on_attr_bead_use")
		{
		}
		
		public override byte[] write()
		{
			var _dic = packet.create_request_dic();
			// The id goes out under "bead_id", next to whatever create_request_dic already put in
			// the dictionary.
			_dic.Add("bead_id", _request._bead_id);			
			
			var _text = Json.Serialize(_dic);
			
			var _encoding = new UTF8Encoding();
			return _encoding.GetBytes(_text);
		}
		
		public override void read(string _text)
		{
			if (string.IsNullOrEmpty(_text))
			{
				return;
			}
			
			var _parse_result = Json.Deserialize_custom(_text) as Dictionary<string, object>;
			
			// An empty object or a reply that is not an object leaves any earlier _response as it
			// was.
			if ( null == _parse_result || 0 >= _parse_result.Count )
				return;


			_response = new response ();
			_response._st_content_create_list = json_dic_parse.parse_st_content_cretae_list ("contents", _parse_result);
			_response._st_player_update = json_dic_parse.parse_st_player_update ("upt_pi", _parse_result);
			_response._update_st_consume_item_list = json_dic_parse.parse_st_consume_item_list ("ucii", _parse_result);
		}

		public class request
		{
			public uint _bead_id;
		}

		public class response
		{
			public st_player_update _st_player_update;
			public List<st_content_create> _st_content_create_list;
			public List<st_consume_item> _update_st_consume_item_list;
		}
	}
}
