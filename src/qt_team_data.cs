/*
 * Holds a team for play. qt_char_data describes one member: its stored character, weapon, items,
 * database id, spawned obj_container and battle values. qt_team_data keeps the members in
 * _lst_team together with a list of preload entries. clear hands each member's container back to
 * mgr_quest before wiping the data. get_team_count reads each entry's _b_dead flag while
 * get_count_alive asks the containers, so the two counts can differ. get_lst_update_crusader
 * copies changed crusader hp and cost values into a status list.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class qt_char_data
{
	public storage_char _char = new storage_char();
	public storage_item _weapon = new storage_item();
	public List<storage_item> _lst_item = new List<storage_item>();

	/// <summary>
	/// -1 means no slot; clear sets it back to -1.
	/// </summary>
	public int _slot = -1;
	public float _scale = 1.0f;
	public string _dbid = string.Empty;

	public obj_container _con;
	public FenteRio.st_avatar _avatar;
	public FenteRio.user_info _user_info;

	public bool _b_crusader;          
	public bool _b_personal_siege;            
	public int _hp_max;          
	public int _hp;              
	public int _cost;              
	public bool _b_dead;          

	public qt_char_data()
	{
	}

	public void clear()
	{
		_dbid = string.Empty;
		// clear nulls _char and _weapon instead of making new ones, so a cleared entry has to be
		// refilled before they are read.
		_char = null;
		_weapon = null;
        _lst_item.Clear();
		_slot = -1;
	    
        _con = null;
        _user_info = null;
        _avatar = null;

        _b_crusader = false;
        _b_personal_siege = false;
        _hp_max = 0;
        _hp = 0;
        _cost = 0;
        _b_dead = false;
    }
};

public class qt_team_data
{
    public FenteRio.user_info _user_info;
    public List<qt_char_data> _lst_team = new List<qt_char_data>();
    public List<pre_load_info> _lst_load = new List<pre_load_info>();
    public bool _b_all_dead;

    public int _index = -1;

    public qt_team_data()
    {
    }

    /// <summary>
    /// Each container is reset and removed from mgr_quest before the reference is dropped; then the
    /// entry itself is cleared and both lists are emptied.
    /// </summary>
    public void clear()
    {
        _index = -1;
        foreach (qt_char_data _data in _lst_team)
        {
            if (null != _data._con)
            {
                _data._con.reset_info();
                mgr_quest.singleton.remove_char(_data._con);
                _data._con = null;
            }
            _data.clear();
        }

        _lst_team.Clear();
        _lst_load.Clear();
    }

    /// <summary>
    /// Null entries and entries flagged dead are skipped: four entries with one null and one dead
    /// give 2.
    /// </summary>
    public int get_team_count() 
    { 
        int _cnt = 0; 

        for (int i = 0; i < _lst_team.Count; i++)
        {
            qt_char_data _data = _lst_team[i];

            if (null != _data)
            {
                if (_data._b_dead == true)
                    continue;

                _cnt++;
            }
        }

        return _cnt;
    }

    public qt_char_data get_team_member(int p_idx)
    {
        // A negative p_idx passes this check, and the list indexer then throws.
        if (_lst_team.Count <= 0 || _lst_team.Count <= p_idx)
        {
            return null;
        }
        return _lst_team[p_idx];
    }

    public bool is_exist_load_data(int p_id)
    {
        foreach (pre_load_info _data in _lst_load)
        {
            if (_data.info_res == p_id)
            {
                return true;
            }
        }
        return false;
    }

    public void add_pre_load_info(pre_load_info p_info)
    {
        _lst_load.Add(p_info);
    }

    /// <summary>
    /// Entries without a container are not counted, even when they are not flagged dead.
    /// </summary>
    public int get_count_alive()
    {
        int _cnt = 0;

        foreach (qt_char_data _data in _lst_team)
        {
            if (_data._con == null)
                continue;

            if (_data._con.is_dead() == false)
            {
                _cnt++;
            }
        }

        return _cnt;
    }

    /// <summary>
    /// Returns the first match, whose container may be null; an entry with a null _dbid throws
    /// here.
    /// </summary>
    public  obj_container get_con_by_id(string p_id)
    {
        foreach (qt_char_data _data in _lst_team)
        {
            if (_data._dbid.Equals(p_id))
            {
                return _data._con;
            }
        }
        return null;
    }

    /// <summary>
    /// _b_all_dead starts true and is cleared only by a member whose cost is unchanged and whose
    /// crusader hp is at most its current hp; such members are skipped. With crusader hp 50 and hp
    /// 60 the member is skipped; with 70 against 60 its values are recalculated and written.
    /// Members that take the update path leave the flag as it is.
    /// </summary>
    public void get_lst_update_crusader(ref FenteRio.st_avatar_status_list p_list, ref Dictionary<string, string> p_avatar_name_list_for_debuging)
    {
        _b_all_dead = true;

        foreach (qt_char_data _data in _lst_team)
        {
            obj_container _con = _data._con;
            if (_con != null)
            {               
                if (_con._crusader_cost == _con._skill._active._current_cost && _con._crusader_hp <= _con.get_hp())
                {
                    _b_all_dead = false;
                    continue;
                }

                _con.calc_crusader_value();

                p_list.set_status(_data._dbid, _con._crusader_hp, _con._crusader_cost);
                // Dictionary.Add throws if two members share an avatar db id.
                if(p_avatar_name_list_for_debuging != null)
                    p_avatar_name_list_for_debuging.Add(_con.get_avatar_db_id(), _con.get_avatar_name());
            }
        }
    }
}
