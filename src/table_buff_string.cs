/*
 * Holds buff strings as data_dgs_string records keyed by their _index, behind a singleton set in
 * Awake. load_data reads an Int32 count and then that many records from a game_data asset, and
 * save_data writes the same layout back.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class table_buff_string : MonoBehaviour
{
	public int								_max_replace		= 5;
	public Dictionary<int,data_dgs_string>	_dic_info			= new Dictionary<int,data_dgs_string>();
	
	private static table_buff_string m_singleton = null;
	
	public static table_buff_string singleton
	{
		get
		{
			return m_singleton;
		}
	}
	
	public void Awake()
	{
		m_singleton = this;
	}
	
	public void save_data( string filePath )
	{
		// 스트림 객체 생성
		Stream s = File.Open( filePath, FileMode.Create );
		BinaryWriter writer = new BinaryWriter( s );
		
		
		writer.Write(_dic_info.Count);
		foreach( data_dgs_string data in _dic_info.Values )
		{
			data.write_file(writer);
		}
		
		writer.Close();		//writer 닫기 
		s.Close();			//스트림 닫기 
	}
	public void load_data( string p_path )
	{
		TextAsset ta		= mgr_resource.singleton.Load("game_data",p_path) as TextAsset;
		Stream s			= new MemoryStream( ta.bytes );
		
		int info_count = 0;
		BinaryReader reader = new BinaryReader( s );				//생성된 스트림으로 이진데이터를 읽을 BinaryReader 생성
		
		
		info_count				= reader.ReadInt32();
		for( int i = 0; i < info_count; ++i )
		{
			data_dgs_string data = new data_dgs_string();
			data.read_file(reader);
			// Add throws on a repeated _index, and load_data does not clear first, so clear_all
			// must run before loading again into the same component.
			_dic_info.Add( data._index, data );				
		}
		
		reader.Close();		//reader 닫기
		s.Close();					//스트림 닫기 
	}
	
	public void clear_all()
	{
		_dic_info.Clear();
	}
	
	public data_dgs_string find_info( int p_index )
	{
		if( _dic_info.ContainsKey( p_index ) )
		{
			return _dic_info[p_index];
		}
		return null;
	}
}
