/*
 * Tracks items and characters in memory. Items are stored twice, by db id string in _dic_item and
 * grouped by equip type in _mdic_item, so add_item and remove_item must update both, and clear
 * empties both along with _dic_char. Characters are keyed by an int id. The avatar lookups scan
 * every value in the dictionary and skip null entries.
 */
using System.Collections.Generic;
using qualalio;
using ZENVOVIA;

public class data_item_inven
{
	public data_item_inven()
	{
	}

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Counts matching entries by scanning every stored item, one per entry, and returns 0 when
	/// none match.
	/// </summary>
	public int get_holding_amount_by_table_id(int p_table_id)
	{
		int num = 0;
		foreach (char_item char_item in this._dic_item.Values)
		{
			if (char_item.get_item_id() == p_table_id)
			{
				num++;
			}
		}
		return num;
	}

	public char_item find_item(string p_db_id)
	{
		if (!this._dic_item.ContainsKey(p_db_id))
		{
			return null;
		}
		return this._dic_item[p_db_id];
	}

	/// <summary>
	/// When the db id already exists, that entry is returned unchanged and p_item is not applied.
	/// </summary>
	public char_item add_item(storage_item p_item)
	{
		if (this._dic_item.ContainsKey(p_item._db_id))
		{
			return this._dic_item[p_item._db_id];
		}
		char_item char_item = new char_item();
		char_item.set_info(p_item);
		// Both collections are filled from the same char_item, using the equip type and db id it
		// derives from the stored data.
		this._mdic_item.Add(char_item.get_equip_type(), char_item);
		this._dic_item.Add(char_item.get_db_id(), char_item);
		return char_item;
	}

	public void remove_item(string p_db_id)
	{
		if (!this._dic_item.ContainsKey(p_db_id))
		{
			return;
		}
		char_item char_item = this._dic_item[p_db_id];
		// The item's id is returned to the generator on mgr_inven.singleton before the entry is
		// removed from both collections.
		mgr_inven.singleton._gen_id_item.return_id(char_item.get_id());
		this._mdic_item.Remove(char_item);
		this._dic_item.Remove(p_db_id);
	}

	public obj_container find_char(int p_cid)
	{
		if (!this._dic_char.ContainsKey(p_cid))
		{
			return null;
		}
		return this._dic_char[p_cid];
	}

	/// <summary>
	/// The first character stored under an id is kept. A later add with the same id is ignored
	/// without error.
	/// </summary>
	public void add_char(int p_cid, obj_container p_char)
	{
		if (this._dic_char.ContainsKey(p_cid))
		{
			return;
		}
		this._dic_char.Add(p_cid, p_char);
	}

	public void remove_char(int p_cid)
	{
		if (!this._dic_char.ContainsKey(p_cid))
		{
			return;
		}
		this._dic_char.Remove(p_cid);
	}

	/// <summary>
	/// Appends to the caller's list without clearing it. The result is true whenever p_lst ends
	/// non-empty, even if every entry was already there before the call.
	/// </summary>
	public bool get_lst_char_by_id_avatar(int p_id, ref List<obj_container> p_lst)
	{
		foreach (obj_container obj_container in this._dic_char.Values)
		{
			if (!(null == obj_container) && obj_container.get_avatar_table_id() == p_id)
			{
				p_lst.Add(obj_container);
			}
		}
		return p_lst.Count > 0;
	}

	public bool has_avatar_by_table_index(int p_avatar_table_index)
	{
		foreach (obj_container obj_container in this._dic_char.Values)
		{
			if (!(null == obj_container) && obj_container.get_avatar_table_id() == p_avatar_table_index)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Keeps the first match and replaces it only with a strictly higher level. For levels 5, 7 and
	/// 7 in iteration order, the first 7 is returned. Returns null when nothing matches.
	/// </summary>
	public obj_container get_char_top_level_by_id_avatar(int p_id)
	{
		obj_container obj_container = null;
		foreach (obj_container obj_container2 in this._dic_char.Values)
		{
			if (!(null == obj_container2))
			{
				if (obj_container2.get_avatar_table_id() == p_id)
				{
					if (obj_container == null)
					{
						obj_container = obj_container2;
					}
					else if (obj_container.get_avatar_level() < obj_container2.get_avatar_level())
					{
						obj_container = obj_container2;
					}
				}
			}
		}
		return obj_container;
	}

	public void clear()
	{
		this._dic_item.Clear();
		this._mdic_item.Clear();
		this._dic_char.Clear();
	}

	private MultiDictionary<e_item_equip, char_item> _mdic_item = new MultiDictionary<e_item_equip, char_item>();

	public Dictionary<string, char_item> _dic_item = new Dictionary<string, char_item>();

	public Dictionary<int, obj_container> _dic_char = new Dictionary<int, obj_container>();

	public gen_id _gen_id_item = new gen_id();

	public gen_id _gen_id_char = new gen_id();
}
