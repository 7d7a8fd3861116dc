/*
 * Holds the enemy, enemy group and enemy package tables loaded from a binary game_data asset, and
 * picks packages at random. save_data and load_data share one layout: info rows, then group rows,
 * then keyed package lists, each section preceded by a count. Packages are indexed twice, by their
 * own id and as lists under a package key. calc_package_prob walks one such list and, for each
 * group id in it, has calc_prob draw one entry. Awake sets the static instance, so it must run
 * before singleton is read.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class table_enemy : MonoBehaviour
{
	private static table_enemy m_singleton = null;

	public string						m_str_path;
	public string						m_file;
	public Dictionary<int, info_enemy>	_dic_info			= new Dictionary<int, info_enemy>();

	public Dictionary<int, info_enemy_group> _dic_group = new Dictionary<int, info_enemy_group>();

	Dictionary<int, info_enemy_package> _dic_package = new Dictionary<int, info_enemy_package>();
	/// <summary>
	/// Maps a package key to every package stored under it, in file order; get_lst_package and
	/// calc_package_prob read these lists.
	/// </summary>
	MultiDictionary<int, info_enemy_package> _mdic_package = new MultiDictionary<int, info_enemy_package>();
	List<int> _lst_group = new List<int>();

	/// <summary>
	/// Scratch list reused by calc_prob and cleared on each call, so its contents hold only until
	/// the next call.
	/// </summary>
	List<info_enemy_package> _lst_temp_package = new List<info_enemy_package>();

	public static table_enemy singleton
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
			foreach (var val in _dic_info.Values)
			{
				val.write_file(writer);
			}

			writer.Write(_dic_group.Count);
			foreach (var val in _dic_group.Values)
			{
				val.write_file(writer);
			}

			// Each package block is the key, then the list length, then the entries; load_data
			// reads the leading count as the number of such blocks.
			writer.Write(_mdic_package.list_count);
			foreach (int key in _mdic_package.Keys)
			{
				writer.Write(key);

				List<info_enemy_package> lstReward = _mdic_package[key];

				writer.Write(lstReward.Count);
				foreach (var val in lstReward)
				{
					val.write_file(writer);
				}
			}
		}

		stream.Close();
	}

	public void load_data(string p_path)
	{
		TextAsset data = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
		Stream stream = new MemoryStream(data.bytes);
		int count = 0;
		using (BinaryReader reader = new BinaryReader(stream))
		{
			count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				info_enemy info = new info_enemy();
				info.read_file(reader);
				// Dictionary.Add throws on a repeated info_id, so a file with duplicate enemy ids
				// stops the load.
				_dic_info.Add(info.info_id, info);
			}

			count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				info_enemy_group info = new info_enemy_group();
				info.read_file(reader);
				_dic_group.Add(info.info_id, info);
			}

			count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				int key = reader.ReadInt32();

				int lstPackageCount = reader.ReadInt32();

				for (int j = 0; j < lstPackageCount; ++j)
				{
					info_enemy_package info = new info_enemy_package();
					info.read_file(reader);

					_mdic_package.Add(key, info);
					// Each package is also indexed by its own id for find_info_enemy_package; a
					// repeated package id throws here even when it sits under another key.
					_dic_package.Add(info.info_id, info);
				}
			}
		}

		stream.Close();
	}

	public void Awake()
	{
		m_singleton = this;
	}

	public info_enemy find_enemy(int p_id)
	{
		if (_dic_info.ContainsKey(p_id))
			return _dic_info[p_id];

		return null;
	}

	public info_enemy_group find_enemy_group(int p_id)
	{
		if (_dic_group.ContainsKey(p_id))
			return _dic_group[p_id];

		return null;
	}

	public info_enemy_package find_info_enemy_package(int p_index)
	{
		if (!_dic_package.ContainsKey(p_index))
			return null;

		return _dic_package[p_index];
	}

	public List<info_enemy_package> get_lst_package(int p_package_id)
	{
		return _mdic_package[p_package_id];
	}

	public int order_prob(info_enemy_package _left, info_enemy_package _right)
	{
		if (_left.info_prob > _right.info_prob)
		{
			return 1;
		}

		if (_left.info_prob < _right.info_prob)
		{
			return -1;
		}

		return 0;
	}

	public int order_group(info_enemy_package _left, info_enemy_package _right)
	{
		if (_left.info_group_id > _right.info_group_id)
		{
			return 1;
		}

		if (_left.info_group_id < _right.info_group_id)
		{
			return -1;
		}

		return 0;
	}

	public info_enemy_package calc_prob(List<info_enemy_package> p_lst_val, int p_group_id)
	{
		_lst_temp_package.Clear();

		foreach (var val in p_lst_val)
		{
			if (!(val.info_group_id == p_group_id))
			{
				continue;
			}

			_lst_temp_package.Add(val);
		}

		// Null when no entry in the list carries this group id.
		if (0 == _lst_temp_package.Count)
		{
			return null;
		}

		// A single candidate is returned without drawing.
		if (1 == _lst_temp_package.Count)
		{
			return _lst_temp_package[0];
		}

		// The candidates are sorted ascending by info_prob, and the first one whose info_prob is
		// at least the draw wins. Example: probs 300000 and 1000000 with a draw of 500000 skip the
		// first and return the second. A draw above every info_prob returns null.
		_lst_temp_package.Sort(order_prob);

		int randValue = RandFuncs.RndRange(0, 1000001);

		foreach (info_enemy_package val in _lst_temp_package)
		{
			if (randValue <= val.info_prob)
			{
				return val;
			}
		}

		return null;
	}

	public bool calc_package_prob(int p_package_id, ref List<info_enemy_package> p_lst_val)
	{
		p_lst_val.Clear();
		_lst_group.Clear();

		List<info_enemy_package> info = get_lst_package(p_package_id);
		if (info.Count == 0)
		{
			return false;
		}


		// A one-entry package skips the draw and returns that entry whatever its group or
		// probability.
		if (info.Count == 1)
		{
			p_lst_val.Add(info[0]);
			return true;
		}

		// A group id is recorded whenever it differs from the previous entry's, so ids are
		// collected per run of adjacent entries in list order. Example: groups 1, 1, 2 give the
		// list 1, 2.
		int curGroupId = -1;

		foreach (var val in info)
		{
			if (curGroupId != val.info_group_id)
			{
				_lst_group.Add(val.info_group_id);
				curGroupId = val.info_group_id;
			}
		}

		foreach (int groupId in _lst_group)
		{
			info_enemy_package val = calc_prob(info, groupId);
			if (val != null)
				p_lst_val.Add(val);
		}

		if (p_lst_val.Count == 0)
		{
			return false;
		}


		// Picked entries come back ordered by ascending group id; false means no group produced an
		// entry.
		p_lst_val.Sort(order_group);

		return true;
	}
}
