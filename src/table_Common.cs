/*
 * Holds two game-data tables, each a Unity component that registers itself as a static singleton
 * in Awake and fills its lookups from a binary asset. table_common stores two things: a flat array
 * of double constants indexed by enum value, and three atlas maps keyed by element, avatar class
 * and consumable grade. Its save_data writes these as count-prefixed sections, and load_data must
 * read them back in the same order. table_quest keys quests by id and groups them by quest group.
 * It also collects EXPLAIN_QUEST quests into qt_lv_min_max level ranges, which get_tuto_qt_list
 * filters by player level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class table_common : MonoBehaviour 
{
	public string m_str_path;
	public string m_file;
	


	//Value
	private double[]			   _constant_list=null;
	public List<xls_gen_value>     _lst_constant = new List<xls_gen_value>() ;



	//SPECIFIC
	private MultiDictionary<ZENVOVIA.e_elem, ZENVOVIA.info_elem_value> _mdic_elem = new MultiDictionary<ZENVOVIA.e_elem, ZENVOVIA.info_elem_value>() ;
	/// <summary>
	/// Keyed by each record's own info_elem as read in load_data, so two records for the same
	/// element make Dictionary.Add throw ArgumentException.
	/// </summary>
	private Dictionary<ZENVOVIA.e_elem, info_element_atlas> _dic_elem_atlas = new Dictionary<ZENVOVIA.e_elem, info_element_atlas>();
	private Dictionary<ZENVOVIA.e_class, info_avatar_class_atlas> _dic_avatar_class_atlas = new Dictionary<ZENVOVIA.e_class, info_avatar_class_atlas>();
	private Dictionary<ZENVOVIA.e_consume_item_grade, info_consume_item_frame_atlas> _dic_consume_item_frame_atlas = new Dictionary<ZENVOVIA.e_consume_item_grade, info_consume_item_frame_atlas>();

	//CONSTANT ENUMERATION	
	public List<string> _list_const_enum = new List<string>() ;
	
	public table_common()
	{
	}

	/// <summary>
	/// Null until Awake runs on an instance; if several instances wake, the last one to run Awake
	/// is the one returned.
	/// </summary>
	public static table_common singleton { get { return m_singleton; } }
	
	/// <summary>
	/// Layout: an Int32 count and that many doubles, then for each atlas map an Int32 count
	/// followed by every record's write_file output in the map's enumeration order. Keys are not
	/// written; load_data rebuilds them from the records.
	/// </summary>
	public void save_data(string p_path)
	{
		System.IO.Stream ms = System.IO.File.Open(p_path, System.IO.FileMode.OpenOrCreate);
		using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(ms))
		{
			// _constant_list is assigned only in load_data, so saving expects a table that has
			// already been loaded.
			writer.Write(_constant_list.Length) ;
			for( int i=0; i<_constant_list.Length; ++i)
			{
				writer.Write(_constant_list[i]) ;
			}

			writer.Write(_dic_elem_atlas.Count) ;
			foreach( info_element_atlas info in _dic_elem_atlas.Values )
			{
				info.write_file(writer);
			}

			writer.Write(_dic_avatar_class_atlas.Count) ;
			foreach(info_avatar_class_atlas info in _dic_avatar_class_atlas.Values)
			{
				info.write_file(writer);
			}

			writer.Write(_dic_consume_item_frame_atlas.Count) ;
			foreach(info_consume_item_frame_atlas info in _dic_consume_item_frame_atlas.Values)
			{
				info.write_file(writer);
			}
		}
		ms.Close();
	}
	
	/// <summary>
	/// Reads the asset named p_path from the game_data group through mgr_resource and parses the
	/// sections in exactly the order save_data writes them. The maps are added to, not replaced, so
	/// each instance expects to be loaded once into empty maps.
	/// </summary>
	public void load_data(string p_path)
	{
		TextAsset txt = (TextAsset)mgr_resource.singleton.Load("game_data", p_path);
		System.IO.Stream ms = new System.IO.MemoryStream(txt.bytes);

		using (System.IO.BinaryReader reader = new System.IO.BinaryReader(ms))
		{
			int nCount = reader.ReadInt32() ;
			// The array position is the e_constant integer value, so the constant order in the
			// data must match the enum order that get_constant relies on.
			_constant_list = new double[nCount] ;
			for( int i=0; i<nCount; ++i)
			{
				double nValue = reader.ReadDouble() ;
				_constant_list[i] = nValue ;
			}

			nCount = reader.ReadInt32() ;
			for( int i=0; i<nCount; ++i)
			{
				info_element_atlas info = new info_element_atlas() ;
				info.read_file(reader) ;
				// The key comes from the record itself, so a repeated element in the data throws
				// here and stops the load.
				_dic_elem_atlas.Add( info.info_elem, info ) ;
			}

			nCount = reader.ReadInt32() ;
			for( int i=0; i<nCount; ++i)
			{
				info_avatar_class_atlas info = new info_avatar_class_atlas() ;
				info.read_file(reader) ;
				_dic_avatar_class_atlas.Add( info.info_class, info) ;
			}

			nCount = reader.ReadInt32() ;
			for( int i=0; i<nCount; ++i)
			{
				info_consume_item_frame_atlas info = new info_consume_item_frame_atlas() ;
				info.read_file(reader) ;
				_dic_consume_item_frame_atlas.Add( info.info_grade, info) ;
			}
		}
		ms.Close();
	}

	public void save_gen_cshap(string p_path)
	{
		System.IO.StreamWriter streamWriter = System.IO.File.CreateText(p_path);
		
		foreach ( xls_gen_value info in _lst_constant )
		{
		}
		streamWriter.Close();
	}

	
	
	//-------------------------------------------------------------------------------------
    /// <summary>
    /// Member
    /// </summary>
    /// 
    private static table_common m_singleton = null;

	//-------------------------------------------------------------------------------------
    /// <summary>
    /// Unity Function
    /// </summary>	
	public void Awake() 
	{
		// Only registers the instance; no data is loaded here, so every lookup stays empty until
		// load_data is called from elsewhere.
		m_singleton = this;
	}

	//-------------------------------------------------------------------------------------
    /// <summary>
    /// Create, Finder
    /// </summary>
	public info_element_atlas get_element_atlas(ZENVOVIA.e_elem p_element)
	{
		// A miss is logged through log_reporter and answered with null, so callers must null-check
		// the result.
		if ( !_dic_elem_atlas.ContainsKey(p_element) )
		{
			log_reporter.ReportError( string.Format("There is no element atlas data in table. element {0}.", p_element.ToString()) );
			return null;
		}

		return _dic_elem_atlas[p_element] ;
	}


	public info_avatar_class_atlas get_avatar_class_atlas(ZENVOVIA.e_class p_class)
	{
		// Same miss handling as get_element_atlas: logged error, then null.
		if ( !_dic_avatar_class_atlas.ContainsKey(p_class) )
		{
			log_reporter.ReportError( string.Format("There is no avatar class atlas data in table. element {0}.", p_class.ToString()) );
			return null;
		}
		
		return _dic_avatar_class_atlas[p_class];
	}

	public info_consume_item_frame_atlas get_consume_item_frame_atlas(ZENVOVIA.e_consume_item_grade p_grade)
	{
		// Same miss handling as the other atlas getters: logged error, then null.
		if ( !_dic_consume_item_frame_atlas.ContainsKey(p_grade) )
		{
			log_reporter.ReportError( string.Format("There is no consume item frame atlas data in table. element {0}.", p_grade.ToString()) );
			return null;
		}
		
		return _dic_consume_item_frame_atlas[p_grade];
	}

	/// <summary>
	/// Uses the enum's integer value as the array index. If a constant has value 4 and the loaded
	/// list holds 4 entries, 4 &gt;= 4 logs an error and returns -1. Before load_data has run, it
	/// returns -1 without logging.
	/// </summary>
	public double get_constant(ZENVOVIA.e_constant p_constant_enum)
	{
		int enum_value = (int)p_constant_enum;

		if( null == _constant_list )
		{
			return -1 ;
		}

		if( enum_value >= _constant_list.Length )
		{
			log_reporter.ReportError("constant enum exceeds constant list.") ;
			return -1 ;
		}

		return _constant_list[enum_value];
	}
}

/// <summary>
/// Pairs a tutorial quest with the inclusive player-level range that table_quest.load_data copies
/// from it.
/// </summary>
public class qt_lv_min_max
{
	public int _min;
	public int _max;
	public info_quest _quest;

	public qt_lv_min_max(){ }

	/// <summary>
	/// Resets the range to 0..0, after which include matches only level 0; _quest is left
	/// untouched.
	/// </summary>
	public void		clear()
	{
		_min = 0;
		_max = 0;
	}

	/// <summary>
	/// Both ends are inclusive: with _min 5 and _max 10, levels 5 and 10 match and 11 does not. If
	/// _min is above _max, nothing matches.
	/// </summary>
	public bool		include(int p_value)
	{
		if (_min <= p_value && p_value <= _max)
		{
			return true;
		}

		return false;
	}
};


public class table_quest : MonoBehaviour 
{
	public string m_str_path;
	public string m_file;
	
	public Dictionary<int, info_quest>					_dic_info = new Dictionary<int, info_quest>();
	/// <summary>
	/// Created or emptied only by load_data, so it is null until the first load and
	/// find_quest_info_list cannot be used before then.
	/// </summary>
	public Dictionary<int, List<info_quest> > _list_by_group_dic;

	/// <summary>
	/// Filled in load order; never sorted or cleared in this class.
	/// </summary>
	public List<qt_lv_min_max>				_lst_tuto_div_lv = new List<qt_lv_min_max>();


	public table_quest()
	{
	}
	
	public static table_quest singleton { get { return m_singleton; } }
	
	/// <summary>
	/// Writes an Int32 count, then every quest's write_file output. Group lists and tutorial ranges
	/// are not saved because load_data derives them from the quests.
	/// </summary>
	public void save_data(string p_path)
	{
		System.IO.Stream ms = System.IO.File.Open(p_path, System.IO.FileMode.OpenOrCreate);
		using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(ms))
		{
			writer.Write(_dic_info.Count) ;
			foreach( info_quest info in _dic_info.Values )
			{
				info.write_file(writer);
			}
		}
		ms.Close();
	}
	
	/// <summary>
	/// Resets the group map, but appends to _dic_info and _lst_tuto_div_lv. Each record is read,
	/// checked for a repeated id, then added to the id map, its group list and, for EXPLAIN_QUEST,
	/// the tutorial range list.
	/// </summary>
	public void load_data(string p_path)
	{
		if (_list_by_group_dic == null)
		{
			_list_by_group_dic = new Dictionary<int, List<info_quest>>(); 
		}
		else
		{
			_list_by_group_dic.Clear();
		}

		TextAsset txt = (TextAsset)mgr_resource.singleton.Load("game_data", p_path);
		System.IO.Stream ms = new System.IO.MemoryStream(txt.bytes);
		
		using (System.IO.BinaryReader reader = new System.IO.BinaryReader(ms))
		{
			int nCount = reader.ReadInt32() ;
			for( int i=0; i<nCount; ++i)
			{
				info_quest info = new info_quest() ;
				info.read_file(reader) ;

				// A repeated id is logged and skipped, so the first record wins and the later one
				// reaches neither a group list nor the tutorial list. Reading continues safely
				// because read_file already consumed that record's bytes.
				if( _dic_info.ContainsKey(info.info_id) )
				{
					log_reporter.ReportError("[Desing Team Check] the quest info is already exist. id = " + info.info_id);
					continue;
				}
				

				_dic_info.Add(info.info_id, info);


				List<info_quest>	v_lst;

				// The group list is created the first time a group is seen, so every list stored
				// in the map holds at least one quest.
				if (!_list_by_group_dic.TryGetValue(info.info_quest_group, out v_lst))
				{
					v_lst = new List<info_quest>();
					_list_by_group_dic[info.info_quest_group] = v_lst;
				}

				v_lst.Add(info);

				//튜토리얼인 경우 일단 플레이어 레벨로 줄을 지은 다음 퀘스트 리스트를 준비한다.
				if(info.info_quest_type == ZENVOVIA.e_quest_type.EXPLAIN_QUEST)
				{
					// Each tutorial quest gets its own range object. Ranges may overlap, and
					// get_tuto_qt_list returns every one that contains the level.
					qt_lv_min_max v_min_max = new qt_lv_min_max();
					
					v_min_max._min = info.info_level_min;
					v_min_max._max = info.info_level_max;
					v_min_max._quest = info;

					_lst_tuto_div_lv.Add(v_min_max);
				}
			}
		}
		ms.Close();
	}



	//-------------------------------------------------------------------------------------
    // DATA FINDER
    //-------------------------------------------------------------------------------------
    public info_quest find_quest(int p_id)
    {
        if (_dic_info.ContainsKey(p_id))
        {
            return _dic_info[p_id];
        }
        return null;
    }


	//--------------------------------------------------------------------
	// 이전 퀘스트를 찾아내는 부분, 특정 조건에의해 검색되는 퀘스트만 계산하고,
	// 반드시 연관된 이전 퀘스트가 있지 않을 수 있기 때문에 없으면 null를 반환한다.
	//--------------------------------------------------------------------
	public info_quest	find_prev_quest(ZENVOVIA.e_quest_type p_quest_type, int p_id)
	{
        // Linear scan in Dictionary enumeration order. If several quests of p_quest_type share the
        // same info_open_quest, only the first one found is returned.
        foreach (info_quest info in _dic_info.Values)
        {
			if(info.info_quest_type != p_quest_type )
				continue;

			if(p_id == info.info_open_quest )
			{
				return info ;
			}
        }

		return null ;
	}

	public List<info_quest> find_quest_info_list(int _info_quest_group)
	{
		List<info_quest> v_lst;
		// Returns the stored list itself, not a copy, so changes made by the caller alter the
		// table.
		if (!_list_by_group_dic.TryGetValue(_info_quest_group, out v_lst))
		{
			return null;
		}
		return v_lst;
	}
	
	//--------------------------------------------------------------------
	//  레벨에 따른 튜토리어 퀘스트를 찾아낸다
	//--------------------------------------------------------------------
	public void 	get_tuto_qt_list(int p_lvl, ref List<qt_lv_min_max> p_lst)
	{
		// Appends matches to p_lst without clearing it. With ranges 1..5 and 5..10, level 5 adds
		// both and level 7 adds only the second; order follows load order.
		for(int i = 0; i < _lst_tuto_div_lv.Count; i++)
		{
			qt_lv_min_max	v_inst = _lst_tuto_div_lv[i];
			if(v_inst.include(p_lvl) == true)
			{
				p_lst.Add(v_inst);
			}
		}
	}
					
	
	//-------------------------------------------------------------------------------------
    // INSTANTIATE, FINDER
    //-------------------------------------------------------------------------------------
    private static table_quest m_singleton = null;
	
	//-------------------------------------------------------------------------------------
    /// <summary>
    /// Unity Function
    /// </summary>	
	public void Awake() 
	{
		// Makes this instance the one returned by table_quest.singleton; the last instance to wake
		// wins.
		m_singleton = this;
	}

}
