/*
 * Holds the team PvP messages: status, history, opponent search, match start, match end, reward
 * claim and ranking. Each class writes its request as a JSON object begun by
 * packet.create_request_dic and encoded as UTF-8, and read turns the server's JSON reply into its
 * response class. packet_tpvp_start relies on write to create the response and attach the caller's
 * opponent user_info, which read then fills; the other classes create their response inside read.
 * The status and search replies share st_matched_user_list for matched opponents.
 */
using System;
using System.Collections.Generic;
using System.Text;

using MiniJSON;

namespace FenteRio
{
	/// <summary>
	/// Fetches the player's team PvP status; the reply combines rank data, optional parties and
	/// matched opponents.
	/// </summary>
	public class packet_tpvp_info : packet
	{
		public class request
		{
			/// <summary>
			/// When true, write adds "party": 1, and read parses a "party" list for a ranked player
			/// when the reply has one.
			/// </summary>
			public bool					_b_party_info_request;					//파티 정보 요청
		}

		public class response
		{
			public bool?				_b_not_joined;							//미참여 중(서버에서 전달)
			public List<st_party>		_party_list;							//파티 리스트
			public int					_rank;									//랭킹(미참여 중이면 -1, 순위 없음이면 0)
			public int					_changed_rank_value;					//이전 기록이랑 비교한 랭킹의 변화량
			public uint?				_rank_percentage;						//랭크 백분위
			public st_tpvp_info			_st_tpvp_info;							//TpvP 랭킹 전투력 정보 (null이면 전투력 갱신 안된 것 또는 랭킹 안됨)
			public st_matched_user_list	_opponents;								//매치된 상대 리스트
			public bool						_b_new_history;								//새 히스토리 있는지?
		}

		public packet_tpvp_info() : base("/on_tpvp_info") {}
		public request	_request = null;
		public response _response = null;
		public override byte[]	write()
		{
			var _dic = packet.create_request_dic();
			if (_request._b_party_info_request)
				_dic.Add("party", 1);

			var _str = Json.Serialize(_dic);
			return (new UTF8Encoding()).GetBytes(_str);
		}

		public override void	read(string _text)
		{
			if (string.IsNullOrEmpty(_text))							return;
			
			var _dic = Json.Deserialize_custom(_text) as Dictionary<string, object>;
			if (null == _dic || _dic.Count <= 0)											return;

			_response = new response();

			// With -1 passed as the default, a reply without "r" skips the whole ranked block
			// below and leaves _b_not_joined null.
			_response._rank = json_dic_parse.parse_int("r", _dic, -1);
			_response._changed_rank_value = json_dic_parse.parse_int("gap", _dic, 0);
			_response._rank_percentage = json_dic_parse.parse_uint_nullable("pctg", _dic);
			// Stored only into _st_tpvp_info below, and discarded when the rank is not positive or
			// "info" is missing.
			uint _win_count = json_dic_parse.parse_uint("w", _dic, 0);

			//순위 정보 있으면?
			if (0 <= _response._rank)
			{
				//순위가 0이면 미참여로 처리
				if (0 == _response._rank)
					_response._b_not_joined = true;
				//정상적인 순위 정보이면
				else
				{
					// From here the rank is positive; e.g. r = 12 sets _b_not_joined to false and,
					// if "info" exists, its _rank to 12.
					_response._b_not_joined = false;
					_response._st_tpvp_info = json_dic_parse.parse_ipacket<st_tpvp_info>("info", _dic);
					// Rank and win count from the top level overwrite the fields parsed from
					// "info" when "info" is present.
					if (_response._st_tpvp_info != null)
					{
						_response._st_tpvp_info._rank = (uint)_response._rank;
						_response._st_tpvp_info._win_cnt = _win_count;
					}

					//새 히스토리가 있는지
					uint _new_history = json_dic_parse.parse_uint("new", _dic, 0); 
					// Only a value of exactly 1 counts as new history; 0, a missing key or any
					// other number gives false.
					_response._b_new_history = (_new_history == 1) ? true : false;
					
					//파티 정보 요청이면
					var _party_list = json_dic_parse.parse_list("party", _dic);
					// Party data is read only for a ranked player; each element is cast to an
					// object map and read into its own st_party, keeping the reply order.
					if (_party_list != null && _party_list.Count > 0)
					{
						_response._party_list = new List<st_party>();
						foreach (var _party in _party_list)
						{
							st_party _party_info = new st_party();

							_party_info.read(_party as Dictionary<string, object>);
							_response._party_list.Add(_party_info);
						}
					}
				}
			}

			// Opponents are parsed whatever the rank, so an unranked player can still get a match
			// list; an absent "oppz" leaves _opponents null.
			var _opp_list = json_dic_parse.parse_list("oppz", _dic);
			//매치된 정보 있으면
			if (_opp_list != null)
			{
				_response._opponents = new st_matched_user_list();
				_response._opponents.read(_opp_list);
			}
		}
	}

