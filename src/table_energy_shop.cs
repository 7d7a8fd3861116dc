using System.IO;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Energy shop rows keyed by info_id, stored as a count and then the records.
/// </summary>
public class table_energy_shop : MonoBehaviour
{
	public Dictionary<int, info_energy_shop> _dic_info = new Dictionary<int, info_energy_shop>();

	public void load_data(string p_path)
	{
		TextAsset ta = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
		Stream stream = new MemoryStream(ta.bytes);
		using (BinaryReader reader = new BinaryReader(stream))
		{
			int count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				info_energy_shop rec = new info_energy_shop();
				rec.read_file(reader);
				_dic_info.Add(rec.info_id, rec);
			}
		}
		stream.Close();
	}

	public void Awake()
	{
		m_singleton = this;
	}

	public info_energy_shop get_info_energy_shop(int p_id)
	{
		if (_dic_info.ContainsKey(p_id))
			return _dic_info[p_id];
		return null;
	}

	public static table_energy_shop singleton
	{
		get
		{
			return m_singleton;
		}
	}
	private static table_energy_shop m_singleton = null;
}
