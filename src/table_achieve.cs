/*
 * Loads achievement records from a count-prefixed binary asset and indexes them by id, in one full
 * table and in subsets for daily, weekly, duration and event entries. Each record goes into
 * _dic_info and then into at most one subset, chosen by its info_type. Event entries are kept only
 * when the server time at load falls inside their dates, and save_data writes only the full table.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;
using FenteRio;

public class table_achieve : MonoBehaviour {
	public	string	m_str_path;
	public	string	m_file;
	private static table_achieve m_singleton = null;

	public	Dictionary<int,info_achieve> _dic_info			= new Dictionary<int,info_achieve>();
	public	Dictionary<int,info_achieve> _dic_daily_info	= new Dictionary<int, info_achieve>();
	public	Dictionary<int,info_achieve> _dic_week_info		= new Dictionary<int, info_achieve>();
	public	Dictionary<int,info_achieve> _dic_con_info		= new Dictionary<int, info_achieve>();
	public	Dictionary<int,info_achieve> _dic_event_info	= new Dictionary<int, info_achieve>();

	public static table_achieve singleton
	{
		get
		{
			return m_singleton;
		}
	}

	public void save_data( string p_path )
	{
		Stream s			= File.Open( p_path, FileMode.Create );
		BinaryWriter writer	= new BinaryWriter( s );
				
		writer.Write(_dic_info.Count);
		Debug.Log("achieve --------- " + _dic_info.Count);
		foreach (var info in _dic_info.Values)
		{
			info.write_file(writer);
		}
		
		writer.Close();		
		s.Close();
	}
	
	public void load_data( string p_path )
	{
		TextAsset ta		= mgr_resource.singleton.Load("game_data",p_path) as TextAsset;
		Stream s			= new MemoryStream( ta.bytes );
		BinaryReader reader	= new BinaryReader( s );
		int info_count		= reader.ReadInt32();
		for( int i = 0; i < info_count ; ++i )
		{
			info_achieve info = new info_achieve();
			info.read_file(reader);
			// Add throws on a repeated id, and nothing here clears the dictionaries, so loading
			// twice into one component fails on its first record.
			_dic_info.Add(info.info_id, info);

			if (info.info_type == e_achieve_type.Daily)
			{
				_dic_daily_info.Add(info.info_id, info);
			}
			else if (info.info_type == e_achieve_type.Weekly)
			{
				_dic_week_info.Add(info.info_id, info);
			}
			else if (info.info_type == e_achieve_type.Duration)
			{
				_dic_con_info.Add(info.info_id, info);
			}
			else if (info.info_type == e_achieve_type.Event)
			{
				// Both bounds are inclusive, so an event that ends exactly at the server time is
				// kept; util.server_now() is read twice, once for each bound.
				if (DateTime.Compare(info.info_end_date, util.server_now()) >= 0 &&
					DateTime.Compare(info.info_start_date, util.server_now()) <= 0)
				{
					_dic_event_info.Add(info.info_id, info);
				}
			}
		}
		
		reader.Close();
		s.Close();
	}
	
	public void Awake()
	{
		m_singleton = this;
	}
	
	public info_achieve find_info( int p_id )
	{
		if( _dic_info.ContainsKey(p_id) )
		{
			return _dic_info[p_id];
		}
		return null;
	}
}