	/// <summary>
	/// Fetches team PvP history, for another user when _gt_id is non-empty, and parses a JSON array
	/// of history records.
	/// </summary>
	public class packet_tpvp_history : packet
	{
		public class request
		{
			public string			_gt_id;						//타겟 유저 id
			public uint			_count;							//가져올 히스토리 갯수
		}

		public class response
		{
			public List<st_tpvp_history>	_history_list;			//히스토리
		}

		public packet_tpvp_history() : base("/on_tpvp_history") {}
		public request	_request = null;
		public response _response = null;
		public override byte[]	write()
		{
			//리퀘스트가 없으면 그냥 리턴
			if (_request == null)
				return null;

			var _dic = packet.create_request_dic();

			// An empty id leaves "gt_id" out of the request.
			if (_request._gt_id != string.Empty)
			{
				_dic.Add("gt_id", _request._gt_id);
			}

			_dic.Add("cnt", _request._count);

			var _str = Json.Serialize(_dic);

			return (new UTF8Encoding()).GetBytes(_str);
		}

		public override void	read(string _text)
		{
			// The reply must be a JSON array; each element is cast to an object map and read into
			// one st_tpvp_history, in reply order.
			var _list = Json.Deserialize_custom(_text) as List<Object>;

			_response = new response();

			// For an empty array the response exists but its list stays null.
			if (_list.Count <= 0)										return;

			List<st_tpvp_history>	_history_list = new List<st_tpvp_history>();			
			foreach (var	_object in _list)
			{
				var _history_dic = _object as Dictionary<string, object>;
				st_tpvp_history _history = new st_tpvp_history();

				_history.read(_history_dic);
				_history_list.Add(_history);
			}

			_response._history_list = _history_list;
		}
	}

	//PVP 탐색
	public class packet_tpvp_search : packet
	{
		/// <summary>
		/// Empty: the search sends only the common request fields.
		/// </summary>
		public class request
		{

		}

		public class response
		{
			public st_matched_user_list	_opponents;			//매치돤 상대 리스트
		}

		public packet_tpvp_search() : base("/on_tpvp_search") {}
		public request	_request = null;
		public response _response = null;
		public override byte[]	write()
		{
			var _dic = packet.create_request_dic();

			var _str = Json.Serialize(_dic);
			return (new UTF8Encoding()).GetBytes(_str);
		}

		public override void	read(string _text)
		{
			// The response is created before the empty check, so an empty reply still yields a
			// response with _opponents null; any non-empty reply is passed to
			// st_matched_user_list.read as an array.
			_response = new response();
			
			if (string.IsNullOrEmpty(_text))							return;
			
			var _list = Json.Deserialize_custom(_text) as List<Object>;
			_response._opponents = new st_matched_user_list();
			_response._opponents.read(_list);
		}
	}

