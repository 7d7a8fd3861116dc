/*
 * Loads growth package records from a binary game_data asset and files each one twice: once in
 * _dic_info by info_id and once in a per-market dictionary chosen by info_market_type. For each
 * market, the record with info_level 0 is also kept in a shortcut field. save_data writes only
 * _dic_info, so the market dictionaries and shortcut fields exist only after load_data rebuilds
 * them. A static singleton set in Awake gives access.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

#region table_growth_package
public class table_growth_package : MonoBehaviour
{
	/// <summary>
	/// Shortcut to the GOOGLE record at level 0. _info_one, _info_apple and _info_n follow the same
	/// rule for ONESTORE, APPLE and every other market value. If a market has several level 0
	/// records, the last one read is kept.
	/// </summary>
	public info_growth_package _info_gl = null;
	public info_growth_package _info_one = null;
	public info_growth_package _info_n = null;
	public info_growth_package _info_apple = null;
	public Dictionary<int, info_growth_package> _dic_info = new Dictionary<int, info_growth_package>();
	public Dictionary<int, info_growth_package> _dic_gl_info = new Dictionary<int, info_growth_package>();
	public Dictionary<int, info_growth_package> _dic_one_info = new Dictionary<int, info_growth_package>();
	public Dictionary<int, info_growth_package> _dic_n_info = new Dictionary<int, info_growth_package>();
	public Dictionary<int, info_growth_package> _dic_apple_info = new Dictionary<int, info_growth_package>();

	public void save_data(string p_path)
	{
		// 파일을 여는 스트림 생성
		Stream stream = File.Open(p_path, FileMode.Create);
		// BinaryWriter 생성
		using (BinaryWriter writer = new BinaryWriter(stream))
		{
			writer.Write(_dic_info.Count);
			Debug.Log("growth --------- " + _dic_info.Count);
			foreach (info_growth_package rec in _dic_info.Values)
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
				info_growth_package rec = new info_growth_package();
				rec.read_file(reader);
				// The record goes into _dic_info first, so a repeated info_id throws here before
				// it reaches any market dictionary.
				_dic_info.Add(rec.info_id, rec);
				// The comparison is exact and case-sensitive. Any other value, including null or a
				// differently cased name, falls through to the final branch.
				if (rec.info_market_type == "GOOGLE")
				{
					if (rec.info_level == 0)
					{
						_info_gl = rec;
					}
					_dic_gl_info.Add(rec.info_id, rec);
				}
				else if (rec.info_market_type == "ONESTORE")
				{
					if (rec.info_level == 0)
					{
						_info_one = rec;
					}
					_dic_one_info.Add(rec.info_id, rec);
				}
				else if (rec.info_market_type == "APPLE")
				{
					if (rec.info_level == 0)
					{
						_info_apple = rec;
					}
					_dic_apple_info.Add(rec.info_id, rec);
				}
				else
				{
					if(rec.info_level == 0)
					{
						_info_n = rec;
					}
					_dic_n_info.Add(rec.info_id, rec);
				}
			}
		}
		stream.Close();
	}

	public void Awake()
	{
		m_singleton = this;
	}

	/// <summary>
	/// Looks up across all markets at once and returns null for an unknown id.
	/// </summary>
	public info_growth_package find_info(int p_id)
	{
		if (_dic_info.ContainsKey(p_id))
			return _dic_info[p_id];
		return null;
	}

	public static table_growth_package singleton
	{
		get
		{
			return m_singleton;
		}
	}
	private static table_growth_package m_singleton = null;
};
#endregion
