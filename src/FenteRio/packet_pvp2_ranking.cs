/*
 * Requests a slice of the PvP ranking by starting rank and count, and parses a reply that is a
 * JSON object keyed by user id. For each key, read builds a st_pvp2_rankinfo, stores the key as
 * its id and passes that key's list value to its read.
 */
using System.Collections.Generic;
using MiniJSON;

namespace FenteRio
{
	public class packet_pvp2_ranking : packet
	{
		public class request
		{
			public uint			_from_rank;									//시작 순위
			public uint			_request_count;								//요청 갯수
		}

		public class response
		{
			public List<st_pvp2_rankinfo>	_rank_user_info_list;	//유저 정보
		}

		public packet_pvp2_ranking() : base("/on_pvp2_ranking") {}
		public request	_request = null;
		public response _response = null;
		public override byte[]	write()
		{
			var _dic = packet.create_request_dic();

			_dic.Add("from", _request._from_rank);
			_dic.Add("cnt", _request._request_count);

			string _str = Json.Serialize(_dic);
			UnityEngine.Debug.Log("on_pvp2_ranking::write() - " + _str);
			return (new System.Text.UTF8Encoding()).GetBytes(_str);
		}

		public override void		read(string _text)
		{
			UnityEngine.Debug.Log(_text);
			// The response exists even for an empty reply, and its list stays null unless at least
			// one entry was parsed, so callers see null rather than an empty list.
			_response = new response();
			
			if (string.IsNullOrEmpty(_text))                            return;

			List<st_pvp2_rankinfo>	_user_info_list = new List<st_pvp2_rankinfo>();
			var _json = Json.Deserialize_custom(_text) as Dictionary<string, object>;
			foreach (var	_id in _json.Keys)
			{
				UnityEngine.Debug.Log("key: " + _id);

				st_pvp2_rankinfo _info = new st_pvp2_rankinfo();

				_info._id = _id;
				var _info_list = json_dic_parse.parse_list(_id, _json);
				_info.read(_info_list);

				_user_info_list.Add(_info);
			}

			if (0 < _user_info_list.Count)
				_response._rank_user_info_list = _user_info_list;
		}
	}
}