	//PVP 시작?
	public class packet_tpvp_start : packet
	{
		public class request
		{
			public string		_opponent_id;						//상대 id
			public string		_opponent_name;						//상대 닉네임
			public uint			_opponent_level;					//상대 레벨
			public uint			_opponent_delegate_avatar_index;	//상대 대표 아바타 인덱스
			public uint			_opponent_power;					//상대 전투력
            /// <summary>
            /// Not sent; write links this object to the response, and read loads all of the
            /// opponent's avatar groups into it.
            /// </summary>
            public user_info    _opponent_user_info;				//생성용 유저 정보
		}

		public class response
		{
			public string					_win_value;			//승리 조건 - 그냥 자신의 ID나 이름을 넣어주심
			public uint						_remain_cnt;		//남은 카운트
			public user_info    _opponent_user_info;				//상대 유저 정보
			public st_mission_prog_info		_st_mission_prog_info;	//획득한 재료 아이템 (없으면 null로 세팅 됨)
			public string		_error = string.Empty;
		}

		public packet_tpvp_start() : base("/on_tpvp_start") {}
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
            // read fills this response, so write must run before read, with a non-null
            // _opponent_user_info.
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

			var _user_info_list = json_dic_parse.parse_list("UserInfo", _dic);
            if (null == _user_info_list) { UnityEngine.Debug.LogError("_user_info_list is null"); return; }

			// UserInfo is read by position: element 0 holds the avatar groups and element 1 the
			// user map.
			var _avatars = _user_info_list[0] as System.Collections.Generic.List<object>;
			var _user_dic = _user_info_list[1] as System.Collections.Generic.Dictionary<string, object>;

            _response._opponent_user_info._st_player._st_party_list = null;

			int		_idx = 0;
			uint	_base_api_idx = 0;
			// Each group is a pair of leader index and avatar list; successive groups get
			// positions 0, 1, 2 and base indices 0, 200, 400, both passed to read_pvp_avatars.
			foreach ( var _avatar_list in _avatars)
			{
				var _avatar_pair = _avatar_list as System.Collections.Generic.List<object>;
				
				int		_leader = 0;
				// A leader value that does not parse as an int leaves _leader at 0.
				int.TryParse(_avatar_pair[0].ToString(), out _leader);
				_response._opponent_user_info.read_pvp_avatars(_leader, _avatar_pair[1] as System.Collections.Generic.List<object>, _idx, _base_api_idx);

				// 다음 위치로
				_idx++;
				_base_api_idx += 200;
			}
			// Default weapons are built once, after every group has been loaded.
			_response._opponent_user_info.build_avatar_default_weapon();

