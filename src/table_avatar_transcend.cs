/*
 * Indexes avatar transcend records by a key built from transcend type and count, and loads them
 * from a count-prefixed binary asset. A repeated key is reported through log_reporter and skipped,
 * so the first record read for a key wins. Lookups rebuild the key with
 * info_avatar_transcend.calc_key and return null when it is absent.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
public class table_avatar_transcend : MonoBehaviour {
	public Dictionary<int, info_avatar_transcend> _dic_info = new Dictionary<int, info_avatar_transcend>();
	private static table_avatar_transcend m_singleton = null;

	public static table_avatar_transcend singleton
	{
		get { return m_singleton;}
	}

	public void save_data( string p_path )
	{
		Stream s = File.Open( p_path, FileMode.Create );
		BinaryWriter writer = new BinaryWriter( s );
				
		writer.Write(_dic_info.Count);
		foreach( info_avatar_transcend xInfo in _dic_info.Values )
			xInfo.write_file(writer);
		
		writer.Close();
		s.Close();
	}
	
	public void load_data( string p_path )
	{
		TextAsset ta		= mgr_resource.singleton.Load("game_data",p_path) as TextAsset;
		Stream s			= new MemoryStream( ta.bytes );
		BinaryReader reader = new BinaryReader( s );
		int info_count		= reader.ReadInt32();
		for( int i = 0; i < info_count ; ++i )
		{
			info_avatar_transcend xInfo = new info_avatar_transcend();
			xInfo.read_file(reader);
			if(_dic_info.ContainsKey(xInfo.get_key()))
			{
				log_reporter.ReportError("already has key. info_avatar_transcend.id = " + xInfo.info_id);
				continue;
			}
			_dic_info.Add(xInfo.get_key(), xInfo);
		}
		
		reader.Close();
		s.Close();
	}
	
	public void Awake()
	{
		m_singleton = this;
	}

	public info_avatar_transcend get_info_avatar_transcend(int p_info_transcend_type, int p_info_transcend_count)
	{
		int nKey = info_avatar_transcend.calc_key(p_info_transcend_type, p_info_transcend_count);
		if( !_dic_info.ContainsKey(nKey) )
			return null;

		return _dic_info[nKey];
	}
	public info_avatar_transcend get_highest_info_avatar_transcend_in_this_trancend_type(int p_transcend_type)
	{
		// Probes counts 1, 2, 3 and so on until one is missing, then returns the last one found;
		// with counts 1, 2 and 4 stored it returns count 2, and with count 1 absent it returns
		// null.
		int tmpCount = 1;
		info_avatar_transcend xRetInfo = null;

		while(true)
		{
			info_avatar_transcend xInfo = get_info_avatar_transcend(p_transcend_type, tmpCount);
			if(null == xInfo)
				break;
			xRetInfo = xInfo;
			++tmpCount;
		}
		return xRetInfo;
	}
}
