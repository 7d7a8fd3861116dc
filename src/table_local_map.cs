/*
 * Loads local map rows from a binary game_data asset and indexes them by medium category rather
 * than by id, so each category resolves to one row. Awake sets the singleton that other code
 * reads.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class table_local_map : MonoBehaviour
{
	private static table_local_map m_singleton = null;
	public Dictionary<int, info_local_map> _dic_info = new Dictionary<int, info_local_map>();

	public static table_local_map singleton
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
			Debug.Log("achieve --------- " + _dic_info.Count);
			foreach (var val in _dic_info.Values)
			{
				val.write_file(writer);
			}
		}

		stream.Close();
	}

	public void load_data(string p_path)
	{
		TextAsset data = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
		Stream stream = new MemoryStream(data.bytes);
		using (BinaryReader reader = new BinaryReader(stream))
		{
			int count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				info_local_map info = new info_local_map();
				info.read_file(reader);

				// A second row with the same category is reported by its id and skipped. The first
				// row read keeps the category, and save_data later writes only the kept rows.
				if (_dic_info.ContainsKey(info.info_medium_category))
				{
					log_reporter.ReportError("already has key. info_local_map.id = " + info.info_id.ToString());
					continue;
				}

				_dic_info.Add(info.info_medium_category, info);
			}
		}

		stream.Close();
	}

	public void Awake()
	{
		m_singleton = this;
	}

	public void make_data_after_xls_read()
	{
	}

	public info_local_map get_info_local_map(int p_medium_category)
	{
		// Null when no row has this medium category.
		if (!_dic_info.ContainsKey(p_medium_category))
		{
			return null;
		}

		return _dic_info[p_medium_category];
	}

}
