/*
 * Keeps local player progress in PlayerPrefs: stage, cash, gold, stamina and hero level, plus
 * per-index friend level and state, skill level and state, and five skill slots. Each value lives
 * under a key taken from the public string fields, and indexed keys are built as prefix plus
 * index, so skill 7's level is stored under "skill_level_7". Getters fall back to defaults when a
 * key is absent, and reset_all_data writes the stage, currency and hero-level defaults back.
 * update_pay_data copies cash, gold and stamina into web's user info.
 */
using UnityEngine;
using System.Collections.Generic;
using FenteRio;

public class mgr_storage : MonoBehaviour
{
	private static mgr_storage m_singleton = null;
	public static mgr_storage singleton { get { return m_singleton; } }

	void Awake ()
	{
		m_singleton = this;
	}

	void Start ()
	{
	}

	void Update ()
	{
	}

	#region --- CURRENT_STAGE, CASH, GOLD, STAMINA, HERO_LEVEL ---

	/// <summary>
	/// PlayerPrefs matches keys exactly, so renaming one of these strings, in code or in the
	/// Inspector, leaves values saved under the old name unread.
	/// </summary>
	public string	_current_stage = "current_stage";
	public void reset_all_data()
	{
		set_stage(1);
		set_cash(100);
		set_gold(1000);
		set_stamina(10);
		set_hero_level(1);

		// Every skill in web's user-info list gets level 1 and NOT_USABLE; the list must be
		// non-null.
		List<st_skill> _z_st_list = web.singleton._user_info._st_skill_list;
		foreach(st_skill _z_st_skill in _z_st_list)
		{
			set_skill_level((uint)_z_st_skill._index, 1);
			set_skill_state((int)_z_st_skill._index, e_equip_state.NOT_USABLE);
		}
		
		// Empties slots 0–4, the same five that get_skill_state scans, since a slot value of 0
		// counts as empty.
		set_skill_slot(0, 0);
		set_skill_slot(1, 0);
		set_skill_slot(2, 0);
		set_skill_slot(3, 0);
		set_skill_slot(4, 0);
	}
	
	public void update_pay_data()
	{
		// Copies the locally stored values into the user info as ulong; the getters' defaults
		// apply if nothing was saved.
		web.singleton._user_info._cash = (ulong)get_cash ();
		web.singleton._user_info._coin = (ulong)get_gold ();
		web.singleton._user_info._stamina = (ulong)get_stamina ();
	}
	
	public string	_str_cash = "cash";
	public string	_str_gold = "gold";
	public string	_str_stamina = "stamina";
	public string	_str_hero_level = "hero_level";
	public string	_str_prefix_friend_level = "friend_level_";
	public string	_str_prefix_friend_status = "friend_status_";
	public string	_str_prefix_skill_level = "skill_level_";
	public string	_str_prefix_skill_status = "skill_status_";
	public string	_str_prefix_skill_slot = "skill_slot_";

	public int get_stage()
	{
		// 1 is returned only when the key has never been set.
		return PlayerPrefs.GetInt(_current_stage, 1);
	}
	
	public void set_stage(int p_value)
	{
		UnityEngine.PlayerPrefs.SetInt(_current_stage, p_value);
	}
		
	public int get_cash()
	{
		return PlayerPrefs.GetInt(_str_cash, 100);
	}
	
	public void set_cash(int p_value)
	{
		PlayerPrefs.SetInt(_str_cash, p_value);
	}
	
	public int get_gold()
	{
		return PlayerPrefs.GetInt(_str_gold, 1000);
	}
	
	public void set_gold(int p_value)
	{
		PlayerPrefs.SetInt(_str_gold, p_value);
	}
	
	public int get_stamina()
	{
		return PlayerPrefs.GetInt(_str_stamina, 10);
	}
	
	public void set_stamina(int p_value)
	{
		PlayerPrefs.SetInt(_str_stamina, p_value);
	}
	
	public int get_hero_level()
	{
		return PlayerPrefs.GetInt(_str_hero_level, 1);
	}
	
	public void set_hero_level(int p_value)
	{
		PlayerPrefs.SetInt(_str_hero_level, p_value);
	}
	#endregion
	
	#region --- FRIEND_LEVEL ---
	
	public int get_friend_level (int p_index)
	{
		string _z_friend_level = string.Format ("{0}{1}", _str_prefix_friend_level, p_index);
		return PlayerPrefs.GetInt (_z_friend_level, 1);
	}
	public void set_friend_level (int p_index, int p_value)
	{
		string _z_friend_level = string.Format ("{0}{1}", _str_prefix_friend_level, p_index);
		PlayerPrefs.SetInt (_z_friend_level, p_value);
	}
	
	public e_equip_state get_friend_state (int p_inx)
	{
		string _z_friend_state = string.Format ("{0}{1}", _str_prefix_friend_status, p_inx);
		// The stored int is cast straight back to e_equip_state, and an absent key gives the
		// enum's 0 value.
		return (e_equip_state)PlayerPrefs.GetInt (_z_friend_state, 0); 
	}
	
	public void set_friend_state (int p_index, e_equip_state p_value)
	{
		string _z_friend_state = string.Format ("{0}{1}", _str_prefix_friend_status, p_index);
		PlayerPrefs.SetInt (_z_friend_state, (int)p_value);
	}
	#endregion
	
	#region --- SKILL_LEVEL, SKILL_STATUS ---
	
	public int get_skill_level (int p_index)
	{
		string _z_skill_level = string.Format ("{0}{1}", _str_prefix_skill_level, p_index);
		return PlayerPrefs.GetInt (_z_skill_level, 1);
	}
	
	public void set_skill_level (uint p_index, int p_value)
	{
		string _z_skill_level = string.Format ("{0}{1}", _str_prefix_skill_level, p_index);
		PlayerPrefs.SetInt (_z_skill_level, p_value);
	}
	
	public e_equip_state get_skill_state (int p_skill_id)
	{
		// An equipped skill wins over its stored status: if any of slots 0–4 holds p_skill_id,
		// EQUIP is returned. For example, if slot 2 holds 15, get_skill_state(15) returns EQUIP
		// whatever skill_status_15 holds. Slots holding 0 or less are skipped, so a skill id of 0
		// never matches a slot.
		for(int _i_k = 0; _i_k < 5; ++_i_k)
		{
			int _z_cur_skill_id = singleton.get_skill_slot(_i_k);
			if(_z_cur_skill_id <= 0)
				continue;
			if(p_skill_id == _z_cur_skill_id)
				return e_equip_state.EQUIP;
		}
		
		string _z_skill_state = string.Format ("{0}{1}", _str_prefix_skill_status, p_skill_id);
		return (e_equip_state)PlayerPrefs.GetInt (_z_skill_state, 0);
	}
	
	public void set_skill_state (int p_index, e_equip_state p_value)
	{
		string _z_skill_state = string.Format ("{0}{1}", _str_prefix_skill_status, p_index);
		PlayerPrefs.SetInt (_z_skill_state, (int)p_value);
	}
	#endregion		
	
	#region --- SKILL_SLOT ---
	
	public int get_skill_slot (int p_inx)
	{
		string _z_skill_slot = string.Format ("{0}{1}", _str_prefix_skill_slot, p_inx);
		// 0 is the empty-slot value.
		return PlayerPrefs.GetInt (_z_skill_slot, 0); 
	}
	
	public void set_skill_slot (int p_index, int p_value)
	{
		string _z_skill_slot = string.Format ("{0}{1}", _str_prefix_skill_slot, p_index);	
		PlayerPrefs.SetInt (_z_skill_slot, p_value);
	}
	#endregion
}
