/*
 * Holds client-side records for a character (an avatar or an enemy), an inventory item, a quest, a
 * skill and a flat set of combat stats. Most records keep ids and levels and resolve their static
 * row from a singleton table (table_avatar, table_item, table_quest, table_skill) on first use.
 * Each table-backed getter then reads that row, returning a fixed default when the row or table is
 * missing. storage_char can be filled from a network message, a FenteRio.st_avatar, another
 * storage_char or an enemy row, and set_info fills its unset skill and weapon slots from the
 * avatar row. storage_skill also picks a weapon-specific resource row and instantiates trigger and
 * checker prefabs listed in the resource table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Lidgren.Network;
using FenteRio;

/// <summary>
/// Per-character record: identity, level, exp, chosen skill and weapon ids, the avatar row cached
/// in _info and, when _b_enemy is set, an enemy row.
/// </summary>
[System.Serializable]
public class storage_char 
{
 	/// <summary>
 	/// Read from the network as the first field, or set to the enemy's info_id by copy(info_enemy);
 	/// -1 means not yet assigned.
 	/// </summary>
 	public int        _id         = -1; 
	public int        _cid        = -1;
	/// <summary>
	/// Key into table_avatar used by set_info and get_data; -1 until assigned.
	/// </summary>
	public int        _id_avatar  = -1;
	
	public int		  _count 	  = 0;
	public int 		  _id_slot 	  = -1;
	public int 		  _lvl_char   = 1;
	public int        _lvl_skill  = 0;
	public int        _lvl_enchant = 0;
	/// <summary>
	/// In every skill slot below, set_info treats 0 as "take the avatar row's default" and turns a
	/// negative value into 0 without filling it. So -1 becomes 0 on the first call, and a second
	/// set_info would then fill it from the table.
	/// </summary>
	public int 		  _base_skill = 0;
	public int 		  _base_sub_skill = 0;
	public int		  _leader_skill = 0;
	public int        _active_skill = 0;
	public int 		  _assistant_skill = 0;
	public int        _passive_skill = 0;
	public int 		  _weapon_skill = 0;
	public int 		  _subelement_skill = 0;
	/// <summary>
	/// Weapon item id; get_weapon treats 0 or less as "use the avatar row's default weapon".
	/// </summary>
	public int        _weapon       = 0;
	public int        _socket_1     = 0;
	public int        _socket_2     = 0;
	public int        _socket_3     = 0;

	/// <summary>
	/// Skill ids; set_info copies the avatar row's list only while this is empty, so ids placed
	/// here first are kept.
	/// </summary>
	public List<int> _lst_skill = new List<int>();
	/// <summary>
	/// Handed out by reference through get_list_owned_skill; nothing in this class adds to it.
	/// </summary>
	List<st_skill> _lst_owned_skill = new List<st_skill>();

	public int  	  _exp        = 0;
	public int        _drop_exp   = 0;
	public bool 	  _b_base_skill = false;

	/// <summary>
	/// Gates get_enemy_data; only copy(info_enemy) sets it, and copy(storage_char) carries it over.
	/// </summary>
	public bool		  _b_enemy 	  = false;
	public info_avatar _info      = null;
	public info_enemy  _enemy     = null;

	public List<st_skill> get_list_owned_skill()
	{
		return _lst_owned_skill;
	}

	/// <summary>
	/// Stores the index before any lookup, so get_data can still resolve it later when the table
	/// singleton is not yet loaded. When the row is missing it shows a notice if the GUI exists,
	/// reports an error and leaves every slot untouched.
	/// </summary>
	public void set_info(int p_avatar_table_index)
	{
		_id_avatar = p_avatar_table_index;

		if(null == table_avatar.singleton)
			return;

		_info = table_avatar.singleton.find_avatar(p_avatar_table_index);

		if(null == _info)
		{
			if(null != mgr_gui.singleton)
			{
				string message = string.Format("there is no avatar info in table. index = {0}, nic : {1}, device_id : {2}", 
                                              p_avatar_table_index, web.singleton._user_info._name, util.get_device_id());
				
				mgr_gui.singleton.show_msg(e_ui_msg_type._e_notice, message, e_ui_msg._e_ok, null, null, null);				
			}
			log_reporter.ReportError(string.Format("there is no avatar info in table. index = {0}", p_avatar_table_index));
		}
		else
		{
            // Each pair below applies the same rule: 0 is filled from the row and a negative value
            // is clamped to 0.
            if(0 == _base_skill ) _base_skill = _info.info_base_skill;
            else if(0 > _base_skill) _base_skill = 0;

			if(0 == _base_sub_skill) _base_sub_skill = _info.info_base_sub_skill;
            else if(0 > _base_sub_skill) _base_sub_skill = 0;
            
            if(0 == _leader_skill ) _leader_skill = _info.info_leader_skill;
            else if(0 > _leader_skill) _leader_skill = 0;

			if(0 == _active_skill) _active_skill = _info.info_active_skill;
            else if(0 > _active_skill) _active_skill = 0;
           
            if(0 == _assistant_skill) _assistant_skill = _info.info_assistant_skill;
            else if(0 > _assistant_skill) _assistant_skill = 0;
            
            if(0 == _passive_skill) _passive_skill = _info.info_passive_skill;
            else if(0 > _passive_skill) _passive_skill = 0;

			if(0 == _weapon_skill) _weapon_skill = _info.info_weapon_skill;
            else if(0 > _weapon_skill) _weapon_skill = 0;

			if(0 == _subelement_skill) _subelement_skill = _info.info_subelement_skill;
            else if(0 > _subelement_skill) _subelement_skill = 0;

			// The weapon prefers the row's weapon set. Only when that is also 0 does it take
			// info_weapon; a negative set value gives 0 instead. Example: set 0 and weapon 5 gives
			// _weapon 5; set -2 gives 0.
			if(0 == _weapon) 
			{
                
				_weapon = _info.info_weapon_set;

                if(0 == _weapon)
                {
                    _weapon = _info.info_weapon;
                }
                else if(0 > _weapon)
                {
                    _weapon = 0;
                }
			}
			else if(0 > _weapon)
            {
                _weapon = 0;
            }

            if(0 == _lst_skill.Count)
            {
                _lst_skill.AddRange(_info._lst_skill);
            }
		}
	}

	/// <summary>
	/// Returns the record to an empty state, but _id_slot and _lvl_char become 0 rather than their
	/// initial -1 and 1. _lvl_enchant, _b_enemy, _info and _enemy are not touched.
	/// </summary>
	public void clear()
	{
		_id			   	  = -1;
		_cid			  = -1;
		_id_avatar        = -1;
		_count 	    	  = 0;
		_id_slot    	  = 0;
		_lvl_char   	  = 0;
		_lvl_skill        = 0;

		_base_skill   	  = 0;
		_base_sub_skill   = 0;
		_leader_skill 	  = 0;
	    _active_skill     = 0;
	    _assistant_skill  = 0;
	    _passive_skill    = 0;
		_weapon_skill     = 0;
		_subelement_skill = 0;
		_weapon           = 0;

	    _socket_1         = 0;
	    _socket_2         = 0;
	    _socket_3         = 0;

	    _exp              = 0;
		_drop_exp         = 0;
	    _b_base_skill     = false;

		_lst_skill.Clear();
	}

	/// <summary>
	/// Fills the fields carried by the server avatar struct; every other field keeps its value.
	/// </summary>
	public void copy(FenteRio.st_avatar p_char)
	{    
		_id_avatar		   = (int)p_char._index;
		_lvl_enchant       = (int)p_char._enchant_step;
		_exp               = (int)p_char._exp;
		// Must follow the _id_avatar assignment, because get_exp_type resolves the avatar row from
		// it; with no row the exp type falls back to 1.
		_lvl_char		   = util_avatar_stat.calculate_level(_exp, get_exp_type());

		// 무기 정보.
		if(null != p_char._st_equips && null != p_char._st_equips._weapon_st_item)
		{
			_weapon			= (int)p_char._st_equips._weapon_st_item._index;
		}      
	}

	/// <summary>
	/// Copies values, with _info cleared so the next get_data looks the row up again from the
	/// copied _id_avatar. _cid, _lvl_enchant and _b_base_skill are not copied, and the skill ids
	/// are appended to whatever this list already holds.
	/// </summary>
	public void copy(storage_char p_char)
	{    
        
		_id  			  = p_char._id;
		_id_avatar        = p_char._id_avatar;
		_info             = null;
		_count            = p_char._count;
		_id_slot          = p_char._id_slot;
		_lvl_char         = p_char._lvl_char;
		_lvl_skill        = p_char._lvl_skill;

		_base_skill       = p_char._base_skill;
		_base_sub_skill   = p_char._base_sub_skill;
		_leader_skill     = p_char._leader_skill;
	    _active_skill     = p_char._active_skill;
	    _assistant_skill  = p_char._assistant_skill;
	    _passive_skill    = p_char._passive_skill;
		_weapon_skill     = p_char._weapon_skill;
		_subelement_skill = p_char._subelement_skill;
		_weapon           = p_char._weapon;

	    _socket_1         = p_char._socket_1;
	    _socket_2         = p_char._socket_2;
	    _socket_3         = p_char._socket_3;

	    _exp              = p_char._exp;
		_drop_exp         = p_char._drop_exp;
		
		_b_enemy		  = p_char._b_enemy;
		_enemy			  = p_char._enemy;

		_lst_skill.AddRange(p_char._lst_skill);
	}

	
	// An enemy of the enemy table: its id is the code its kills are tallied under
	// (qt_transition.calc_perform), and get_enemy_data returns its row.
	public void copy(info_enemy p_enemy)
	{
		_id       = p_enemy.info_id;
		_b_enemy  = true;
		_enemy    = p_enemy;
	}

	/// <summary>
	/// Returns the cached row or resolves it once from _id_avatar and caches it. Each call made
	/// while the cache is empty logs a warning, and an error too when the lookup fails. Returns
	/// null if the table singleton is missing or the id has no row.
	/// </summary>
	public info_avatar get_data()
	{
		if(null != _info)
		{
			return _info;
		}
		else
		{
			log_reporter.ReportWarning("storage_avatar's _info is null.");
		}
			
		if(null == table_avatar.singleton)
		{
			log_reporter.ReportError("table avatar is null.");
			return null;
		}


		_info = table_avatar.singleton.find_avatar(_id_avatar);


		if(null == _info)
		{
			log_reporter.ReportError(string.Format("faild to find avatar in table. id : {0}", _id_avatar));
		}
		return _info;
	}

	public info_enemy get_enemy_data()
	{
		if(false == _b_enemy)
			return null;
		return _enemy;
	}

    /// <summary>
    /// Uses the record's own weapon id when it is positive. Otherwise it falls back to the avatar
    /// row's info_weapon; it returns null when the item table or that row is missing.
    /// </summary>
    public info_item get_weapon()
    {
		info_avatar tb_avatar = null;
        
		if(null == table_item.singleton)
		{
			return null;
		}
		

		if(0 >= _weapon)
		{
			tb_avatar = get_data();
			if(null == tb_avatar)
			{
				return null;
			}

			return table_item.singleton.find_item(tb_avatar.info_weapon);
		}
		else
		{
			return table_item.singleton.find_item(_weapon);
		}
	}

	/// <summary>
	/// This and the getters below call get_data to fill the cache, then read _info, which is the
	/// same object as data after a non-null return. Each returns its fallback when no row exists.
	/// </summary>
	public int get_table_id()
	{
		int id = 0;
		info_avatar data = get_data();
		if(null != data)
		{
			id = _info.info_id;
		}
		return id;
	}

	public int get_enchant_id()
	{
		int id = 0;
                info_avatar data = get_data();
                if(null != data)
                {
                        id = _info.info_enchant_id;
                }
                return id;
	}
	
	public int get_grade()
	{
		int grade = 0;
                info_avatar data = get_data();
                if(null != data)
                {
                        grade = _info.info_grade;
                }
                return grade;
	}

	public int get_portrait_type()
	{
		info_avatar data = get_data();
		if(null == data)
			return 0;
		
		return (int)data.info_dialog_camera;
	}
	
	public int get_preview_cam_type()
	{
		info_avatar data = get_data();
		if(null == data)
			return 0;
		
		return (int)data.info_preview_camera;
	}
	
	/// <summary>
	/// A prefix id of 0 or less means no prefix and yields an empty string; otherwise the text
	/// comes from table_string by key.
	/// </summary>
	public string get_prefix_01_name()
	{
		string prefix = string.Empty;

		info_avatar data = get_data();
		if(null != data && _info.info_prefix_01_id > 0)
		{
			prefix = table_string.singleton.get_string_by_key(_info.info_prefix_01_id);
		}

		return prefix;
	}

	public string get_prefix_02_name()
	{
		string prefix = string.Empty;
		
		info_avatar data = get_data();
		if(null != data && _info.info_prefix_02_id > 0)
		{
			prefix = table_string.singleton.get_string_by_key(_info.info_prefix_02_id);
		}
		
		return prefix;
	}

	public string get_prefix_03_name()
	{
		string prefix = string.Empty;
		
		info_avatar data = get_data();
		if(null != data && _info.info_prefix_03_id > 0)
		{
			prefix = table_string.singleton.get_string_by_key(_info.info_prefix_03_id);
		}
		
		return prefix;
	}

	public string get_name()
	{
		string name = string.Empty;

		info_avatar data = get_data();
		if(null != data && _info.info_name_id > 0)
		{
			name = table_string.singleton.get_string_by_key(_info.info_name_id);
		}

		return name;
	}

	/// <summary>
	/// Each non-empty prefix is followed by one space, so prefixes A and C give "A C " with a
	/// trailing space.
	/// </summary>
	public string get_prefix_name()
	{
		string prefix_01 = get_prefix_01_name();
		string prefix_02 = get_prefix_02_name();
		string prefix_03 = get_prefix_03_name();

		string prefix = string.Empty;

		if(false == string.IsNullOrEmpty(prefix_01))
		{
			prefix += prefix_01 + " ";
		}

		if(false == string.IsNullOrEmpty(prefix_02))
		{
			prefix += prefix_02 + " ";
		}

		if(false == string.IsNullOrEmpty(prefix_03))
		{
			prefix += prefix_03 + " ";
		}

		return prefix;
	}	

	/// <summary>
	/// Adds one more space after a non-empty prefix: prefix "A " and name "B" give "A  B". With no
	/// prefix only the name is returned.
	/// </summary>
	public string get_full_name()
	{
		string prefix = get_prefix_name();
		string name   = get_name();

		string full_name = string.Empty;

		if(false == string.IsNullOrEmpty(prefix))
		{
			full_name = prefix + " ";
		}

		full_name += name;

		return full_name;
	}

	/// <summary>
	/// Falls back to exp type 1 without a row; copy(st_avatar) depends on this when computing the
	/// level.
	/// </summary>
	public int get_exp_type()
	{
		int exp_type = 1;

		info_avatar data = get_data();
		if(null != data)
		{
			exp_type = _info.info_exp_type;
		}

		return exp_type;
	}

	public ZENVOVIA.e_class get_class()
	{
		ZENVOVIA.e_class char_class = ZENVOVIA.e_class.NONE;

		info_avatar data = get_data();
		if(null != data)
		{
			char_class = _info.info_class;
		}

		return char_class;
	}

	public ZENVOVIA.e_elem get_element()
	{
		ZENVOVIA.e_elem char_elem = ZENVOVIA.e_elem.ALL;

		info_avatar data = get_data();
		if(null != data)
		{
			char_elem = _info.info_element;
		}

		return char_elem;
	}

	/// <summary>
	/// Reads the same physical defense value as get_physic_defensive_power.
	/// </summary>
	public int get_defensive_power()
	{
		int def = 0;

		info_avatar data = get_data();
		if(null != data)
		{
			def = _info.info_PHY_DEF;
		}

		return def;
	}

    public int get_physic_defensive_power()
    {
        int def = 0;
        
        info_avatar data = get_data();
        if(null != data)
        {
            def = _info.info_PHY_DEF;
        }
        
        return def;
    }

    public int get_magic_defensive_power()
    {
        int def = 0;
        
        info_avatar data = get_data();
        if(null != data)
        {
            def = _info.info_MAG_DEF;
        }
        
        return def; 
    }

    public int get_attack_power()
    {
        int atk = 0;
        
        info_avatar data = get_data();
        if(null != data)
        {
            atk = _info.info_ATK;
        }
        
        return atk;
    }

	public int get_hp()
	{
		int hp = 0;

		info_avatar data = get_data();
		if(null != data)
		{
			hp = _info.info_HP;
		}	

		return hp;
	}

	public int get_level()
	{
		return _lvl_char;
	}

	public int get_enchant()
	{
		return _lvl_enchant;
	}
	
	public void set_enchant(int p_enchant_step)
	{
		_lvl_enchant = p_enchant_step;
	}

	/// <summary>
	/// An info_atlas of 0 or less means the avatar has no atlas, and the atlas, load and texture
	/// methods return null or false for it.
	/// </summary>
	public UIAtlas get_atlas()
	{
		info_avatar data = get_data();
		if(null != data && 0 < data.info_atlas)
		{
			return mgr_gui.singleton.get_ui_atlas(data.info_atlas);
		}

		return null;
	}

	public UIAtlas get_atlas_lu()
	{
		info_avatar data = get_data();
		if(null != data && 0 < data.info_atlas)
		{
			return mgr_gui.singleton.get_ui_atlas_lu(data.info_atlas);
		}
		return null;
	}

	/// <summary>
	/// Starts loading through mgr_obj with the caller's callback. Returns mgr_obj's result, or
	/// false when there is no row or atlas.
	/// </summary>
	public bool load_atlas(query_async_load p_callback)
	{
		info_avatar data = get_data();
		if(null != data && 0 < data.info_atlas)
		{
			return mgr_obj.singleton.load_ui_atlas(data.info_atlas, p_callback);
		}
		return false;
	}

	public bool load_atlas_lu(query_async_load p_callback)
	{
		info_avatar data = get_data();
		if(null != data && 0 < data.info_atlas)
		{
			return mgr_obj.singleton.load_ui_atlas_lu(data.info_atlas, p_callback);
		}
		return false;
	}

	public Texture get_texture()
	{
		info_avatar data = get_data();
		if(null !=  data && 0 < data.info_atlas)
		{
			return mgr_gui.singleton.load_ui_texture(data.info_atlas);
		}

		return null;
	}


	public string get_icon()
	{
		info_avatar data = get_data();
		if(null != data)
		{
			return data.info_icon;
		}
		return string.Empty;
	}
	
	public int get_max_level()
	{
		info_avatar data = get_data();
		if(null != data)
		{
			return data.info_max_level;		
		}
	
		return 0;	
	}

    public int get_max_soul()
    {
        info_avatar data = get_data();
        if(null != data)
        {
            return data.info_soul_max;      
        }
        
        return 0; 
    }

	/// <summary>
	/// Picks the first attack's motion count only when o is 1; any other value reads the second
	/// attack's count.
	/// </summary>
	public int get_attack_motion_count(int o)
	{
		info_avatar data = get_data();
		if(null != data)
		{
            if(1 == o)
            {
			    return data.info_attack01_cnt;
            }
            else
            {
                return data.info_attack02_cnt;
            }
		}

		return 0;
	}

	public int get_max_enchant_step()
	{
		info_avatar data = get_data();
		if(null != data)
		{
			return data.info_max_enchant;
		}

		return 0;
	}

	public ZENVOVIA.e_figure_view_type get_figure_view()
	{
		info_avatar data = get_data();
		if(null != data)
		{
			return data.info_figure_view;
		}

		return ZENVOVIA.e_figure_view_type.NONE;
	}

	public int get_figure_mode_scene_id()
	{
		info_avatar data = get_data();
		if(null != data)
		{
			return data.info_figure_scene_id;
		}

		return 0;
	}

	public int get_set_id()
	{
		info_avatar data = get_data();
		if(null != data)
		{
			return data.info_set_id;
		}
		
		return 0;	
	}

	public ZENVOVIA.e_weapon get_weapon_type()
	{
		info_avatar data = get_data();
		if(null != data)
		{
			return data.info_weapon_type;
		}
		return ZENVOVIA.e_weapon.NONE;
	}


    /// <summary>
    /// Reads seven Int32 values in a fixed order that write sends in the same order, so both
    /// methods must change together. No other field travels over the network.
    /// </summary>
    public void read(NetIncomingMessage _im)
    {
        _id             = _im.ReadInt32();    // dbid, db exhan_num
        _id_avatar      = _im.ReadInt32();    // 캐릭터 테이블 값.
        _count          = _im.ReadInt32();    // 개수.
        _id_slot        = _im.ReadInt32();    // 슬롯 정보.	
        _lvl_char       = _im.ReadInt32();    // 캐릭터 레벨.
        _lvl_skill      = _im.ReadInt32();    // 캐릭터 스킬 레벨.
        _exp            = _im.ReadInt32();   // 경험치.
    }

    public void write(NetOutgoingMessage _om)
    {
        _om.Write(_id);
        _om.Write(_id_avatar);
        _om.Write(_count);
        _om.Write(_id_slot);
        _om.Write(_lvl_char);
        _om.Write(_lvl_skill);
        _om.Write(_exp);
	}
}

/// <summary>
/// Inventory item record; the table id is private so every change passes through set_item_table_id,
/// which drops the cached row.
/// </summary>
[System.Serializable]
public class storage_item 
{
 	public string _db_id 	= string.Empty; 
	public int    _id       = -1;
	/// <summary>
	/// Item table id; below 1 it means no item and get_data never looks it up.
	/// </summary>
	private int   _id_item  = -1;
	public int    _count    = 0;
	public int 	  _id_slot  = 0;
	public int 	  _lvl_char = 0;
	public int 	  _lvl_skill = 0;
	
	public int _exp    = 0;

	public bool _equipped = false;
	public long	_char_net_id;

	public info_item _info   = null;
	private st_item _st_item = null;

	/// <summary>
	/// UI places that currently have this item selected; set_selected_from keeps at most one entry
	/// per place.
	/// </summary>
	private List<e_selected_from> _selected_list = new List<e_selected_from>();

	public void set_item_table_id(int p_table_id)
	{
		_info = null;
		_id_item = p_table_id;
	}
	
	public int get_item_table_id()
	{
		return _id_item;
	}


	/// <summary>
	/// Returns the cached row, or looks up _id_item once and caches it. Ids below 1 and a missing
	/// table return null silently; only an id with no row logs an error.
	/// </summary>
	public info_item get_data()
	{
		if(null != _info)
		{
			return _info;
		}

		if(_id_item < 1)
		{
			return null;
		}

		if(null == table_item.singleton)
		{
			return null;
		}

		_info = table_item.singleton.find_item(_id_item);


		if(null == _info)
		{
			log_reporter.ReportError(string.Format("can't find info_item. id:{0}", _id_item));
		}

		return _info;
	}

	public void set_st_item(st_item p_st_item)
	{
		_st_item = p_st_item;
	}
	
	public st_item get_st_item()
	{
		return _st_item;
	}
		
	public void set_equipped(bool p_equipped)
	{
		_equipped = p_equipped;
	}
	
	public bool is_equipped()
	{
		return _equipped;
	}

	/// <summary>
	/// Resets ids, counts and selections and drops the cached row; _equipped, _char_net_id and
	/// _st_item keep their values.
	/// </summary>
	public void clear()
	{
		_db_id 			  = string.Empty;
		_id               = -1;
		set_item_table_id(-1);

		_count            = 0;
		_id_slot          = 0;
		_lvl_char         = 0;
		_lvl_skill        = 0;
		_exp              = 0;
		_info 		      = null;

		clear_selected();
	}

	// UI에서 선택되어 있음을 표시.
	public void set_selected_from(e_selected_from p_selected_from, bool p_select)
	{
		if(p_select)
		{
			if(false == is_selected_from(p_selected_from))
			{
				_selected_list.Add(p_selected_from);
			}
		}
		else
		{
			if(true == is_selected_from(p_selected_from))
			{
				_selected_list.Remove(p_selected_from);
			}
		}
	}
	
	public bool is_selected_from(e_selected_from p_selected_from)
	{
		return _selected_list.Contains(p_selected_from);
	}
	
	public void clear_selected()
	{
		_selected_list.Clear();
	}
}

/// <summary>
/// Quest progress record tied to a quest row and its form row.
/// </summary>
public class storage_quest 
{
	public int      _index      	= 0;
	public int 		_idx_quest		= 0;
	public bool     _complete	   	= false;
	public bool	    _reward    		= false;	
	public int      _exp			= 0;

	public info_quest _quest = null;
	public info_quest_form _form = null;

	/// <summary>
	/// Only a found quest updates _idx_quest and _form; on a miss _quest becomes null while the
	/// earlier _idx_quest and _form stay.
	/// </summary>
	public void set_info(int p_id)
	{
		_quest = table_quest.singleton.find_quest(p_id);
		if(null != _quest)
		{
			_idx_quest = p_id;

			_form = table_quest_form.singleton.find_quest_form(_quest.info_quest_form_idx);
		}	
	}


	/// <summary>
	/// Returns 0 when no quest row is attached; otherwise the row's next quest id.
	/// </summary>
	public int get_next()
	{
		if(null == _quest)
		{
			return 0;
		}

		return _quest.info_next_quest;
	}

	public int get_reward()
	{
		if(null == _quest)
		{
			return 0;
		}
		return _quest.info_reward;
	}
}

/// <summary>
/// Skill record that pairs the skill row (_info) with a resource row (_res) chosen by weapon type;
/// most getters return a fixed default when the needed row is null.
/// </summary>
[System.Serializable]
public class storage_skill
{
	public int _id 		= 0; 
	public int _level   = 0;

	public bool _b_open = false;
	public info_skill     _info = null;
	public info_skill_res _res  = null;
	public obj_container _owner = null;

	public int _id_skill = -1;


	/// <summary>
	/// Looks up the user's owned skill by this skill's table id and defaults to level 1 when the
	/// user has none. It reads _info without a check, so set_info must have found a row first.
	/// </summary>
	public int get_skill_level()
	{
		int level = 1;

		st_skill st_skill = web.singleton._user_info.get_st_skill((uint)_info.info_id);

		if(null != st_skill)
		{
			level = (int)st_skill._level;
		}
		
		return level;
	}

	/// <summary>
	/// Resets only the two ids; _level, _b_open, _info and _res keep their values.
	/// </summary>
	public void clear()
	{
		_id		   = -1;
		_id_skill  = -1;
	}

	/// <summary>
	/// Shares the source's _info and _res references rather than duplicating the rows; _owner is
	/// not copied.
	/// </summary>
	public void copy(storage_skill p_ref)
	{
		_id       = p_ref._id;
		_id_skill = p_ref._id_skill;
		_level    = p_ref._level;
		_b_open   = p_ref._b_open;
    
		_info     = p_ref._info;
		_res      = p_ref._res;
	}

	/// <summary>
	/// The resource row depends on the weapon type passed in; change_res_info swaps it for a new
	/// weapon while keeping the same skill row.
	/// </summary>
	public void set_info(int p_id_skill, ZENVOVIA.e_weapon p_weapon)
	{
		_id_skill = p_id_skill;
		_info = table_skill.singleton.find_data(_id_skill);
		if(null != _info)
		{	
			_res = _info.get_res_by_weapon(p_weapon);
		}
	}
	
	public void change_res_info(ZENVOVIA.e_weapon p_weapon)
	{
		if(null != _info)
		{	
			_res = _info.get_res_by_weapon(p_weapon);
		}
	}
	

	public string get_skill_name()
	{
		if(null == _info)
		{
			return string.Empty;
		}

		return _info.get_skill_name();
	}

	public int get_id()
	{
		return _id;
	}

	public int get_skill_id()
	{
		if(null == _info)
			return -1;
		
		return _info.info_id;
	}
	
	public int get_skill_cost()
	{
		if(null == _info)
			return -1;
		
		return _info.info_cost;
	}

	public float get_skill_initial_cool_time()
	{
		if(null == _info)
			return 0f;
		
		return _info.info_initial_cool_time;
	}

	public float get_cool_time()
	{
		if(null == _info)
			return 0f;
		
		return 0f;
	}

	public float get_cool_time_group()
	{
		if(null == _info)
			return 0f;
		
		return 0f;
	}

	/// <summary>
	/// Returns -1 with a debug log when no resource row is chosen or the index is negative.
	/// </summary>
	public int get_ani(int p_idx)
	{
		if(null == _res)
		{
			Debug.Log(string.Format("storage skill get_ani {0} null == _res",p_idx));
			return -1;
		}

		if(0 > p_idx)
		{
			Debug.Log(string.Format("storage skill get_ani {0} p_idx < 0",p_idx));
			return -1;
		}
	
		return _res.info_lst_ani[p_idx];
	}

	public ZENVOVIA.e_area get_area()
	{
		if(null == _res)
			return ZENVOVIA.e_area.ARC;
		
		return _res.info_area;
	}

	public float get_fov()
	{
		if(null == _res)
			return 0f;
		
		return _res.info_fov;
	}

	public float get_near()
	{
		if(null == _info)
			return 0f;
		
		return _info.info_min_range;

	}
	
	public float get_far()
	{
		if(null == _info)
			return 0f;
		
		return _info.info_max_range;
	}

	public ZENVOVIA.e_skill_equip get_skill_equip()
	{
		if(null == _info)
			return ZENVOVIA.e_skill_equip.BASE;
		
		return ZENVOVIA.e_skill_equip.BASE;
	}

	public UIAtlas get_atlas()
	{
		if(null == _info)
			return null;
		
		return mgr_gui.singleton.get_ui_atlas(_info.info_atlas);
	}

	public string get_icon()
	{
		if(null == _info)
			return string.Empty;
		
		return _info.info_icon;
	}

	public int get_production()
	{
		return 0;
	}

	public float get_cast_time()
	{
		if(null == _info)
			return 0f;
		
		return 0f;
	}

	public ZENVOVIA.e_skill_type get_skill_type()
	{
		if(null == _res)
			return ZENVOVIA.e_skill_type.ACTOR;
		
		return _res.info_skilltype;
	}

	public ZENVOVIA.e_skill_start get_skill_start()
	{
		if(null == _res)
			return ZENVOVIA.e_skill_start.AVA_BOT;
		
		return _res.info_startpos;
	}

	public ZENVOVIA.e_skill_force get_skill_force()
	{
		if(null == _res)
			return ZENVOVIA.e_skill_force.NONE;
		
		return _res.info_forcetype;
	}

	public ZENVOVIA.e_skill_start get_skill_start_effpos()
	{
		if(null == _res)
			return ZENVOVIA.e_skill_start.AVA_BOT;
		
		return _res.info_start_effpos;
	}

	public int get_aniuse()
	{
		if(null == _res)
			return 0;
		
		return _res.info_aniuse;
	}

	public float get_apply_time()
	{
		if(null == _res)
			return 0f;
		
		return _res.info_apply;
	}
	
	public float get_interval()
	{
		if(null == _res)
			return 0f;
		
		return _res.info_interval;
	}

	public int get_strat_eff()
	{
		if(null == _res)
			return 0;
		
		return _res.info_start_eff;
	}

	/// <summary>
	/// Overload that returns the effect entry at the index, or null when there is no resource row,
	/// the list is empty or the index is past the end.
	/// </summary>
	public skill_pos_id get_strat_eff(int p_idx)
	{
		if(null == _res)
			return null;

		if(0 == _res._lst_effect.Count || _res._lst_effect.Count <= p_idx)
			return null;

		return _res._lst_effect[p_idx]; 
	}

	public int get_beaten_eff()
	{
		if(null == _res)
			return 0;
		
		return _res.info_beaten_eff;
	}

	public int get_beaten_eff_friend()
	{
		if(null == _res)
			return 0;
		
		return _res.info_beaten_player;
	}

	public int get_beaten_eff_enemy()
	{
		if(null == _res)
			return 0;
		
		return _res.info_beaten_enemy;
	}

    public int get_eff_explosion()
    {
        if(null == _res)
            return 0;
        
        return _res.info_expolsion_eff;
    }

	public int get_start_sd()
	{
		if(null == _res)
			return 0;
		
		return _res.info_start_sd;
	}

	public int get_beaten_sd()
	{
		if(null == _res)
			return 0;
		
		return _res.info_beaten_sd;
	}

	public int get_effectattach()
	{
		if(null == _res)
			return 0;
		
		return _res.info_effectattach;
	}

	public int get_checker()
	{
		if(null == _res)
			return 0;
		
		return _res.info_checker;
	}

	public Color get_beaten_color()
	{
		if(null == _res)
			return Color.white;
		
		return _res.info_beatem_color;
	}

	public float get_beaten_time()
	{
		if(null == _res)
			return 0.1f;
		
		return _res.info_beaten_time;
	}

    public int get_posbeaten_use()
    {
        if(null == _res)
            return 0;
        
        return _res.info_posbeaten_use;
    }

	public ZENVOVIA.e_interface_target get_interface_target()
	{
		return ZENVOVIA.e_interface_target.NONE;
	}

    // usage
    // 1. before trigger system.
	public trigger_skill create_trigger_skill(obj_container p_con_owner, obj_container p_target)
	{
		if(null == _res)
		{
			return null;
		}

		data_resource res_trigger = table_resource.singleton.find_info(_res.info_trigger);
		if(null == res_trigger)
		{
			return null;
		}

		UnityEngine.Object res_obj = mgr_resource.singleton.Load(res_trigger._bundle_name, res_trigger._name);
		if(null == res_obj)
		{
			return null;
		}
		
		GameObject obj = UnityEngine.Object.Instantiate(res_obj) as GameObject;
		if(null == obj)
		{
		    Debug.Log(string.Format("error create_trigger_skill _info  {0} {1}", res_trigger._bundle_name, res_trigger._name));
		    return null;
		}
		
		trigger_skill p_trigger = obj.GetComponent<trigger_skill>();
    
		if(null == p_trigger)
		{
			return null;
		}
		
        // The target is optional, but the owner is dereferenced and must not be null.
        if(null != p_target)
        {
            p_trigger._tf_target = p_target.get_tf();
            p_trigger._target_cid = p_target.get_cid(); 
        }
        p_trigger._con_owner = p_con_owner;
        p_trigger._owner_cid = p_con_owner.get_cid();
    
		// Fills the trigger's own skill data from this record through its copy method.
		p_trigger._info.copy(this);
		
		return p_trigger;	
	}


    // usage
    // 1. create skill checker
    // 2. create heal entinty...
    public skill_checker create_checker(int p_res, obj_container p_con_owner)
    {
        data_resource res_checker = table_resource.singleton.find_info(p_res);
        if(null == res_checker)
        {
            log_reporter.ReportError(string.Format("There is no resource in table resource. id = {0}", p_res));
        }

        if(null == res_checker)
        {
            return null;
        }


        GameObject obj = UnityEngine.Object.Instantiate(mgr_resource.singleton.Load(res_checker._bundle_name, res_checker._name), Vector3.zero, Quaternion.identity) as GameObject;
		if(null == obj)
		{
		    return null;
		}
		
        if(null != p_con_owner)
        {
            obj.transform.parent = p_con_owner.transform;
        }

		skill_checker checker = obj.GetComponent<skill_checker>();

		
	    if(null != checker)
	    {
	        checker._owner = p_con_owner;
	    }

        return checker;
    }

    /// <summary>
    /// Both bodies are empty, so skills send and receive nothing over the network.
    /// </summary>
    public void read(NetIncomingMessage _im)
    {
    }

    public void write(NetOutgoingMessage _om)
    {
    }

    /// <summary>
    /// Wires an already created trigger the same way create_trigger_skill does after instantiating
    /// one.
    /// </summary>
    public void copy_trigger_skill(trigger_skill p_trigger, obj_container p_con_owner, obj_container p_target)
    {
        if(null != p_target)
        {
            p_trigger._tf_target = p_target.get_tf();
            p_trigger._target_cid = p_target.get_cid(); 
        }
        p_trigger._con_owner = p_con_owner;
        p_trigger._owner_cid = p_con_owner.get_cid();
        
        p_trigger._info.copy(this);
    }
}

[System.Serializable]
public class storage_stat
{
	// Common Stat. Same to user info's storage values.
	public float _add_phy_damage;
	public float _add_mag_damage;
	public float _atk;
	public float _atk_rate;
	public float _atk_speed;
	public float _atk_speed_rate;
	public float _cool_time_group;
	public float _critical_rate;
	public float _critical_damage;
	public float _damage_rate;
	public float _phy_def;
	public float _mag_def;
	public float _dodge_rate;
	public float _fightback;
	public float _hit_rate;
	public float _hp;
	public float _hp_from_atk;
	public float _hp_from_dam;
	public float _hp_max;
	public float _move_speed;
	public float _multiple_element;
	public float _recovery_hp;
	public float _lucky_coin;
	public float _lucky_avatar;
	public float _lucky_item;
	public float _lucky_exp;
	public float _lucky_exp_rank;
	public float _reduce_damage_rate;

	/// <summary>
	/// Zeroes all 28 fields; copy overwrites all 28, so a new stat field needs a line in both
	/// methods.
	/// </summary>
	public void clear()
	{
		_add_phy_damage		= 0f;
		_add_mag_damage		= 0f;
		_atk				= 0f;
		_atk_rate			= 0f;
		_atk_speed			= 0f;
		_atk_speed_rate		= 0f;
		_cool_time_group	= 0f;
		_critical_rate		= 0f;
		_critical_damage	= 0f;
		_damage_rate		= 0f;
		_phy_def			= 0f;
		_mag_def			= 0f;
		_dodge_rate			= 0f;
		_fightback			= 0f;
		_hit_rate			= 0f;
		_hp					= 0f;
		_hp_from_atk		= 0f;
		_hp_from_dam		= 0f;
		_hp_max				= 0f;
		_move_speed			= 0f;
		_multiple_element	= 0f;
		_recovery_hp		= 0f;
		_lucky_coin			= 0f;
		_lucky_avatar		= 0f;
		_lucky_item			= 0f;
		_lucky_exp			= 0f;
		_lucky_exp_rank		= 0f;
		_reduce_damage_rate	= 0f;
	}

	public void copy(storage_stat p_val)
	{
		_add_phy_damage		= p_val._add_phy_damage;
		_add_mag_damage		= p_val._add_mag_damage;
		_atk				= p_val._atk;
		_atk_rate			= p_val._atk_rate;
		_atk_speed			= p_val._atk_speed;
		_atk_speed_rate		= p_val._atk_speed_rate;
		_cool_time_group	= p_val._cool_time_group;
		_critical_damage	= p_val._critical_damage;
		_critical_rate		= p_val._critical_rate;
		_damage_rate		= p_val._damage_rate;
		_phy_def			= p_val._phy_def;
		_mag_def			= p_val._mag_def;
		_dodge_rate			= p_val._dodge_rate;
		_fightback			= p_val._fightback;
		_hit_rate			= p_val._hit_rate;
		_hp					= p_val._hp;
		_hp_from_atk		= p_val._hp_from_atk;
		_hp_from_dam		= p_val._hp_from_dam;
		_hp_max				= p_val._hp_max;
		_move_speed			= p_val._move_speed;
		_multiple_element	= p_val._multiple_element;
		_recovery_hp		= p_val._recovery_hp;
		_lucky_coin			= p_val._lucky_coin;
		_lucky_avatar		= p_val._lucky_avatar;
		_lucky_item			= p_val._lucky_item;
		_lucky_exp			= p_val._lucky_exp;
		_lucky_exp_rank		= p_val._lucky_exp_rank;
		_reduce_damage_rate	= p_val._reduce_damage_rate;
	}
}
