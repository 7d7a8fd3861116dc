/*
 * Keeps info_quest_form records in one id-keyed map. The map is written to and read from a binary
 * asset as an Int32 count followed by each record's own serialization. A Unity component exposes
 * the loaded table through a static singleton set in Awake, and find_quest_form returns null for
 * an unknown id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//
// 원본(정책팀) 데이타에서 정수 값으로 변환되어야 할 컬럼 리스트.
// 지켜지지 않을 시 에러 가능성 있음.
//
// TP_REWARD_ITEM
// TP_CONSUME_ITEM
// TP_MONSTER_KILL
// TP_MONSTER_GROUP 
// TP_QUESTITEMSET
// 

public class table_quest_form : MonoBehaviour 
{
	public string m_str_path;
	public string m_file;

	/// <summary>
	/// Filled by load_data without clearing, so a repeated id in the data, or a second load into
	/// the same instance, throws on Add.
	/// </summary>
	public Dictionary<int, info_quest_form> _dic_info = new Dictionary<int, info_quest_form>() ;

	//-------------------------------------------------------------------------------------
	public table_quest_form()
	{ }

	public static table_quest_form singleton { get { return m_singleton; } }

	//-------------------------------------------------------------------------------------
	public void save_data(string p_path)
	{
		// Records are written in dictionary enumeration order, so file order need not follow id
		// order.
		System.IO.Stream ms = System.IO.File.Open(p_path, System.IO.FileMode.OpenOrCreate);
		using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(ms))
		{
			writer.Write(_dic_info.Count) ;
			foreach( info_quest_form info in _dic_info.Values )
			{
				info.write_file(writer) ;
			}
		}
		ms.Close();
	}

	public void load_data(string p_path)
	{
		// Loads from the game_data group through mgr_resource and expects a TextAsset in
		// save_data's layout.
		TextAsset txt = (TextAsset)mgr_resource.singleton.Load("game_data", p_path);
		System.IO.Stream ms = new System.IO.MemoryStream(txt.bytes);
		
		using (System.IO.BinaryReader reader = new System.IO.BinaryReader(ms))
		{
			int nCount = reader.ReadInt32() ;
			for( int i=0; i<nCount; ++i)
			{
				info_quest_form info = new info_quest_form() ;
				info.read_file(reader) ;
				_dic_info.Add( info.info_id, info ) ;
			}
		}
		ms.Close();
	}


    //-------------------------------------------------------------------------------------
    // DATA FINDER
    //-------------------------------------------------------------------------------------
	public info_quest_form find_quest_form(int p_id)
	{
		// Returns null rather than throwing for an id that was never loaded.
		if(_dic_info.ContainsKey(p_id))
		{
			return _dic_info[p_id] ;
		}
		return null ;
	}


	//-------------------------------------------------------------------------------------
	// INSTANTIATE, FINDER
	//-------------------------------------------------------------------------------------
	private static table_quest_form m_singleton = null;
	
	//-------------------------------------------------------------------------------------
	/// <summary>
	/// Unity Function
	/// </summary>	
	public void Awake() 
	{
		// Makes this instance the one returned by table_quest_form.singleton.
		m_singleton = this;
	}
	void Start () 
	{
	}
	void Update()
	{
	}
}
