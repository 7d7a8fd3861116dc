/*
 * Asks the server for the PvP reward with a request that holds only the common fields from
 * packet.create_request_dic, then parses the reply. read creates a new response on each parse that
 * gets past the empty checks, so nothing carries over from write. A non-empty "err" value makes
 * read log the error and skip the reward time, the reward and the currency update.
 */
using System;
using System.Collections.Generic;
using System.Text;

using MiniJSON;

namespace FenteRio
{
	public class packet_pvp2_get_reward : packet
	{
		public class response
		{
            public DateTime			_reward_time;			//다음 리워드 가능 시간 ("2017-05-17T04:30:36+0000"형태로 나감)
			public st_pvp2_reward	_st_pvp2_reward;		//획득한 리워드 정보
			public st_player_update _st_player_update;		//실제 받은 재화 량 (since 1.1.2145)
			public string			_error = string.Empty;
		}

		public packet_pvp2_get_reward() : base("/on_pvp2_get_reward") {}
		public response	_response = null;
		public override byte[]	write()
		{
			var _dic = packet.create_request_dic();

			var _str = Json.Serialize(_dic);
			UnityEngine.Debug.Log(_str);

			return (new UTF8Encoding()).GetBytes(_str);
		}

		public override void read(string _text)
		{
			UnityEngine.Debug.Log(_text);
			if (string.IsNullOrEmpty(_text)) return;

			var _dic = Json.Deserialize_custom(_text) as Dictionary<string, object>;
			if (null == _dic || _dic.Count <= 0) return;

			_response = new response();

			_response._error = json_dic_parse.parse_str("err", _dic);
			// Reward fields are read only when the error string equals string.Empty; any other
			// value leaves them at their defaults.
			if (string.Empty == _response._error)
			{
				_response._reward_time = json_dic_parse.parse_date("rwd_tm", _dic);
				_response._st_pvp2_reward = json_dic_parse.parse_ipacket<st_pvp2_reward>("rwd", _dic);
				_response._st_player_update = json_dic_parse.parse_st_player_update("upi", _dic);

				UnityEngine.Debug.Log("_reward_time:" + _response._reward_time);
			}
			else
				UnityEngine.Debug.LogError("on_pvp2_get_reward - Error: " + _response._error);
		}
	}
}
