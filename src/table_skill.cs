/*
 * Holds skill records keyed by id in one dictionary, serialized as an Int32 count followed by each
 * info_skill's own write_file output. save_data and save_skill write the same layout, and
 * load_data and load_skill read it the same way, so either reader accepts either writer's output.
 * The component registers itself as a static singleton in Awake, and find_data returns null for an
 * unknown id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class table_skill : MonoBehaviour 
{
	public string m_str_path;
	public string m_file;
	
	/// <summary>
	/// Only ever added to, with no clear method here, so loading twice into one instance or reading
	/// a repeated info_id throws on Add.
	/// </summary>
	public Dictionary<int, info_skill>	_dic_skill = new Dictionary<int, info_skill>() ;
	
	
	//-------------------------------------------------------------------------------------
	public table_skill()
	{  }
	
	public static table_skill singleton { get { return m_singleton; } }

	//-------------------------------------------------------------------------------------
	public void save_data(string p_path)
	{
		// The dictionary's enumeration order sets the record order in the file.
		System.IO.Stream ms = System.IO.File.Open(p_path, System.IO.FileMode.OpenOrCreate);
		using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(ms))
		{
			writer.Write(_dic_skill.Count) ;
			foreach( info_skill info in _dic_skill.Values )
			{
				info.write_file(writer);
			}
		}
		ms.Close();
	}
	public void save_skill(string p_path)
	{
		System.IO.Stream ms = System.IO.File.Open(p_path, System.IO.FileMode.OpenOrCreate);
		using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(ms))
		{
			writer.Write(_dic_skill.Count) ;
			foreach( info_skill info in _dic_skill.Values )
			{
				info.write_file(writer);
			}
		}
		ms.Close();
	}
	
	public void load_data(string p_path)
	{
		// Reads from the game_data group through mgr_resource and adds to whatever an earlier load
		// already put in the map.
		TextAsset txt = (TextAsset)mgr_resource.singleton.Load("game_data", p_path);
		System.IO.Stream ms = new System.IO.MemoryStream(txt.bytes);
		
		using (System.IO.BinaryReader reader = new System.IO.BinaryReader(ms))
		{
			int nCount = reader.ReadInt32() ;
			for( int i=0; i<nCount; ++i)
			{
				info_skill info = new info_skill() ;
				info.read_file(reader) ;
				
				_dic_skill.Add( info.info_id, info ) ;
			}
		}
		ms.Close();
	}
	
	public void load_skill(string p_path)
	{
		// Same parsing as load_data, including the exception on an id that is already present.
		TextAsset txt = (TextAsset)mgr_resource.singleton.Load("game_data", p_path);
		System.IO.Stream ms = new System.IO.MemoryStream(txt.bytes);
		
		using (System.IO.BinaryReader reader = new System.IO.BinaryReader(ms))
		{
			int nCount = reader.ReadInt32() ;
			for( int i=0; i<nCount; ++i)
			{
				info_skill info = new info_skill() ;
				info.read_file(reader) ;
				
				_dic_skill.Add( info.info_id, info ) ;
			}
		}
		ms.Close();
	}

	//-------------------------------------------------------------------------------------
	/// <summary>
	/// Member
	/// </summary>
	/// 
	private static table_skill m_singleton = null;

	//-------------------------------------------------------------------------------------
    /// <summary>
    /// Unity Function
    /// </summary>	
	public void Awake() 
	{
		m_singleton = this;
	}

	void Start () 
	{
	}

	void Update()
	{
	}



	
	//-------------------------------------------------------------------------------------
    // FINDER
    //-------------------------------------------------------------------------------------

	public info_skill	find_data(int p_index)
	{
		// Returns null rather than throwing for an unknown id.
		if( _dic_skill.ContainsKey(p_index) )
		{
			return _dic_skill[p_index];
		}
		return null;
	}

}
