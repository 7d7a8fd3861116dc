/*
 * Holds one data_item_inven per player id, reached through a static singleton that Awake sets.
 * Most item queries work on the local user's inventory, found through obj_control.get_user_aid.
 * Both item-creation entry points go through create_and_add_item_inner, which either builds a
 * storage_item from a st_item with a new id from _gen_id_item or adds a given storage_item, and
 * then attaches the st_item. Item removal deletes the entry from the web singleton's user info as
 * well as from the inventory.
 */
using UnityEngine;
using System.Collections.Generic;

public class mgr_inven : MonoBehaviour
{
	/// <summary>
	/// Keyed by the player's aid string.
	/// </summary>
	public Dictionary<string, data_item_inven> _dic_inven = new Dictionary<string, data_item_inven>();

	public gen_id _gen_id_item = new gen_id();
	/// <summary>
	/// A separate gen_id from _gen_id_item, so ids drawn from each advance independently.
	/// </summary>
	public gen_id _gen_id_char = new gen_id();

	enum e_item_create_type
	{
		with_st_item = 0,
		with_storage_item,
	}

	/// <summary>
	/// Null until an instance's Awake runs. A later Awake replaces it.
	/// </summary>
	static mgr_inven _singleton = null;

	public static mgr_inven singleton
	{
		get
		{
			return _singleton;
		}
	}
	
	void Awake()
	{
		_singleton = this;
	}
	
	void Start()
	{
	}

	void Update()
	{
	}

	/// <summary>
	/// Logs an error when the player has no inventory. find_player_inven makes the same lookup
	/// without logging.
	/// </summary>
	public data_item_inven get_player_inven(string p_player_aid)
	{
		if(!_dic_inven.ContainsKey(p_player_aid))
		{
			log_reporter.ReportError( string.Format( "There is no inven for player : {0}.", p_player_aid));
			return null;
		}
		
		return _dic_inven[p_player_aid];
	}

	public data_item_inven find_player_inven(string p_player_aid)
	{
		if(!_dic_inven.ContainsKey(p_player_aid))
		{
			return null;
		}
		
		return _dic_inven[p_player_aid];
	}

	/// <summary>
	/// A duplicate aid is refused with null, so an existing inventory is never replaced here.
	/// </summary>
	public data_item_inven create_inven(string p_player_aid)
	{
		if(_dic_inven.ContainsKey(p_player_aid))
		{
			log_reporter.ReportError( string.Format( " player id:{0}'s inven is already exist.", p_player_aid));
			return null;
		}
		
		data_item_inven temp_inven = new data_item_inven();
		_dic_inven[ p_player_aid] = temp_inven;
		
		return temp_inven;
	}

	public void remove_inven(string p_player_aid)
	{
		// The local user's own inventory is kept. Only other players' inventories are removed
		// here.
		if(FenteRio.web.singleton._user_info._aid == p_player_aid)
		{
			return;
		}
		
		if(!_dic_inven.ContainsKey(p_player_aid))
		{
			log_reporter.ReportError( string.Format( " player id:{0}'s inven is not exist.", p_player_aid));
			return;
		}
		
		_dic_inven.Remove(p_player_aid);
	}

	/// <summary>
	/// Builds a new list on each call, so callers may change it. The list is empty when the local
	/// user has no inventory.
	/// </summary>
	public List<char_item> get_all_item_by_list()
	{
		List<char_item> filtered_item_list = new List<char_item>();

		string user_id = obj_control.get_user_aid();
		data_item_inven inven = get_player_inven( user_id );
        if (inven != null)
		{
			foreach (char_item item in inven._dic_item.Values)
			{
				filtered_item_list.Add(item);
			}
		}
		
		return filtered_item_list;
	}

