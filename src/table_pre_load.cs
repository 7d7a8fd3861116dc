/*
 * Reads and writes preload records. Each pre_load_info carries an id, a group, a resource index
 * and a list of extra resource ints, serialized field by field. table_pre_load keeps two id-keyed
 * maps read from consecutive sections of one binary asset. It also indexes the first section by
 * group in a MultiDictionary that get_list_by_group reads; the second section is stored only by
 * id. _obj and _b_del are not serialized and start as null and false for every loaded record.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class pre_load_info
{
	public int info_id ;               // id
	public int info_group ;               // group
	public int info_res ;              // 원본 테이블 인덱스
	public GameObject _obj;            // 로딩된 오브젝트
	public bool    _b_del;						// 삭제했당.
	/// <summary>
	/// Count-prefixed on disk; read_file appends to this list rather than replacing it.
	/// </summary>
	public List<int> _lst_res			= new List<int>();

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public pre_load_info()
	{ }

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public void write_file(System.IO.BinaryWriter p_writer)
	{
		// The field order here is the on-disk layout and must stay in step with read_file: id,
		// group, res, then the Int32 count and each int.
		p_writer.Write(info_id) ;
		p_writer.Write(info_group) ;
		p_writer.Write(info_res) ;

		p_writer.Write(_lst_res.Count) ;
		for( int i=0; i<_lst_res.Count; ++i)
		{
			p_writer.Write(_lst_res[i]) ;
		}
	}

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public void read_file(System.IO.BinaryReader p_reader)
	{
		// Read order mirrors write_file. A record with three ints in _lst_res takes 4 fields × 4
		// bytes + 3 × 4 = 28 bytes.
		info_id = p_reader.ReadInt32() ;
		info_group = p_reader.ReadInt32() ;
		info_res = p_reader.ReadInt32() ;

		int nCount = p_reader.ReadInt32() ;
		for( int i=0; i<nCount; ++i)
		{
			int nValue = p_reader.ReadInt32() ;
			// Because values are appended, reusing an instance would keep its old entries;
			// load_data therefore creates a new pre_load_info for each record.
			_lst_res.Add(nValue) ;
		}
	}
};

public class table_pre_load : MonoBehaviour 
{
	public string m_str_path;
	public string m_file;
	
	public List<string> _lst_column = new List<string>();
	/// <summary>
	/// Group index filled only by load_data from the first section; save_data does not write it.
	/// </summary>
	private MultiDictionary<int, pre_load_info>	_mdic_info = new MultiDictionary<int, pre_load_info>() ;
	public Dictionary<int, pre_load_info> 	_dic_info = new Dictionary<int, pre_load_info>() ;

	public Dictionary<int, pre_load_info> 	_dic_info_ava = new Dictionary<int, pre_load_info>() ;

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public table_pre_load()
	{ }
	
	public static table_pre_load singleton { get { return m_singleton; } }
	
	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public void save_data(string filePath)
	{
		// Writes the id map section, then the avatar map section. Each section is an Int32 count
		// plus records in enumeration order, and load_data reads them back in that order.
		System.IO.Stream ms = System.IO.File.Open(filePath, System.IO.FileMode.OpenOrCreate);
		using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(ms))
		{
			writer.Write(_dic_info.Count) ;
			foreach( pre_load_info info in _dic_info.Values )
			{
				info.write_file(writer) ;
			}

			writer.Write(_dic_info_ava.Count) ;
			foreach( pre_load_info info in _dic_info_ava.Values )
			{
				info.write_file(writer) ;
			}

		}
		ms.Close();
	}

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public void load_data(string p_path)
	{
		// Expects the loader to return a TextAsset whose bytes follow save_data's layout.
		TextAsset txt = (TextAsset)mgr_resource.singleton.Load("game_data", p_path);
		System.IO.Stream ms = new System.IO.MemoryStream(txt.bytes);
		
		int nCount = 0 ;
		using (System.IO.BinaryReader reader = new System.IO.BinaryReader(ms))
		{
			nCount = reader.ReadInt32() ;
			for( int i=0; i<nCount; ++i)
			{
				pre_load_info info = new pre_load_info() ;
				info.read_file(reader) ;
				// A repeated info_id makes Add throw, which also ends the load before this record
				// reaches the group index.
				_dic_info.Add( info.info_id, info ) ;

				// The same record object is shared between _dic_info and the group index, so edits
				// through either one show in both.
				_mdic_info.Add( info.info_group, info ) ;

			}

			nCount = reader.ReadInt32() ;
			for( int i=0; i<nCount; ++i)
			{
				pre_load_info info = new pre_load_info() ;
				info.read_file(reader) ;
				// Avatar records go only into _dic_info_ava and are never grouped.
				_dic_info_ava.Add( info.info_id, info ) ;
			}
		}
		ms.Close();
	}

    //-------------------------------------------------------------------------------------
    // INSTANTIATE, FINDER
    //-------------------------------------------------------------------------------------
    private static table_pre_load m_singleton = null;

	//-------------------------------------------------------------------------------------
    //
    //-------------------------------------------------------------------------------------
	public void Awake() 
	{
		m_singleton = this;
	}


	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public pre_load_info find_info(int p_index)
	{
		// Returns null for an id that is not in the first section.
		if(_dic_info.ContainsKey( p_index ))
		{
			return _dic_info[ p_index ] ;
		}
		return null ;
	}

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public pre_load_info find_info_ava(int p_index)
	{
		// Searches only the avatar section; returns null on a miss.
		if(_dic_info_ava.ContainsKey( p_index ))
		{
			return _dic_info_ava[ p_index ] ;
		}
		return null ;
	}

	//-----------------------------------------------------------------------------
	//
	//-----------------------------------------------------------------------------
	public List<pre_load_info>	get_list_by_group(int p_group)
	{
		// No check is made for an unknown group; the result then depends on the MultiDictionary
		// indexer.
		return _mdic_info[p_group];
	}
}
