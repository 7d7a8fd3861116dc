/*
 * Keeps info_skill_res records by id in one dictionary, saved as an Int32 count plus each record's
 * write_file output. save_res matches save_data and load_res matches load_data in layout, so the
 * paired methods are interchangeable. Loading only adds, so clear_all must run before reloading
 * into the same instance; otherwise the first repeated id makes Add throw.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class table_skill_res : MonoBehaviour 
{
	public string m_str_path;
	public string m_file;
	
	/// <summary>
	/// Keyed by the info_id read from each record.
	/// </summary>
	public Dictionary<int, info_skill_res>	_dic_info = new Dictionary<int, info_skill_res>() ;
	
	
	//-------------------------------------------------------------------------------------
	public table_skill_res()
	{  }
	
	public static table_skill_res singleton { get { return m_singleton; } }

	//-------------------------------------------------------------------------------------
	public void save_data(string p_path)
	{
		// Records are written in dictionary enumeration order after the Int32 count.
		System.IO.Stream ms = System.IO.File.Open(p_path, System.IO.FileMode.OpenOrCreate);
		using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(ms))
		{
			writer.Write(_dic_info.Count) ;
			foreach( info_skill_res info in _dic_info.Values )
			{
				info.write_file(writer);
			}
		}
		ms.Close();
	}
	public void save_res(string p_path)
	{
		System.IO.Stream ms = System.IO.File.Open(p_path, System.IO.FileMode.OpenOrCreate);
		using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(ms))
		{
			writer.Write(_dic_info.Count);
			foreach( info_skill_res info in _dic_info.Values )
			{
				info.write_file(writer);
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
				info_skill_res info = new info_skill_res() ;
				info.read_file(reader) ;

				// A repeated info_id, from the data or from an earlier load, throws here and stops
				// the load.
				_dic_info.Add( info.info_id, info ) ;
				
			}
		}
		ms.Close();
	}
	
	public void load_res(string p_path)
	{
		TextAsset txt = (TextAsset)mgr_resource.singleton.Load("game_data", p_path);
		System.IO.Stream ms = new System.IO.MemoryStream(txt.bytes);
		int nCount = 0 ;
		using (System.IO.BinaryReader reader = new System.IO.BinaryReader(ms))
		{
			nCount = reader.ReadInt32();
			for( int i=0; i<nCount; ++i)
			{
				info_skill_res info = new info_skill_res() ;
				info.read_file(reader) ;
				// Same rule as load_data: an id already in the map throws on Add.
				_dic_info.Add( info.info_id, info ) ;
				
				
			}
		}
		ms.Close();
	}

	//-------------------------------------------------------------------------------------
	/// <summary>
	/// Member
	/// </summary>
	/// 
	private static table_skill_res m_singleton = null;

	//-------------------------------------------------------------------------------------
    /// <summary>
    /// Unity Function
    /// </summary>	
	public void Awake() 
	{
		m_singleton = this;
	}


	//-------------------------------------------------------------------------------------
	/// <summary>
	/// Clear
	/// </summary>
	public void clear_all()
	{
		// Empties the only map, after which find_res returns null for every index until the next
		// load.
		_dic_info.Clear(); 
	}
	
	//-------------------------------------------------------------------------------------
	/// <summary>
	/// Finder
	/// </summary>
	/// 
	public info_skill_res	find_res(int p_index)
	{
		// Returns null rather than throwing for an index that is not loaded.
		if( _dic_info.ContainsKey(p_index) )
		{
			return _dic_info[p_index];
		}
		return null;
	}

}
