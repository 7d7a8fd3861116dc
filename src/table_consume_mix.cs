/*
 * Stores consume-mix records keyed by info_consume_id. Loading reads an Int32 count and then the
 * records, and saving writes the same layout. Lookups through the singleton return null for
 * unknown ids.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class table_consume_mix : MonoBehaviour
{
	private static table_consume_mix m_singleton = null;
	public Dictionary<int, info_consume_mix> _dic_info = new Dictionary<int, info_consume_mix>();

	public static table_consume_mix singleton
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
			foreach (info_consume_mix kvp in _dic_info.Values)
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
		// A missing asset, or one that is not a TextAsset, leaves the dictionary as it was instead
		// of throwing.
		if (null == t)
		{
			// 기획팀에서 테이블데이터가 없으면 진행안됩니다 함.
			return;
		}

		Stream mem_stream = new MemoryStream(t.bytes);

		using (BinaryReader brReader = new BinaryReader(mem_stream))
		{
			for (int count = brReader.ReadInt32(), idx = 0; idx < count; ++idx)
			{
				info_consume_mix info_tmp = new info_consume_mix();
				info_tmp.read_file(brReader);
				// The key is info_consume_id rather than an info_id, and a repeated value throws
				// on Add.
				_dic_info.Add(info_tmp.info_consume_id, info_tmp);
			}
		}

		mem_stream.Close();
	}

	public void Awake()
	{
		m_singleton = this;
	}

	/// <summary>
	/// Unlike table_consume_item, a missing id returns null silently, without reporting an error.
	/// </summary>
	public info_consume_mix get_info_consume_mix(int p_info_id)
	{
		if (_dic_info.ContainsKey(p_info_id) == false)
			return null;

		return _dic_info[p_info_id];
	}
}
