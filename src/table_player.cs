/*
 * Loads player level rows keyed by info_rank and derives each rank's info_need_exp from the next
 * rank's total experience. Awake sets the singleton that find_info callers reach.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class table_player : MonoBehaviour
{
	private static table_player m_singleton = null;

	public string						m_str_path;
	public string						m_file;
	public Dictionary<int, info_player> _dic_info = new Dictionary<int, info_player>();

	public static table_player singleton
	{
		get
		{
			return m_singleton;
		}
	}

	public void save_data(string filePath)
	{
		Stream stream = File.Open(filePath, FileMode.Create);
		using (BinaryWriter writer = new BinaryWriter(stream))
		{
			writer.Write(_dic_info.Count);
			Debug.Log("player count --------- " + _dic_info.Count);
			foreach (var val in _dic_info.Values)
			{
				Debug.Log("--------- " + val.info_rank);
				val.write_file(writer);
			}
		}

		stream.Close();
	}

	public void load_data(string p_path)
	{
		TextAsset data	= mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
		Stream stream = new MemoryStream(data.bytes);
		int count = 0;
		using (BinaryReader reader = new BinaryReader(stream))
		{
			count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				info_player info = new info_player();
				info.read_file(reader);
				
				// Reset here; only the row of the next rank sets this value, so the highest rank
				// keeps 0.
				info.info_need_exp = 0; // calc after is done

				_dic_info.Add(info.info_rank, info);
				
				// When rank r arrives, rank r-1 gets the difference of the two totals. Example:
				// totals 0 and 100 for ranks 1 and 2 give rank 1 a need of 100. Rows must arrive
				// in ascending rank order; otherwise the lower rank is not yet present and its
				// need stays 0.
				info_player back = find_info(info.info_rank - 1);
				if (null != back)
				{
					back.info_need_exp = info.info_total_exp - back.info_total_exp;
				}


			}
		}

		stream.Close();
	}

	public void Awake()
	{
		m_singleton = this;
	}

	public info_player find_info(int p_index)
	{
		if (_dic_info.ContainsKey(p_index))
			return _dic_info[p_index];

		return null;
	}
}
