/*
 * Stores consumable item records keyed by info_id. It loads them from a binary asset made of an
 * Int32 count followed by records, and save_data writes that same layout. Callers reach the table
 * through the singleton, which Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class table_consume_item : MonoBehaviour
{
	private static table_consume_item m_singleton = null;
	public Dictionary<int, info_consume_item> _dic_info = new Dictionary<int, info_consume_item>();

	public static table_consume_item singleton
	{
		get
		{
			return m_singleton;
		}
	}

	public void save_data(string p_path)
	{
		FileStream file = File.Open(p_path, FileMode.Create);

		using (BinaryWriter brWriter = new BinaryWriter(file))
		{
			brWriter.Write(_dic_info.Count);
			Debug.Log("achieve --------- " + _dic_info.Count);
			foreach (info_consume_item kvp in _dic_info.Values)
			{
				kvp.write_file(brWriter);
			}
		}

		file.Close();
	}

	public void load_data(string p_path)
	{
		var obj = mgr_resource.singleton.Load("game_data", p_path);

		TextAsset t = obj as TextAsset;
		Stream mem_stream = new MemoryStream(t.bytes);

		using (BinaryReader brReader = new BinaryReader(mem_stream))
		{
			// The count is read once in the loop initializer; Add throws if two records share an
			// info_id.
			for (int count = brReader.ReadInt32(), idx = 0; idx < count; ++idx)
			{
				info_consume_item info_tmp = new info_consume_item();
				info_tmp.read_file(brReader);
				_dic_info.Add(info_tmp.info_id, info_tmp);
			}
		}

		mem_stream.Close();
	}

	public void Awake()
	{
		m_singleton = this;
	}

	/// <summary>
	/// A missing id is reported through log_reporter and returns null, so callers must check the
	/// result before use.
	/// </summary>
	public info_consume_item get_info_consume_item(int p_info_id)
	{
		if (_dic_info.ContainsKey(p_info_id) == false)
		{
			log_reporter.ReportError("[기획팀체크] (info_id = " + p_info_id + ") 인 consume item 정보가 없습니다.");
			return null;
		}
		return _dic_info[p_info_id];
	}
}
