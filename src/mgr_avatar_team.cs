using System.Collections.Generic;
using FenteRio;

/// <summary>
/// Keeps every avatar team of the player by its team index: the parties (index = server team - 1),
/// the PvP defense team, the team PvP defense teams, the crusader team and the personal siege
/// defense teams (Constant.Logic._team_index__*). A team is made the first time something is
/// registered to it; the update_* calls rebuild a team from its source data.
/// </summary>
public class mgr_avatar_team
{
	private static mgr_avatar_team m_singleton = null;

	private Dictionary<int, obj_avatar_team> _dic_team = new Dictionary<int, obj_avatar_team>();

	public static mgr_avatar_team singleton
	{
		get
		{
			if (null == m_singleton)
			{
				m_singleton = new mgr_avatar_team();
			}
			return m_singleton;
		}
	}

	public obj_avatar_team get_avatar_team(int p_team_index)
	{
		obj_avatar_team team = null;
		_dic_team.TryGetValue(p_team_index, out team);
		return team;
	}

	public Dictionary<int, obj_avatar_team> get_avatar_team_list()
	{
		return _dic_team;
	}

	private obj_avatar_team get_or_create_avatar_team(int p_team_index)
	{
		obj_avatar_team team = get_avatar_team(p_team_index);
		if (null == team)
		{
			team = new obj_avatar_team(p_team_index);
			_dic_team.Add(p_team_index, team);
		}
		return team;
	}

	/// <summary>
	/// Empties the team at p_team_index (made if missing) so it can be filled again.
	/// </summary>
	private obj_avatar_team clear_avatar_team(int p_team_index)
	{
		obj_avatar_team team = get_or_create_avatar_team(p_team_index);
		team.clear_avatar_team();
		return team;
	}

	public void register_avatar_container_to_team(obj_container p_con, int p_team_index, int p_slot_index)
	{
		if (null == p_con)
		{
			log_reporter.ReportError("register_avatar_container_to_team: container is null.");
			return;
		}
		get_or_create_avatar_team(p_team_index).register_avatar_container(p_con, p_slot_index);
	}

	public void unregister_avater_container_from_team(int p_team_index, int p_slot_index)
	{
		obj_avatar_team team = get_avatar_team(p_team_index);
		if (null == team)
		{
			return;
		}
		team.unregister_team_slot(p_slot_index);
	}

	public void unregister_avater_container_from_all_team(obj_container p_con)
	{
		foreach (obj_avatar_team team in _dic_team.Values)
		{
			if (p_con.is_belong_to_this_team(team.get_team_index()))
			{
				team.unregister_avatar_container(p_con);
			}
		}
	}

	/// <summary>
	/// Empties the team and fills it from the db ids, slot by slot (an empty id leaves its slot
	/// empty).
	/// </summary>
	public void clear_avatar_team_and_register_avatar(int p_team_index, List<string> p_avatar_id_list)
	{
		clear_avatar_team(p_team_index).register_avatar_container_from_db_id_list(p_avatar_id_list);
	}

	/// <summary>
	/// Rebuilds the parties from the user's st_party list, then makes the current party the self
	/// control's active team.
	/// </summary>
	public void update__active_team()
	{
		user_info info = web.singleton._user_info;
		foreach (st_party party in info._st_party_list)
		{
			if (null == party)
			{
				continue;
			}
			clear_avatar_team((int)party._team - 1).register_avatar_container_from_st_party(party);
		}

		obj_control self_control = mgr_obj.singleton.get_self_control();
		obj_avatar_team active = get_avatar_team((int)info._current_party_team - 1);
		if (null != self_control && null != active)
		{
			self_control.set_active_avatar_team(active);
		}
	}

	public void update_pvp_defense_team(List<obj_container> p_lst_con)
	{
		clear_avatar_team(Constant.Logic._team_index__pvp_defense_team).register_avatar_container_from_list(p_lst_con);
	}

	/// <summary>
	/// Team PvP defense party i becomes team _team_index__team_pvp_defense_team + i.
	/// </summary>
	public void update_team_pvp_defense_team(List<st_party> p_party_list)
	{
		for (int i = 0; i < p_party_list.Count && i < Constant.Logic._team_pvp__max_number_of_defense_team; ++i)
		{
			if (null == p_party_list[i])
			{
				continue;
			}
			clear_avatar_team(Constant.Logic._team_index__team_pvp_defense_team + i).register_avatar_container_from_st_party(p_party_list[i]);
		}
	}

	public void update_crusader_offense_team(List<obj_container> p_lst_con)
	{
		clear_avatar_team(Constant.Logic._team_index__crusader_my_team).register_avatar_container_from_list(p_lst_con);
	}

	/// <summary>
	/// Party n of mine p_mine_index becomes team _team_index__personal_siege_defense_team +
	/// p_mine_index * _team_index__personal_siege_defense_team__mine_offset + n, its avatars in the
	/// party's order.
	/// </summary>
	public void update__personal_siege_defense_team__st_mine(st_invasion.st_mine p_st_mine, int p_mine_index)
	{
		if (null == p_st_mine || null == p_st_mine._st_party_dic)
		{
			return;
		}

		obj_control self_control = mgr_obj.singleton.get_self_control();
		foreach (KeyValuePair<uint, st_invasion.st_party> kv in p_st_mine._st_party_dic)
		{
			int team_index = Constant.Logic._team_index__personal_siege_defense_team
				+ p_mine_index * Constant.Logic._team_index__personal_siege_defense_team__mine_offset + (int)kv.Key;
			obj_avatar_team team = clear_avatar_team(team_index);

			if (null == kv.Value || null == kv.Value._st_avatar_list || null == self_control)
			{
				continue;
			}

			for (int i = 0; i < kv.Value._st_avatar_list.Count; ++i)
			{
				st_avatar avatar = kv.Value._st_avatar_list[i];
				if (null == avatar)
				{
					continue;
				}
				obj_container con = self_control.find_obj_container_with_db_id((string)avatar._id);
				if (null != con)
				{
					team.register_avatar_container(con, i);
				}
			}
		}
	}
}