	/// <summary>
	/// Returns the unequipped items and counts the equipped ones through the ref parameter.
	/// Example: 5 items with 2 equipped returns 3 items and sets the count to 2. The loop runs
	/// backwards so removals don't shift entries that are still to be visited.
	/// </summary>
	public List<char_item> get_filtered_out_item_list(ref int _equip_item_count )
	{
		List<char_item> filtered_item_list = get_all_item_by_list();
		
		_equip_item_count = 0;
		if (filtered_item_list.Count <= 0)
		{
			return filtered_item_list;
		}

		for (int i = filtered_item_list.Count -1; 0 <= i; i--)
		{
			bool bRemove = false;
			char_item temp_item = filtered_item_list[i];
			if (temp_item.is_equipped())
			{
				bRemove = true;
				_equip_item_count++;
			}
			
			if (bRemove)
			{
				filtered_item_list.Remove(temp_item);
			}
		}
		
		return filtered_item_list;
	}

	/// <summary>
	/// Counts every item, equipped or not.
	/// </summary>
	public int get_number_of_item()
	{
		string user_id = obj_control.get_user_aid();
		data_item_inven inven = get_player_inven( user_id );
		return inven._dic_item.Count;
	}

	public int get_holding_amount_by_table_id( int p_table_id)
	{
		string user_id = obj_control.get_user_aid();
		data_item_inven inven = get_player_inven( user_id );
		return inven.get_holding_amount_by_table_id( p_table_id);
	}

	/// <summary>
	/// Counts the local user's items for which is_exclusive_weapon reports true for the given
	/// avatar. Null entries are skipped.
	/// </summary>
	public int get_holding_amount_of_avatars_exclusive_weapon(info_avatar p_info_avatar)
	{
		List<char_item> filtered_item_list = get_all_item_by_list();
		int count = 0;
		if (filtered_item_list.Count <= 0)
			return 0;
		
		for (int i = 0; i < filtered_item_list.Count; i++)
		{
			char_item iterator_item = filtered_item_list[i];
			if (iterator_item == null)
				continue;
			
			if (iterator_item.is_exclusive_weapon(p_info_avatar))
			{
				count++;
			}
		}
		
		return count;
	}

	public char_item find_item( string p_player, string p_db_id)
	{
		if (! _dic_inven.ContainsKey(p_player) )
		{
			return null;
		}
		
        data_item_inven temp_inven = _dic_inven[p_player];
        return temp_inven.find_item(p_db_id);
	}

	public char_item create_and_add_item_from_st_item( string p_user_aid, FenteRio.st_item p_st_item)
	{
		char_item temp_add_item = create_and_add_item_inner( p_user_aid, e_item_create_type.with_st_item, null, p_st_item);
		return temp_add_item;
	}
	
	public char_item create_and_add_item_from_storage_item( string p_user_aid, storage_item p_storage_item, FenteRio.st_item p_st_item = null)
	{
		char_item temp_add_item = create_and_add_item_inner( p_user_aid, e_item_create_type.with_storage_item, p_storage_item, p_st_item);
		return temp_add_item;
	}

