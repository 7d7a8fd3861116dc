/*
 * Parses reward payloads from dictionaries into plain holder objects for dungeon, PvP and RvR
 * results. st_dungeon_reward.read walks optional sections and applies each one only when its key
 * is present, so an absent section keeps whatever the object held before. The nested
 * "reward"/"rewards" section fills the scalar amounts and passes its "confirm" and "group_N"
 * entries to read_reward_package. That method appends typed content-create entries to a list the
 * caller owns. The smaller classes read flat fields through json_dic_parse helpers.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FenteRio
{
	public class st_dungeon_reward
	{
		public st_quest_default_reward _st_quest_default_reward;
		public st_levelup_reward _st_levelup_reward;

		public uint _exp;
		public uint _stamina;
		public uint _energy;
		public uint _cash;
		public uint _coin;
		public uint _honor_point;
		/// <summary>
		/// Created the first time a "confirm" section is read and then kept, so calling read again
		/// on the same object appends to the entries already there instead of replacing them.
		/// </summary>
		public List<st_content_create> _st_content_create_list;

		public st_player_update _st_player_update;

		public List<st_content> _selection_st_content_list;
		/// <summary>
		/// Four slots, filled from "group_1" through "group_4"; a slot stays null while its key has
		/// never appeared, so readers must check each entry before use.
		/// </summary>
		public List<st_content_create>[] _st_group_content_create_list = new List<st_content_create>[4];

		public st_dungeon_reward()
		{
			
		}

		/// <summary>
		/// Appends rather than clears, so the target list collects entries from every call; _obj
		/// must be a string-keyed dictionary or the cast throws. Entries go in a fixed order: the
		/// coin entry first, then each AVATAR element, then each ITEM element.
		/// </summary>
		public void read_reward_package(List<st_content_create> _content_create_list, object _obj)
		{
			Dictionary<string, object> dic = (Dictionary<string, object>)_obj;

			object curr_obj;
			if (dic.TryGetValue("coin", out curr_obj))
			{
				st_content_create c = new st_content_create();
				c._e_content_type = e_content_type.e_coin;
				// For coin, the amount itself is stored in _code, while avatar and item entries
				// fill their fields through st_content_create.read.
				c._code = uint.Parse(curr_obj.ToString());
				_content_create_list.Add(c);
			}

			object avatar_obj;
			if (dic.TryGetValue("AVATAR", out avatar_obj))
			{
				List<object> il = (List<object>)avatar_obj;
				// An empty list adds nothing; each element must be a string-keyed dictionary.
				if (0 < il.Count)
				{
					foreach (object item in il)
					{
						st_content_create c = new st_content_create();
						c._e_content_type = e_content_type.e_avatar;
						c.read((Dictionary<string, object>)item);
						_content_create_list.Add(c);
					}
				}
			}

			object item_obj;
			if (dic.TryGetValue("ITEM", out item_obj))
			{
				List<object> il = (List<object>)item_obj;
				if (0 < il.Count)
				{
					foreach (object item in il)
					{
						st_content_create c = new st_content_create();
						c._e_content_type = e_content_type.e_item;
						c.read((Dictionary<string, object>)item);
						_content_create_list.Add(c);
					}
				}
			}
		}

		/// <summary>
		/// Amounts are parsed with uint.Parse on the value's text, so a negative, fractional or
		/// oversized value throws and stops reading there, leaving the earlier sections already
		/// applied.
		/// </summary>
		public void read(Dictionary<string, object> _dic)
		{
			Debug.Log("st_dungeon_reward.read()");

			object quest_default_reward_obj;
			if (_dic.TryGetValue("quest_default_reward", out quest_default_reward_obj))
			{
				_st_quest_default_reward = new st_quest_default_reward();
				_st_quest_default_reward.read((Dictionary<string, object>)quest_default_reward_obj);
			}

			// _st_levelup_reward
			object levelup_reward_obj;
			if (_dic.TryGetValue("levelup_reward", out levelup_reward_obj))
			{
				_st_levelup_reward = new st_levelup_reward();
				_st_levelup_reward.read((Dictionary<string, object>)levelup_reward_obj);
			}

			// _st_dungeon_reward
			object reward_obj;
			if (_dic.TryGetValue("reward", out reward_obj))
			{
				Dictionary<string, object> reward_dic = (Dictionary<string, object>)reward_obj;

				object reward_rewards_obj;
				if (reward_dic.TryGetValue("rewards", out reward_rewards_obj))
				{
					Dictionary<string, object> rewards_dic = (Dictionary<string, object>)reward_rewards_obj;

					object exp_obj;
					if (rewards_dic.TryGetValue("exp", out exp_obj))
					{
						_exp = uint.Parse(exp_obj.ToString());
					}

					object stamina_obj;
					if (rewards_dic.TryGetValue("stamina", out stamina_obj))
						_stamina = uint.Parse(stamina_obj.ToString());

					object energy_obj;
					if (rewards_dic.TryGetValue("energy", out energy_obj))
						_energy = uint.Parse(energy_obj.ToString());

					object cash_obj;
					if (rewards_dic.TryGetValue("cash", out cash_obj))
					{
						_cash = uint.Parse(cash_obj.ToString());
					}

					object coin_obj;
					if (rewards_dic.TryGetValue("coin", out coin_obj))
					{
						_coin = uint.Parse(coin_obj.ToString());
					}

					object honor_point_obj;
					if (rewards_dic.TryGetValue("honor_point", out honor_point_obj))
					{
						_honor_point = uint.Parse(honor_point_obj.ToString());
					}
						

					object confirm_obj;
					if (rewards_dic.TryGetValue("confirm", out confirm_obj))
					{
						if (_st_content_create_list == null)
							_st_content_create_list = new List<st_content_create>();

						read_reward_package(_st_content_create_list, confirm_obj);
						Debug.Log("_st_content_create_list.Count: "+_st_content_create_list.Count);
					}
						

					for (int i = 0; i < 4; i++)
					{
						object group_obj;
						// Keys are one-based: slot i = 0 reads "group_1" and slot 3 reads
						// "group_4"; higher group keys are ignored.
						if (rewards_dic.TryGetValue("group_" + (i + 1), out group_obj))
						{
							if (_st_group_content_create_list[i] == null)
								_st_group_content_create_list[i] = new List<st_content_create>();

							read_reward_package(_st_group_content_create_list[i], group_obj);
						}
					}
				}
			}


			// _st_player_update
			object updated_player_info_obj;
			if (_dic.TryGetValue("updated_player_info", out updated_player_info_obj))
			{
				Dictionary<string, object> player_update_dic = (Dictionary<string, object>)updated_player_info_obj;
				// An empty player-update dictionary leaves _st_player_update as it was, which may
				// still be an object from an earlier read.
				if (0 < player_update_dic.Count)
				{
					_st_player_update = new st_player_update();
					_st_player_update.read(player_update_dic);	
				}
			}

			// _selection_st_content_list
			object selection_obj;
			if (_dic.TryGetValue("selection", out selection_obj))
			{
				List<object> il = (List<object>)selection_obj;
				// Unlike the content-create lists, the selection list is rebuilt on each read that
				// has the key, so earlier entries are dropped.
				_selection_st_content_list = new List<st_content>();
				foreach (object item in il)
				{
					st_content c = new st_content();
					c.read((Dictionary<string, object>)item);
					_selection_st_content_list.Add(c);
				}
			}
		}
	}

	public class st_pvp2_reward : IPacket
	{
		public uint _cash;
		public uint _coin;
		public uint _pvp_point;

		public st_pvp2_reward()
		{
			
		}
		public void read(Dictionary<string, object> _dic)
		{
			_cash = json_dic_parse.parse_uint("cash", _dic);
			_coin = json_dic_parse.parse_uint("coin", _dic);
			// The points arrive under the key "pp"; st_tpvp_reward below reads the same three keys
			// into the same fields.
			_pvp_point = json_dic_parse.parse_uint("pp", _dic);
		}
	}

	public class st_tpvp_reward : IPacket
	{
		public uint _cash;
		public uint _coin;
		public uint _pvp_point;

		public st_tpvp_reward()
		{
			
		}
		public void read(Dictionary<string, object> _dic)
		{
			_cash = json_dic_parse.parse_uint("cash", _dic);
			_coin = json_dic_parse.parse_uint("coin", _dic);
			_pvp_point = json_dic_parse.parse_uint("pp", _dic);
		}
	}

	public class st_pvp_calc_result
	{
		public e_pvp_result _result;
		public int _pvp_pnt;
		public int _inc_pnt;

		public st_pvp_calc_result()
		{
			
		}

		public void read(Dictionary<string, object> _dic)
		{
			// The number is cast straight to e_pvp_result, so a value matching no named member
			// still gives an enum value, just an unnamed one.
			_result = (e_pvp_result)json_dic_parse.parse_uint("result", _dic);
			_pvp_pnt = json_dic_parse.parse_int("pvp_pnt", _dic);
			_inc_pnt = json_dic_parse.parse_int("inc_pnt", _dic);

		}
	}

	public class st_rvr_calc_result
	{
		public bool _b_win;
		public int _rvr_pnt;
		public int _inc_pnt;
		public uint _start_unix_sec;
		public uint _update_unix_sec;

		public st_rvr_calc_result()
		{
			
		}

		public void read(Dictionary<string, object> _dic)
		{
			
			// Any nonzero result counts as a win and 0 as a loss; the two times that follow stay
			// raw unix seconds, not DateTime.
			_b_win = json_dic_parse.parse_uint("result", _dic) == 0 ? false : true;
			_rvr_pnt = json_dic_parse.parse_int("rvr_pnt", _dic);
			_inc_pnt = json_dic_parse.parse_int("inc_pnt", _dic);
			_start_unix_sec = json_dic_parse.parse_uint("s_uxs", _dic);//시작
			_update_unix_sec = json_dic_parse.parse_uint("upd_uxs", _dic);//업데이트
		}
	}
}
