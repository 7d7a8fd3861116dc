using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// Ends a PVP duel: reports the result and reads rank changes and any best-rank reward.
	/// </summary>
	public class packet_pvp2_end : packet
	{
		public class request
		{
			public string		_opponent_id;						//상대 id
			public string		_result_value;						//승리 조건 - 유저 이름을 넣어주심
			public uint			_my_power;							//내 전투력
			public List<uint>	_ava_idx_list = null;				//아바타 리스트(0 ~ 2) - 없을수도 있음.
		}

		public class response
		{
			public bool			_is_best_rank = false;		//PVP 베스트 랭크 도달 여부
			public bool?		_is_win		= new bool?();	//승리 여부
			public uint?		_before_rank		= new uint?();	//변경 전 순위 없을 수도 있음
			public uint?		_after_rank			= new uint?();	//변경 후 순위 승리시 있음
			public uint?		_before_best_rank	= new uint?();	//변경 전 베스트 순위 null이면 initialize
			public st_pvp2_reward			_st_pvp2_reward;			//받을 버프 승리시 있음
			public string		_error = string.Empty;
		}

		public packet_pvp2_end() : base("/on_pvp2_end") {}
		public request	_request = null;
		public response _response = null;
		public override byte[]	write()
		{
			var _dic = packet.create_request_dic();

			_dic.Add("target", _request._opponent_id);          //상대 id
			_dic.Add("result", _request._result_value);			//승리 조건 - 유저 이름을 넣어주심
            _dic.Add("power", _request._my_power);				//내 전투력
			// ava_idxs is sent only when the list has entries; a null or empty list leaves the key
			// out.
			if (null != _request._ava_idx_list && 0 < _request._ava_idx_list.Count)
            {
				_dic.Add("ava_idxs", _request._ava_idx_list);	//아바타 리스트(0 ~ 2) - 없을수도 있음.
			}

			var _str = MiniJSON.Json.Serialize(_dic);
			UnityEngine.Debug.Log(_str);

			return (new System.Text.UTF8Encoding()).GetBytes(_str);
		}

		public override void	read(string _text)
		{
			UnityEngine.Debug.Log(_text);
			if (string.IsNullOrEmpty(_text)) return;

			var _dic = MiniJSON.Json.Deserialize_custom(_text) as System.Collections.Generic.Dictionary<string, object>;
			if (null == _dic || _dic.Count <= 0) return;

            _response = new response();

			_response._error = json_dic_parse.parse_str("err", _dic);
			if (string.Empty != _response._error) { UnityEngine.Debug.LogError("_error:" + _response._error); return; }
			
			uint? _is_win = json_dic_parse.parse_uint_nullable("w", _dic);
			// Only "w" == 1 counts as a win; a missing value or any other number gives false,
			// never null.
			_response._is_win = (1 == _is_win) ? true : false;

			if (true == _response._is_win)
			{
				_response._before_rank = json_dic_parse.parse_uint_nullable("b_r", _dic);
				_response._after_rank = json_dic_parse.parse_uint_nullable("a_r", _dic);
				_response._before_best_rank = json_dic_parse.parse_uint_nullable("b", _dic);
				// A present "b" marks a new best rank, and only then is the reward parsed from the
				// same top-level dictionary.
				if (_response._before_best_rank != null)
				{
					_response._is_best_rank = true;
					_response._st_pvp2_reward = new st_pvp2_reward();
					_response._st_pvp2_reward.read(_dic);
				}
			}

			UnityEngine.Debug.Log("pvp rank - before:" + _response._before_rank + " after:" + _response._after_rank + " best rank?:" + _response._is_best_rank);
		}
	}
}