	/// <summary>
	/// The target inventory must already exist (see create_inven). Otherwise the method logs an
	/// error and returns null.
	/// </summary>
	char_item create_and_add_item_inner( string p_user_aid, e_item_create_type p_e_item_create_type, storage_item p_storage_item, FenteRio.st_item p_st_item)
	{
		string user_aid = p_user_aid;
		data_item_inven temp_inven = get_player_inven(user_aid);
		if(temp_inven == null)
		{
			log_reporter.ReportError( string.Format( "player id : {0}'s inven is null.", user_aid ));
			return null;
		}
		
		char_item temp_add_item = null;

		switch(p_e_item_create_type)
		{
		case e_item_create_type.with_st_item:
			// The new storage_item takes its db id from the st_item's _id and its table id from
			// _index. It also gets a fresh local id from _gen_id_item.
			storage_item temp_storage_item = new storage_item();
			temp_storage_item._db_id = (string)p_st_item._id;
			temp_storage_item._id = mgr_inven.singleton._gen_id_item.get_id();
			temp_storage_item.set_item_table_id((int)p_st_item._index);
			
			temp_add_item = temp_inven.add_item( temp_storage_item );
			temp_add_item.set_st_item( p_st_item );
			break;

		case e_item_create_type.with_storage_item:
			// An empty db id or a table id of -1 rejects the item before anything is added.
			if (string.IsNullOrEmpty( p_storage_item._db_id ))
			{
				log_reporter.ReportError( "fail to create item. db id is null.");
				return null;
			}
			
			if (p_storage_item.get_item_table_id() == -1)
			{
				log_reporter.ReportError( "fail to create item. table id is null.");
				return null;
			}

			temp_add_item = temp_inven.add_item( p_storage_item );

            // Without a given st_item, one is looked up in the web singleton's user info by db id.
            // If none is found there either, the item stays in the inventory without one.
            if (p_st_item == null)
            {
				p_st_item = FenteRio.web.singleton._user_info.get_st_item(p_storage_item._db_id);
            }

			if (p_st_item != null)
			{
				temp_add_item.set_st_item( p_st_item );
			}
			break;

		default:
			break;
		}
		
		if (temp_add_item == null)
		{
			log_reporter.ReportError( "faild to add item to inven.");
			return null;
		}

		return temp_add_item;
	}

	/// <summary>
	/// An unknown player returns before anything changes. Otherwise the item leaves the user info
	/// first and then the inventory.
	/// </summary>
	public void remove_item( string p_player, string p_db_id)
	{
		if (! _dic_inven.ContainsKey(p_player) )
		{
			return;
		}

        FenteRio.web.singleton._user_info.remove_item(p_db_id);

        data_item_inven temp_inven = null;

        temp_inven = _dic_inven[p_player];
        
        temp_inven.remove_item(p_db_id);
	}

	public void remove_item_by_selling(string p_player, string p_db_id)
	{
		remove_item(p_player, p_db_id);
    }

	/// <summary>
	/// Each db id is removed in turn through remove_item.
	/// </summary>
	public void remove_item_by_selling(string p_player, List<string> p_db_ids)
	{
        foreach (string db_id in p_db_ids)
        {
			remove_item(p_player, db_id);
		}
	}

	public obj_container find_char(string p_player, int p_cid)
	{
		if (! _dic_inven.ContainsKey(p_player) )
		{
			return null;
		}
		
		data_item_inven temp_inven = _dic_inven[p_player];
		return temp_inven.find_char(p_cid);
	}
	
	public bool has_avatar_by_avatar_table_index(string p_player, int p_avatar_index)
	{
        data_item_inven temp_inven = get_player_inven(p_player);
        if (temp_inven == null)
        {
			log_reporter.ReportError( "failed to get data item inven");
			return false;
		}

		return temp_inven.has_avatar_by_table_index(p_avatar_index);
	}
	
	/// <summary>
	/// The character is keyed by its own cid.
	/// </summary>
	public void add_char(string p_player, obj_container p_char)
	{
		data_item_inven temp_inven = get_player_inven(p_player);
		temp_inven.add_char(p_char.get_cid(), p_char);
	}

	public void remove_char(string p_player, int p_cid)
	{
		if (! _dic_inven.ContainsKey(p_player) )
		{
			return;
		}
		
		data_item_inven temp_inven = _dic_inven[p_player];
		temp_inven.remove_char(p_cid);
	}

	/// <summary>
	/// Returns 0 for an unknown player instead of logging.
	/// </summary>
	public int get_number_of_avatars(string p_player)
	{
		if ( !_dic_inven.ContainsKey(p_player))
		{
			return 0;
		}

		data_item_inven inven = _dic_inven[p_player];
		return inven._dic_char.Count;
	}

	/// <summary>
	/// Drops every inventory, including the local user's, which remove_inven keeps.
	/// </summary>
	public void clear()
	{
		_dic_inven.Clear();
	}
}
