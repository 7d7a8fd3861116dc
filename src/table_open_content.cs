/*
 * Loads open content rows and indexes them two ways: by id, and as lists per team level, so
 * find_info returns every row that opens at one level. Awake sets the shared singleton.
 */
using System;
using System.IO;
using System.Collections.Generic;

using UnityEngine;
using FenteRio;

public class table_open_content : MonoBehaviour
{
	private static table_open_content		m_singleton = null;

	public Dictionary<int, info_open_content>			_dic_info = new Dictionary<int, info_open_content>();
	public Dictionary<int, List<info_open_content>>	_dic_level_info = new Dictionary<int, List<info_open_content>>();

	public static table_open_content singleton
	{
		get
		{
			return m_singleton;
		}
	}

	public void save_data(string p_path)
	{
		Stream stream = File.Open(p_path, FileMode.Create);
		using (BinaryWriter writer = new BinaryWriter(stream))
		{
			writer.Write(_dic_info.Count);
			Debug.Log("info_open_content --------- " + _dic_info.Count);
			foreach (var val in _dic_info.Values)
			{
				val.write_file(writer);
			}
		}

		stream.Close();
	}

	public void load_data(string p_path)
	{
		TextAsset data	= mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
		Stream stream = new MemoryStream(data.bytes);
		using (BinaryReader reader = new BinaryReader(stream))
		{
			int count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				info_open_content info = new info_open_content();
				info.read_file(reader);
				// Dictionary.Add throws on a repeated id and stops the load; the level index below
				// is built only for rows that got past this line.
				_dic_info.Add(info.info_id, info);

				// check duplicate data
				if (_dic_level_info.ContainsKey(info.info_team_lv) == true)
				{
					// Rows that share a team level are appended to one list, in file order.
					_dic_level_info[info.info_team_lv].Add(info);
				}
				else
				{
					List<info_open_content> list = new List<info_open_content>();
					list.Add(info);
					_dic_level_info.Add(info.info_team_lv, list);
				}
			}
			
		}

		stream.Close();
	}

	public void Awake()
	{
		m_singleton = this;
	}

	public List<info_open_content> find_info(int p_level)
	{
		// Returns the stored list itself, so a caller that changes it changes the table; null
		// means nothing opens at that level.
		if (_dic_level_info.ContainsKey(p_level))
			return _dic_level_info[p_level];

		return null;
	}
}
