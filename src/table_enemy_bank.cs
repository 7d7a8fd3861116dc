/*
 * Keeps two lookup tables, enemy bank records and enemy bank group records, each keyed by info_id.
 * Both are filled from a binary game_data asset and reached through a static singleton set in
 * Awake. save_data writes a count followed by each bank record, then the same for the groups, and
 * load_data reads them back in exactly that order, so the two methods must change together.
 * Loading adds to whatever the dictionaries already hold rather than replacing it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

#region table_enemy_bank
public class table_enemy_bank : MonoBehaviour
{
	public Dictionary<int, info_enemy_bank> _dic_info_enemy_bank = new Dictionary<int, info_enemy_bank>();
	public Dictionary<int, info_enemy_bank_group> _dic_info_enemy_bank_group = new Dictionary<int, info_enemy_bank_group>();
	/// <summary>
	/// FileMode.Create creates the file or truncates an existing one. Each record writes its own
	/// fields through write_file, so the per-record layout belongs to the record classes.
	/// </summary>
	public void save_data(string p_path)
	{
		// 파일을 여는 스트림 생성
		Stream stream = File.Open(p_path, FileMode.Create);
		// BinaryWriter 생성
		using (BinaryWriter writer = new BinaryWriter(stream))
		{
			writer.Write(_dic_info_enemy_bank.Count);
			Debug.Log("achieve --------- " + _dic_info_enemy_bank.Count);
			foreach (info_enemy_bank rec in _dic_info_enemy_bank.Values)
			{
				rec.write_file(writer);
			}
			writer.Write(_dic_info_enemy_bank_group.Count);
			Debug.Log("achieve --------- " + _dic_info_enemy_bank_group.Count);
			foreach (info_enemy_bank_group rec in _dic_info_enemy_bank_group.Values)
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
			int count;
			count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				info_enemy_bank rec = new info_enemy_bank();
				rec.read_file(reader);
				// A repeated info_id is reported and skipped, so the first record read with that
				// id is the one kept and loading continues.
				if (_dic_info_enemy_bank.ContainsKey(rec.info_id))
				{
					log_reporter.ReportError("already has key. info_enemy_bank.id = " + rec.info_id);
					continue;
				}
				_dic_info_enemy_bank.Add(rec.info_id, rec);
			}
			count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				info_enemy_bank_group rec = new info_enemy_bank_group();
				rec.read_file(reader);
				if (_dic_info_enemy_bank_group.ContainsKey(rec.info_id))
				{
					log_reporter.ReportError("already has key. info_enemy_bank_group.id = " + rec.info_id);
					continue;
				}
				_dic_info_enemy_bank_group.Add(rec.info_id, rec);
			}
		}
		stream.Close();
	}

	public void Awake()
	{
		m_singleton = this;
	}

	/// <summary>
	/// Returns null when the id is absent, so callers must check the result before use.
	/// </summary>
	public info_enemy_bank get_info_enemy_bank(int p_info_id)
	{
		int _key = p_info_id;
		if (false == _dic_info_enemy_bank.ContainsKey(_key))
			return null;
		return _dic_info_enemy_bank[_key];
	}

	public info_enemy_bank_group get_info_enemy_bank_group(int p_info_id)
	{
		int _key = p_info_id;
		if (false == _dic_info_enemy_bank_group.ContainsKey(_key))
			return null;
		return _dic_info_enemy_bank_group[_key];
	}

	/// <summary>
	/// Stays null until some instance's Awake runs; if several instances wake, the last one
	/// assigned wins.
	/// </summary>
	public static table_enemy_bank singleton
	{
		get
		{
			return m_singleton;
		}
	}
	private static table_enemy_bank m_singleton = null;
};
#endregion
