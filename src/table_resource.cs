/*
 * Maps integer resource indices to a bundle name and an asset name, read from a binary asset as an
 * Int32 count followed by one data_resource record each. While loading, it also builds a
 * name-to-index map for records whose bundle is "sound", so sounds can be found by name. clear_all
 * empties both maps. load_data adds without replacing, so that clear is required before reloading
 * into the same instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class data_resource
{
	public int _index ;
	public string _bundle_name ;
	public string _name ;

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public data_resource()
	{ }

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public void write_file(System.IO.BinaryWriter p_writer)
	{
		// Layout: the Int32 index, then the two strings in BinaryWriter's length-prefixed UTF-8
		// form. A null string makes Write throw ArgumentNullException.
		p_writer.Write(_index);
		p_writer.Write(_bundle_name);
		p_writer.Write(_name);
	}

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public void read_file(System.IO.BinaryReader p_reader)
	{
		// Must read the fields in the same order write_file writes them.
		_index = p_reader.ReadInt32();
		_bundle_name = p_reader.ReadString();
		_name = p_reader.ReadString();
	}

};



public class table_resource : MonoBehaviour 
{
	public string m_str_path;
	public string m_file;

	public List<string> _lst_sheet = new List<string>();
	public Dictionary<int, data_resource> _dic_info = new Dictionary<int, data_resource>();

	/// <summary>
	/// Keyed by asset name; only records from the "sound" bundle are added, and the first index
	/// seen for a name is kept.
	/// </summary>
	public Dictionary<string, int> _dic_sound_key = new Dictionary<string, int>();

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public table_resource()
	{ }

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public static table_resource singleton { get { return m_singleton; } }

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	void Start () 
	{
	}

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public void Awake() 
	{
		m_singleton = this;
	}
	
	void Update()
	{
	}

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public void save_data(string p_path)
	{
		// An Int32 count followed by every record in dictionary enumeration order; the sound map
		// is not saved because load_data rebuilds it.
		System.IO.Stream ms = System.IO.File.Open(p_path, System.IO.FileMode.OpenOrCreate);
		using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(ms))
		{
			writer.Write(_dic_info.Count) ;
			foreach( data_resource info in _dic_info.Values )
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
		TextAsset txt = (TextAsset)mgr_resource.singleton.Load("game_data", p_path);
		System.IO.Stream ms = new System.IO.MemoryStream(txt.bytes);
		
		int nCount = 0 ;
		using (System.IO.BinaryReader reader = new System.IO.BinaryReader(ms))
		{
			nCount = reader.ReadInt32() ;
			for( int i=0; i<nCount; ++i)
			{
				data_resource info = new data_resource() ;
				info.read_file(reader) ;
				// A repeated _index in the data throws on Add and stops the load.
				_dic_info.Add( info._index, info ) ;

				// The ContainsKey test keeps the first index for a repeated sound name. If index
				// 12 is read before index 40 and both have the same name, find_sound_id returns
				// 12.
				if( info._bundle_name == "sound" && !_dic_sound_key.ContainsKey(info._name))
				{
					_dic_sound_key.Add( info._name, info._index ) ;
				}
			}
		}
		ms.Close();
	}

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public void clear_all()
	{
		// The sound map is cleared too, so reloaded names take their new index.
		_dic_info.Clear() ; 
		_dic_sound_key.Clear() ;
	}

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public data_resource find_info(int p_index)
	{
		// Returns null for an index that is not loaded.
		if( _dic_info.ContainsKey( p_index ) )
		{
			return _dic_info[p_index] ;
		}
		return null ;
	}

	//-------------------------------------------------------------------------------------
	//
	//-------------------------------------------------------------------------------------
	public int find_sound_id(string p_key)
	{
		// Returns 0 for an unknown name, and for every name before load_data has run.
		if( _dic_sound_key.ContainsKey( p_key ) )
		{
			return _dic_sound_key[p_key] ;
		}
		return 0 ;
	}

	private static table_resource m_singleton = null;
}
