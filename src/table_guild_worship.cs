/*
 * Loads guild worship records from a binary game_data asset into a dictionary keyed by info_id and
 * serves lookups through find_info and a static singleton set in Awake. save_data writes the
 * record count and then each record, which is the layout load_data expects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

#region table_guild_worship
public class table_guild_worship : MonoBehaviour
{
	public Dictionary<int, info_guild_worship> _dic_info = new Dictionary<int, info_guild_worship>();

	public void save_data(string p_path)
	{
		// 파일을 여는 스트림 생성
		Stream stream = File.Open(p_path, FileMode.Create);
		// BinaryWriter 생성
		using (BinaryWriter writer = new BinaryWriter(stream))
		{
			writer.Write(_dic_info.Count);
			foreach (info_guild_worship rec in _dic_info.Values)
			{
				rec.write_file(writer);
			}
		}
		stream.Close();
	}

	public void load_data(string p_path)
	{
		TextAsset ta = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
		Stream stream = new MemoryStream(ta.bytes);
		using (BinaryReader reader = new BinaryReader(stream))
		{
			int count = 0;
			count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				info_guild_worship rec = new info_guild_worship();
				rec.read_file(reader);
				// Add throws on a repeated info_id; records added before it stay in the
				// dictionary.
				_dic_info.Add(rec.info_id, rec);
			}
		}
		stream.Close();
	}

	public void Awake()
	{
		// The singleton stays null until this runs, so lookups through it must wait for Awake.
		m_singleton = this;
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Returns null for an unknown id.
	/// </summary>
	public info_guild_worship find_info(int p_id)
	{
		if (_dic_info.ContainsKey(p_id))
			return _dic_info[p_id];
		return null;
	}

	public static table_guild_worship singleton
	{
		get
		{
			return m_singleton;
		}
	}
	private static table_guild_worship m_singleton = null;
};
#endregion
