/*
 * Stores skill price records in a two-level map, first by equip type and then by skill level.
 * save_data writes an Int32 type count, then for each type an Int32 record count and the records.
 * The equip type itself is not written, so load_data takes it from the records' info_equip_type.
 * get_cost and get_restrict_level return -1 when either key is missing, and find_data reads only
 * the ACTIVE equip type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class table_skill_price : MonoBehaviour 
{
	/// <summary>
	/// Inner maps are keyed by each record's info_skill_level.
	/// </summary>
	public Dictionary<ZENVOVIA.e_skill_equip, Dictionary<int, info_skill_price>> _dic_info = new Dictionary<ZENVOVIA.e_skill_equip, Dictionary<int, info_skill_price>>();

	//-------------------------------------------------------------------------------------
	public table_skill_price()
	{ }

	public static table_skill_price singleton { get { return m_singleton; } }

	//-------------------------------------------------------------------------------------
	/// <summary>
	/// Member
	/// </summary>
	/// 
	private static table_skill_price m_singleton = null;

	//-------------------------------------------------------------------------------------
    /// <summary>
    /// Unity Function
    /// </summary>	
	public void Awake() 
	{
		m_singleton = this;
	}

	public void save_data(string p_path)
	{
		System.IO.Stream ms = System.IO.File.Open(p_path, System.IO.FileMode.OpenOrCreate);
		using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(ms))
		{
			// The outer count tells load_data how many per-type groups follow.
			writer.Write(_dic_info.Count);
			Debug.Log("achieve --------- " + _dic_info.Count);
			foreach( Dictionary<int, info_skill_price> info2 in _dic_info.Values )
			{
				// The per-type count lets load_data know where one type's records end and the next
				// group's count begins.
				writer.Write(info2.Count);
				foreach( info_skill_price info in info2.Values )
				{
					info.write_file(writer);
				}
			}
		}
		ms.Close();

	}

	public void load_data(string p_path)
	{
		TextAsset txt = (TextAsset)mgr_resource.singleton.Load("game_data", p_path);
		System.IO.Stream ms = new System.IO.MemoryStream(txt.bytes);

		using (System.IO.BinaryReader reader = new System.IO.BinaryReader(ms))
		{
			int nCount = reader.ReadInt32() ;
			for( int i=0; i<nCount; ++i)
			{
				int nCount2 = reader.ReadInt32() ;
				// A type saved with zero records is skipped on load, so afterwards it is absent
				// from _dic_info rather than present and empty.
				if(nCount2 > 0)
				{
					Dictionary<int, info_skill_price> v_cust_info = new Dictionary<int, info_skill_price>() ;
					ZENVOVIA.e_skill_equip? enum_key = null;
					for( int j=0; j<nCount2; ++j)
					{
						info_skill_price info = new info_skill_price() ;
						info.read_file(reader) ;
						// A repeated skill level within one group throws on Add.
						v_cust_info.Add( info.info_skill_level, info ) ;
						// The outer key is taken from the last record read. The group therefore
						// lands under the right key only when every record in it carries the same
						// info_equip_type, as it does when each record's type matches the key it
						// was saved under.
						enum_key = info.info_equip_type;
					}
					// Two groups that resolve to the same equip type make this Add throw.
					_dic_info.Add( enum_key.Value, v_cust_info);
				}
			}
		}
		ms.Close();

	}

	//-------------------------------------------------------------------------------------
	// FINDER
	//-------------------------------------------------------------------------------------
	public info_skill_price get_info_skill_price(ZENVOVIA.e_skill_equip p_skill_type, int p_level_to)
	{
		// Returns the record only when both the equip type and the target level exist; otherwise
		// null.
		if(_dic_info.ContainsKey(p_skill_type))
		{
			Dictionary<int, info_skill_price> v_lst_p = _dic_info[p_skill_type];
			if(v_lst_p.ContainsKey(p_level_to))
			{
				info_skill_price info = v_lst_p[p_level_to];
				return info ;
			}
		}
		return null;
	}


	//-------------------------------------------------------------------------------------
	// COST
	//-------------------------------------------------------------------------------------
	public int	get_cost(ZENVOVIA.e_skill_equip p_skill_type, int p_level_to)
	{
		// If level 3 is missing for the type, this returns -1; otherwise it returns the record's
		// info_coin.
		info_skill_price v_inst = get_info_skill_price(p_skill_type, p_level_to);
		if(v_inst == null)
			return -1;
		return v_inst.info_coin;
	}
	
	//-------------------------------------------------------------------------------------
	// RESTRICT LEVEL
	//-------------------------------------------------------------------------------------
	public int get_restrict_level(ZENVOVIA.e_skill_equip p_skill_type, int p_level_to)
	{
		// Same miss rule as get_cost: -1, otherwise the record's info_player_level.
		info_skill_price v_inst = get_info_skill_price(p_skill_type, p_level_to);
		if(v_inst == null)
			return -1;
		return v_inst.info_player_level;
	}



	//-------------------------------------------------------------------------------------
	public info_skill_price find_data(int p_level_to)
	{
		// Indexes ACTIVE directly, so this throws KeyNotFoundException if the loaded data has no
		// ACTIVE group.
		Dictionary<int, info_skill_price> v_lst_p = _dic_info[ZENVOVIA.e_skill_equip.ACTIVE];
		if(v_lst_p.ContainsKey(p_level_to))
		{
			info_skill_price v_inst = v_lst_p[p_level_to];
			return v_inst;
		}
		return null;
	}
}
