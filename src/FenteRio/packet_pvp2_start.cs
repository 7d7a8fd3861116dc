/*
 * Starts a PvP match: write sends the opponent's id, name, level, representative avatar index and
 * power, then creates the response and links it to the caller's user_info for that opponent. read
 * depends on that link, so write must run first with a non-null _opponent_user_info. After the
 * error check, read takes the remaining count, the win value and optional mission progress. It
 * then loads the opponent's avatars from the "UserInfo" array into the shared user_info.
 */
namespace FenteRio
{
	//PVP 시작?
	public class packet_pvp2_start : packet
	{
		public class request
		{
			public string		_opponent_id;						//상대 id
			public string		_opponent_name;						//상대 닉네임
			public uint			_opponent_level;					//상대 레벨
			public uint			_opponent_delegate_avatar_index;	//상대 대표 아바타 인덱스
			public uint			_opponent_power;					//상대 전투력
            /// <summary>
            /// Not sent to the server; write hands this same object to the response, and read then
            /// writes the opponent's avatars into it.
            /// </summary>
            public user_info    _opponent_user_info;				//생성용 유저 정보
		}

		public class response
		{
			public string		_win_value;			//승리 조건 - 그냥 자신의 ID나 이름을 넣어주심
			public uint			_remain_cnt;		//남은 카운트
			public user_info    _opponent_user_info;//상대 유저 정보
			public st_mission_prog_info _st_mission_prog_info;	//획득한 재료 아이템 (없으면 null로 세팅 됨)
			public string		_error = string.Empty;
		}

		public packet_pvp2_start() : base("/on_pvp2_start") {}
		public request	_request = null;
		public response _response = null;
		public override byte[]	write()
		{
			var _dic = packet.create_request_dic();
			_dic.Add("target", _request._opponent_id);
			_dic.Add("opp_nm", _request._opponent_name);
			_dic.Add("opp_lv", _request._opponent_level);
			_dic.Add("opp_dlg_avatar", _request._opponent_delegate_avatar_index);
			_dic.Add("opp_pow", _request._opponent_power);

			var _str = MiniJSON.Json.Serialize(_dic);
			UnityEngine.Debug.Log(_str);
            _response = new response();
            _response._opponent_user_info = _request._opponent_user_info;
			return (new System.Text.UTF8Encoding()).GetBytes(_str);
		}

		public override void	read(string _text)
		{
			UnityEngine.Debug.Log(_text);
			if (string.IsNullOrEmpty(_text)) return;

			var _dic = MiniJSON.Json.Deserialize_custom(_text) as System.Collections.Generic.Dictionary<string, object>;
			if (null == _dic || _dic.Count <= 0) return;

			_response._error = json_dic_parse.parse_str("err", _dic);
			if (string.Empty != _response._error) { UnityEngine.Debug.LogError("_error:" + _response._error); return; }

			var _mission_info_list = json_dic_parse.parse_list("mission", _dic);
			if (null != _mission_info_list && 0 < _mission_info_list.Count)
			{
				_response._st_mission_prog_info = new st_mission_prog_info();
				_response._st_mission_prog_info.read(_mission_info_list);
			}

			_response._remain_cnt = json_dic_parse.parse_uint("cnt", _dic);
			_response._win_value = json_dic_parse.parse_str("win_v", _dic);

            // Read from "leader" and passed to read_pvp_avatars together with the avatar list.
            int _leader = json_dic_parse.parse_int("leader", _dic);

			var _user_info_list = json_dic_parse.parse_list("UserInfo", _dic);
            if (null == _user_info_list) { UnityEngine.Debug.LogError("_user_info_list is null"); return; }

			// UserInfo is read by position: the first element is the avatar list and the second
			// the user map; with fewer elements the casts give null.
			var it = _user_info_list.GetEnumerator();
			it.MoveNext();			var _avatars = it.Current as System.Collections.Generic.List<object>;

			it.MoveNext();			var _user_dic = it.Current as System.Collections.Generic.Dictionary<string, object>;

            // The party list is cleared before the avatars are loaded into the user_info.
            _response._opponent_user_info._st_player._st_party_list = null;

			_response._opponent_user_info.read_pvp_avatars(_leader, _avatars, 0, 0);
            _response._opponent_user_info.build_avatar_default_weapon();

			UnityEngine.Debug.Log("_remain_cnt:" + _response._remain_cnt + "_win_value:" + _response._win_value);
		}
	}
}