			UnityEngine.Debug.Log("_remain_cnt:" + _response._remain_cnt + "_win_value:" + _response._win_value);
		}
	}

	//PVP 종료
	public class packet_tpvp_end : packet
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
			public bool							_is_best_rank = false;		//PVP 베스트 랭크 도달 여부
			public bool?							_is_win		= new bool?();	//승리 여부
			public uint?						_before_rank		= new uint?();	//변경 전 순위 없을 수도 있음
			public uint?						_after_rank			= new uint?();	//변경 후 순위 승리시 있음
			public uint?						_before_best_rank	= new uint?();	//변경 전 베스트 순위 null이면 initialize
			public st_tpvp_reward				_st_tpvp_reward;			//받을 버프 승리시 있음
			public string						_error = string.Empty;
		}

		public packet_tpvp_end() : base("/on_tpvp_end") {}
		public request	_request = null;
		public response _response = null;
		public override byte[]	write()
		{
			var _dic = packet.create_request_dic();

			_dic.Add("target", _request._opponent_id);          //상대 id
			_dic.Add("result", _request._result_value);			//승리 조건 - 유저 이름을 넣어주심
            _dic.Add("power", _request._my_power);				//내 전투력
			// ava_idxs is sent only when the list has at least one entry; a null or empty list
			// leaves the key out.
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
			// Only "w" equal to 1 counts as a win; a missing "w" compares null with 1, which is
			// false, so _is_win is true or false from here on.
			_response._is_win = (1 == _is_win) ? true : false;

			if (true == _response._is_win)
			{
				_response._before_rank = json_dic_parse.parse_uint_nullable("b_r", _dic);
				_response._after_rank = json_dic_parse.parse_uint_nullable("a_r", _dic);
				// On a win, a present "b" marks a new best rank, and the reward is read from the
				// top-level reply map itself, not a nested object; e.g. w = 1 with b present sets
				// _is_best_rank and fills _st_tpvp_reward.
				_response._before_best_rank = json_dic_parse.parse_uint_nullable("b", _dic);
				if (_response._before_best_rank != null)
				{
					_response._is_best_rank = true;
					_response._st_tpvp_reward = new st_tpvp_reward();
					_response._st_tpvp_reward.read(_dic);
				}
			}

			UnityEngine.Debug.Log("tpvp rank - before:" + _response._before_rank + " after:" + _response._after_rank + " best rank?:" + _response._is_best_rank);
		}
	}

	/// <summary>
	/// Claims the team PvP reward with only the common request fields; on an empty error string
	/// read fills the next reward time, the reward from "rwd" and the currency update from "upi",
	/// and otherwise logs the error.
	/// </summary>
	public class packet_tpvp_get_reward : packet
	{
		public class response
		{
			public DateTime _reward_time;           //다음 리워드 가능 시간 ("2017-05-17T04:30:36+0000"형태로 나감)
			public st_tpvp_reward _st_tpvp_reward;		//획득한 리워드 정보
			public st_player_update _st_player_update;		//실제 받은 재화 량 (since 1.1.2145)
			public string _error = string.Empty;
		}

		public packet_tpvp_get_reward() : base("/on_tpvp_get_reward") { }
		public response _response = null;
		public override byte[] write()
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
			if (string.Empty == _response._error)
			{
				_response._reward_time = json_dic_parse.parse_date("rwd_tm", _dic);
				_response._st_tpvp_reward = json_dic_parse.parse_ipacket<st_tpvp_reward>("rwd", _dic);
				_response._st_player_update = json_dic_parse.parse_st_player_update("upi", _dic);

				UnityEngine.Debug.Log("_reward_time:" + _response._reward_time);
			}
			else
				UnityEngine.Debug.LogError("on_tpvp_get_reward - Error: " + _response._error);
		}
	}

	/// <summary>
	/// Requests a slice of the team PvP ranking, starting at _from_rank for _request_count entries,
	/// and parses a top-level JSON array of per-user arrays.
	/// </summary>
	public class packet_tpvp_ranking : packet
	{
		public class request
		{
			public uint _from_rank;                                 //시작 순위
			public uint _request_count;								//요청 갯수
		}

		public class response
		{
			public List<st_tpvp_rankinfo> _rank_user_info_list;	//유저 정보
		}

		public packet_tpvp_ranking() : base("/on_tpvp_ranking") { }
		public request _request = null;
		public response _response = null;
		public override byte[] write()
		{
			var _dic = packet.create_request_dic();

			_dic.Add("from", _request._from_rank);
			_dic.Add("cnt", _request._request_count);

			string _str = Json.Serialize(_dic);
			UnityEngine.Debug.Log("on_tpvp_ranking::write() - " + _str);
			return (new System.Text.UTF8Encoding()).GetBytes(_str);
		}

		public override void read(string _text)
		{
			UnityEngine.Debug.Log(_text);
			_response = new response();

			if (string.IsNullOrEmpty(_text)) return;

			List<st_tpvp_rankinfo> _user_info_list = new List<st_tpvp_rankinfo>();
			var _json = Json.Deserialize_custom(_text) as List<object>;
			// A reply that is not a JSON array leaves the list null, as does one whose elements
			// are all non-lists or empty.
			if (_json == null) return;

			foreach (object _object in _json)
			{
				var _info_list = _object as List<object>;
				if (_info_list == null) continue;
				if (0 >= _info_list.Count) continue;

				st_tpvp_rankinfo _info = new st_tpvp_rankinfo();

				_info.read(_object as List<object>);

				_user_info_list.Add(_info);
			}

			if (0 < _user_info_list.Count)
				_response._rank_user_info_list = _user_info_list;
		}
	}
}
