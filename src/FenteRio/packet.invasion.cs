/*
 * Builds the client-side request and response packets for invasion endpoints, with each class
 * bound to one server path. Every write builds the base request dictionary, adds its fields, logs
 * the JSON with Debug.Log and returns UTF-8 bytes. Unlike the guild packets, read checks no "err"
 * key. It returns early on empty text or an empty parsed dictionary and leaves any existing
 * _response untouched. packet_invasion_info_select and packet_invasion_party_deploy create
 * _response inside write, so their read depends on state that write left on the same instance.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace FenteRio
{
	// 침공전 정보.
	public class packet_invasion_info_select : packet
	{
		public class request
		{
			/// <summary>
			/// Only the value 1 selects the initial-load branch in write; any other value sends
			/// "def_recs_v" instead.
			/// </summary>
			public uint _init;
			public uint _def_recs_v;
		}

		public class response
		{
			public st_invasion _st_invasion;
			/// <summary>
			/// Holds the raw "update" dictionary from the reply without further parsing.
			/// </summary>
			public Dictionary<string, object> _update;
		}

		public request _request;
		public response _response;

		public packet_invasion_info_select() : base("/on_invasion_info_select")
		{
		}

		public override byte[] write()
		{
			Dictionary<string, object> dic_base = create_request_dic();

			// The initial request sends only "init" and resets _response to a new, empty
			// st_invasion, so a later read starts from a clean state.
			if (_request._init == 1)
			{
				dic_base.Add("init", 1);
				_response = new packet_invasion_info_select.response();

				_response._st_invasion = new st_invasion();
			}
			else
			{
				// A non-initial request sends only "def_recs_v" and keeps the current _response,
				// so later reads add to the invasion data already held.
				dic_base.Add("def_recs_v", _request._def_recs_v);
			}

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);
			Debug.Log(text);
			return buffer;
		}

		public override void read(string _text)
		{
			// Empty text returns before anything is touched, so an earlier _response survives
			// unchanged.
			if (string.IsNullOrEmpty(_text)) return;

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;

			if (dic_base.Count <= 0)
				return;

			// _response and its st_invasion are created only if missing, so repeated reads without
			// an init write keep reusing the same objects.
			if (null == _response)
				_response = new packet_invasion_info_select.response();

			if (null == _response._st_invasion)
				_response._st_invasion = new st_invasion();

			Dictionary<string, object> dic_invasion = json_dic_parse.parse_dic("invasion", dic_base);
			if (null != dic_invasion
			&& 0 < dic_invasion.Count)
			{
				// The "invasion" entry is read into the existing st_invasion, not into a new one,
				// and an absent or empty entry leaves it as it was.
				_response._st_invasion.read(dic_invasion);
			}

			_response._update = json_dic_parse.parse_dic("update", dic_base);
		}
	}

	// 침공전 긴급회의 생성.
	public class packet_invasion_mine_create : packet
	{
		public class request
		{
			public string _mine_type;
			public string _spot_type;
			public List<string> _ava_id_list;
			public int _leader_idx;
		}

		public class response
		{
			public st_invasion.st_mine _st_mine;
		}

		public request _request;
		public response _response;

		public packet_invasion_mine_create() : base("/on_invasion_mine_create")
		{
		}

		public override byte[] write()
		{
			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("type", _request._mine_type);
			dic_base.Add("spot", _request._spot_type);

			// The list object is placed in the dictionary directly, and MiniJSON writes it as a
			// JSON array of ids.
			dic_base.Add("ava_ids", _request._ava_id_list);

			dic_base.Add("leader_idx", _request._leader_idx);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			Debug.Log(text);

			return buffer;
		}

		public override void read(string _text)
		{
			if (string.IsNullOrEmpty(_text)) return;

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;

			if (null == dic_base || dic_base.Count <= 0)
				return;

			// The response is replaced only after the reply parses to a non-empty dictionary;
			// _st_mine stays null when "mine" is absent or empty.
			_response = new packet_invasion_mine_create.response();

			Dictionary<string, object> dic_mine = json_dic_parse.parse_dic("mine", dic_base);
			if (null != dic_mine
			&& 0 < dic_mine.Count)
			{
				_response._st_mine = new st_invasion.st_mine();
				_response._st_mine.read(dic_mine);
			}
		}
	}

	// 침공전 파티 배치. (파티장 이동 겸용).
	public class packet_invasion_party_deploy : packet
	{
		public class request
		{
			public string _mine_id;
			public uint _party_number;
			public List<string> _ava_id_list;
			public int _leader_idx;
		}

		public class response
		{
			public string _mine_id;
			public uint _party_number;
			public st_invasion.st_party _st_party;
			public double _update_ops;
		}

		public request _request;
		public response _response;

		public packet_invasion_party_deploy() : base("/on_invasion_party_deploy")
		{
		}

		public override byte[] write()
		{
			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("mine_id", _request._mine_id);
			dic_base.Add("party", _request._party_number);
			dic_base.Add("ava_ids", _request._ava_id_list);
			dic_base.Add("leader_idx", _request._leader_idx);

			// The response is created here and echoes the mine id and party number from the
			// request. read fills the rest into this object, so write must run before read on the
			// same instance.
			_response = new packet_invasion_party_deploy.response();

			_response._mine_id = _request._mine_id;
			_response._party_number = _request._party_number;

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			Debug.Log(text);

			return buffer;
		}

		public override void read(string _text)
		{
			if (string.IsNullOrEmpty(_text)) return;

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;

			if (null == dic_base || dic_base.Count <= 0)
				return;

			Dictionary<string, object> dic_party = json_dic_parse.parse_dic("party", dic_base);
			if (null != dic_party
			&& 0 < dic_party.Count)
			{
				_response._st_party = new st_invasion.st_party();
				_response._st_party.read(dic_party);
			}

			// double.MaxValue is the third argument passed to parse_double along with the "ops"
			// key.
			_response._update_ops = json_dic_parse.parse_double("ops", dic_base, double.MaxValue);
		}
	}

	// 침공전 긴급회의 매칭.
	public class packet_invasion_matching : packet
	{
		public class request
		{
			public string _mine_type;
		}

		public class response
		{
			public st_invasion.st_match_mine _st_match_mine;
			public st_player_update _st_player_update;
		}

		public request _request;
		public response _response;

		public packet_invasion_matching() : base("/on_invasion_matching")
		{
		}

		public override byte[] write()
		{
			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("type", _request._mine_type);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			Debug.Log(text);

			return buffer;
		}

		public override void read(string _text)
		{
			if (string.IsNullOrEmpty(_text)) return;

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;

			if (null == dic_base || dic_base.Count <= 0)
				return;

			// Created after the empty checks, so a blank reply leaves the previous response or
			// null in place.
			_response = new packet_invasion_matching.response();

			Dictionary<string, object> dic_match_mine = json_dic_parse.parse_dic("match_mine", dic_base);
			if (null != dic_match_mine
			&& 0 < dic_match_mine.Count)
			{
				_response._st_match_mine = new st_invasion.st_match_mine();
				_response._st_match_mine.read(dic_match_mine);
			}

			// Player update data comes from "upi" through the shared helper, the same key used by
			// the guild mercenary packets.
			_response._st_player_update = json_dic_parse.parse_st_player_update("upi", dic_base);
		}
	}

	// 침공전 배틀 시작. (시간 초과시 게임 코인만 업데이트, 일반적인 경우 이후 과정을 행함.)
	public class packet_invasion_battle_start : packet
	{
		/// <summary>
		/// There is no request class, so write sends only the base fields from create_request_dic.
		/// </summary>
		public class response
		{
			public bool _b_time_out;
            public st_game_coin _update_st_game_coin;
		}

		public response _response;

		public packet_invasion_battle_start() : base("/on_invasion_battle_start")
		{
		}

		public override byte[] write()
		{
			Dictionary<string, object> dic_base = create_request_dic();

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			Debug.Log(text);

			return buffer;
		}

		public override void read(string _text)
		{
			if (string.IsNullOrEmpty(_text)) return;

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;

			if (null == dic_base || dic_base.Count <= 0)
				return;

			_response = new packet_invasion_battle_start.response();

			// Only the value 1 under "time_out" sets _b_time_out. A reply with "time_out" equal to
			// 0 or 2 gives false.
			_response._b_time_out = (1 == json_dic_parse.parse_uint("time_out", dic_base)) ? true : false;

			// The game coin update under "ugc" is parsed whether or not the battle timed out.
			_response._update_st_game_coin = json_dic_parse.parse_st_game_coin("ugc", dic_base);
		}
	}
}
