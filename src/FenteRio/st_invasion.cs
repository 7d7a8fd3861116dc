using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// The user's invasion state (user_info._st_invasion): the mines the user holds, each with up
	/// to three defence parties, and the mine the user is raiding (_st_match_mine).
	/// _def_recs_list_version is the defence record version, sent back with the next select.
	/// </summary>
	public class st_invasion
	{
		/// <summary>
		/// A party of a mine; its avatars come whole, as the owner's st_avatar, and _leader_idx
		/// indexes the leader among them.
		/// </summary>
		public class st_party
		{
			public List<st_avatar> _st_avatar_list = new List<st_avatar>();
			public int _leader_idx;

			public void read(Dictionary<string, object> _dic)
			{
				_leader_idx = json_dic_parse.parse_int("leader_idx", _dic);
				_st_avatar_list = new List<st_avatar>();
				List<object> _list = json_dic_parse.parse_list("avas", _dic);
				if (null == _list)
					return;

				foreach (Dictionary<string, object> _ava_dic in _list)
				{
					st_avatar _st_avatar = new st_avatar();
					_st_avatar.read(_ava_dic);
					_st_avatar_list.Add(_st_avatar);
				}
			}
		}

		/// <summary>
		/// What a mine yields: _resource_type ("COIN"), _spot_type ("S", "M", "L") and the output
		/// per second of its parties.
		/// </summary>
		public class st_resource
		{
			public string _resource_type;
			public string _spot_type;
			public double _output_per_second;

			public void read(Dictionary<string, object> _dic)
			{
				_resource_type = json_dic_parse.parse_str("type", _dic);
				_spot_type = json_dic_parse.parse_str("spot", _dic);
				_output_per_second = json_dic_parse.parse_double("ops", _dic);
			}
		}

		public class st_mine
		{
			public string _id;
			public st_resource _st_resource = new st_resource();
			// Keyed by party number, 1 to 3.
			public Dictionary<uint, st_party> _st_party_dic = new Dictionary<uint, st_party>();

			public void read(Dictionary<string, object> _dic)
			{
				_id = json_dic_parse.parse_str("_id", _dic);
				_st_resource.read(_dic);
				_st_party_dic = read_party_dic(json_dic_parse.parse_dic("partys", _dic));
			}
		}

		/// <summary>
		/// The raided mine: its parties, the hp and cost of every avatar fought so far, and what
		/// the raid gained once the battle ended (null until then).
		/// </summary>
		public class st_match_mine
		{
			public Dictionary<uint, st_party> _st_party_dic = new Dictionary<uint, st_party>();
			public Dictionary<string, st_avatar_status> _st_avatar_status_dic = new Dictionary<string, st_avatar_status>();
			public List<st_content> _gain_st_content;

			/// <summary>
			/// Known avatar ids get hp and cost copied; others are added.
			/// </summary>
			public void sync_st_avatar_status_list(st_avatar_status_list _st_avatar_status_list)
			{
				foreach (KeyValuePair<string, st_avatar_status> _kp in _st_avatar_status_list.get_container())
				{
					st_avatar_status _st_avatar_status;
					if (_st_avatar_status_dic.TryGetValue(_kp.Key, out _st_avatar_status))
					{
						_st_avatar_status._hp = _kp.Value._hp;
						_st_avatar_status._cost = _kp.Value._cost;
					}
					else
					{
						_st_avatar_status_dic.Add(_kp.Key, _kp.Value);
					}
				}
			}

			public void read(Dictionary<string, object> _dic)
			{
				_st_party_dic = read_party_dic(json_dic_parse.parse_dic("partys", _dic));

				Dictionary<string, object> _status_dic = json_dic_parse.parse_dic("asm", _dic);
				if (null == _status_dic)
					return;

				foreach (KeyValuePair<string, object> _kp in _status_dic)
				{
					st_avatar_status _st_avatar_status = new st_avatar_status();
					_st_avatar_status._ava_id = _kp.Key;
					_st_avatar_status.read((Dictionary<string, object>)_kp.Value);
					_st_avatar_status_dic[_kp.Key] = _st_avatar_status;
				}
			}
		}

		/// <summary>
		/// A user shown in the team info panel.
		/// </summary>
		public class st_player
		{
		}

		public uint _def_recs_list_version;
		public List<st_mine> _st_mine_list = new List<st_mine>();
		public st_match_mine _st_match_mine;

		public void read(Dictionary<string, object> _dic)
		{
			_def_recs_list_version = json_dic_parse.parse_uint("def_recs_v", _dic);

			_st_mine_list = new List<st_mine>();
			update_mines(json_dic_parse.parse_list("mines", _dic));

			Dictionary<string, object> _match_dic = json_dic_parse.parse_dic("match_mine", _dic);
			if (null != _match_dic && 0 < _match_dic.Count)
			{
				_st_match_mine = new st_match_mine();
				_st_match_mine.read(_match_dic);
			}
		}

		/// <summary>
		/// Changes since the version sent: a new record version and the mines that changed.
		/// </summary>
		public void update(Dictionary<string, object> _dic)
		{
			_def_recs_list_version = json_dic_parse.parse_uint("def_recs_v", _dic, _def_recs_list_version);
			update_mines(json_dic_parse.parse_list("mines", _dic));
		}

		public st_mine get_st_mine(string _mine_id)
		{
			return _st_mine_list.Find(delegate (st_mine _st_mine) { return _st_mine._id == _mine_id; });
		}

		public void remove_st_mine(string _mine_id)
		{
			_st_mine_list.RemoveAll(delegate (st_mine _st_mine) { return _st_mine._id == _mine_id; });
		}

		// Each mine read replaces the held mine of the same id.
		void update_mines(List<object> _list)
		{
			if (null == _list)
				return;

			foreach (Dictionary<string, object> _mine_dic in _list)
			{
				st_mine _st_mine = new st_mine();
				_st_mine.read(_mine_dic);
				remove_st_mine(_st_mine._id);
				_st_mine_list.Add(_st_mine);
			}
		}

		// "partys" maps party numbers to parties: { "1": { "avas": [...] }, ... }.
		static Dictionary<uint, st_party> read_party_dic(Dictionary<string, object> _dic)
		{
			Dictionary<uint, st_party> _st_party_dic = new Dictionary<uint, st_party>();
			if (null == _dic)
				return _st_party_dic;

			foreach (KeyValuePair<string, object> _kp in _dic)
			{
				st_party _st_party = new st_party();
				_st_party.read((Dictionary<string, object>)_kp.Value);
				_st_party_dic[uint.Parse(_kp.Key)] = _st_party;
			}
			return _st_party_dic;
		}
	}
}
