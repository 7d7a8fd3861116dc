/*
 * Holds gacha draw data: gachapon records keyed by info_id, plus four multi-maps of packages,
 * avatar groups, item groups and consumable item groups, where each key maps to a list of weighted
 * entries. load_data reads the five sections in the same order save_data writes them, and each
 * multi-map entry is also appended to a matching flat list in load order. The calc_*_prob methods
 * fetch one key's list, sort it by info_prob ascending, take a random draw and return the first
 * entry whose info_prob reaches it. The instance is reached through a static singleton set in
 * Awake.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

#region table_gachapon
public class table_gachapon : MonoBehaviour
{
	public string m_str_path;
	public string m_file;
	public Dictionary<int, info_gachapon> _dic_info = new Dictionary<int, info_gachapon>();
	public Dictionary<int, info_gachapon> _dic_shop_info = new Dictionary<int, info_gachapon>();
	// 패키지
	private MultiDictionary<int, info_gachapon_package> _mdic_package = new MultiDictionary<int, info_gachapon_package>();
	private MultiDictionary<int, info_avatar_group> _mdic_avatar = new MultiDictionary<int, info_avatar_group>();
	private MultiDictionary<int, info_item_group> _mdic_item = new MultiDictionary<int, info_item_group>();
	private MultiDictionary<int, info_item_group> _mdic_consume_item = new MultiDictionary<int, info_item_group>();
	public List<info_gachapon_package> _lst_gachapon_package = new List<info_gachapon_package>();
	public List<info_avatar_group> _lst_avatar_group = new List<info_avatar_group>();
	public List<info_item_group> _lst_item_group = new List<info_item_group>();
	public List<info_item_group> _lst_consume_item_group = new List<info_item_group>();

	public void save_data(string filePath)
	{
		// 파일을 여는 스트림 생성
		Stream stream = File.Open(filePath, FileMode.Create);
		// BinaryWriter 생성
		using (BinaryWriter writer = new BinaryWriter(stream))
		{
			writer.Write(_dic_info.Count);
			Debug.Log("gacha count --------- " + _dic_info.Count);
			foreach (info_gachapon rec in _dic_info.Values)
			{
				rec.write_file(writer);
			}

			// The loader reads this value as the number of key groups that follow. Each group is
			// written as its key, its list length and then its records, and the three sections
			// after this one use the same layout.
			writer.Write(_mdic_package.list_count);
			foreach (int key in _mdic_package.Keys)
			{
				writer.Write(key);
				List<info_gachapon_package> list = _mdic_package[key];
				writer.Write(list.Count);
				foreach (info_gachapon_package rec in list)
				{
					rec.write_file(writer);
				}
			}

			writer.Write(_mdic_avatar.list_count);
			foreach (int key in _mdic_avatar.Keys)
			{
				writer.Write(key);
				List<info_avatar_group> list = _mdic_avatar[key];
				writer.Write(list.Count);
				foreach (info_avatar_group rec in list)
				{
					rec.write_file(writer);
				}
			}

			writer.Write(_mdic_item.list_count);
			foreach (int key in _mdic_item.Keys)
			{
				writer.Write(key);
				List<info_item_group> list = _mdic_item[key];
				writer.Write(list.Count);
				foreach (info_item_group rec in list)
				{
					rec.write_file(writer);
				}
			}

			writer.Write(_mdic_consume_item.list_count);
			foreach (int key in _mdic_consume_item.Keys)
			{
				writer.Write(key);
				List<info_item_group> list = _mdic_consume_item[key];
				writer.Write(list.Count);
				foreach (info_item_group rec in list)
				{
					rec.write_file(writer);
				}
			}
		}
		stream.Close();
	}

	public void load_data(string p_path)
	{

		TextAsset ta = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
		Stream stream = new MemoryStream(ta.bytes);
		int count = 0;
		using (BinaryReader reader = new BinaryReader(stream))
		{
			{
				count = reader.ReadInt32();
				for (int i = 0; i < count; ++i)
				{
					info_gachapon rec = new info_gachapon();
					rec.read_file(reader);
					// Add throws on a repeated info_id, ending the load with only part of the data
					// read.
					_dic_info.Add(rec.info_id, rec);
				}
			}

			{
				count = reader.ReadInt32();
				// 패키지
				for (int i = 0; i < count; ++i)
				{
					// Each group starts with its key and its record count, matching the order
					// save_data writes them.
					int _key = reader.ReadInt32();
					int _size = reader.ReadInt32();
					for (int j = 0; j < _size; ++j)
					{
						info_gachapon_package rec = new info_gachapon_package();
						rec.read_file(reader);

						if (_key == 20000010)
						{
							Debug.Log("find 2000010");
						}

						if (_key == 1900002)
						{
							Debug.Log("find 1900002");
						}

						// The same record object goes into both the multi-map under _key and the
						// flat list.
						_mdic_package.Add(_key, rec);
						_lst_gachapon_package.Add(rec);
					}
				}
			}
			{
				count = reader.ReadInt32();
				for (int i = 0; i < count; ++i)
				{
					int _key = reader.ReadInt32();
					int _size = reader.ReadInt32();
					for (int j = 0; j < _size; ++j)
					{
						info_avatar_group rec = new info_avatar_group();
						rec.read_file(reader);
						_mdic_avatar.Add(_key, rec);
						_lst_avatar_group.Add(rec);
					}
				}
			}
			{
				count = reader.ReadInt32();
				for (int i = 0; i < count; ++i)
				{
					int _key = reader.ReadInt32();
					int _size = reader.ReadInt32();
					for (int j = 0; j < _size; ++j)
					{
						info_item_group rec = new info_item_group();
						rec.read_file(reader);
						_mdic_item.Add(_key, rec);
						_lst_item_group.Add(rec);
					}
				}
			}
			{
				count = reader.ReadInt32();
				for (int i = 0; i < count; ++i)
				{
					int _key = reader.ReadInt32();
					int _size = reader.ReadInt32();
					for (int j = 0; j < _size; ++j)
					{
						info_item_group rec = new info_item_group();
						rec.read_file(reader);
						_mdic_consume_item.Add(_key, rec);
						_lst_consume_item_group.Add(rec);
					}
				}
			}
		}
		stream.Close();
	}

	public void Awake()
	{
		m_singleton = this;
	}

	public info_gachapon find_info(int p_index)
	{
		if (_dic_info.ContainsKey(p_index))
		{
			return _dic_info[p_index];
		}
		return null;
	}

	#region gachapon_package
	public List<info_gachapon_package> get_lst_package(int p_package_id)
	{
		return _mdic_package[p_package_id];
	}

	/// <summary>
	/// Comparison for List.Sort that orders by info_prob ascending. Equal probabilities compare as
	/// 0, and List.Sort is not stable, so ties may end up in either order.
	/// </summary>
	public int order_prob_package(info_gachapon_package _left, info_gachapon_package _right)
	{
		return (_left.info_prob > _right.info_prob) ? 1 : (_left.info_prob < _right.info_prob ? -1 : 0);
	}
	#endregion

	#region gachapon_avatar
	public List<info_avatar_group> get_lst_avatar(int p_grade)
	{
		return _mdic_avatar[p_grade];
	}
	public int order_prob_avatar(info_avatar_group _left, info_avatar_group _right)
	{
		return (_left.info_prob > _right.info_prob) ? 1 : (_left.info_prob < _right.info_prob ? -1 : 0);
	}
	#endregion

	#region gachapon_item
	public List<info_item_group> get_lst_item(int p_gourp_id)
	{
		return _mdic_item[p_gourp_id];
	}

	public List<info_item_group> get_lst_consume_item(int p_gourp_id)
	{
		return _mdic_consume_item[p_gourp_id];
	}
	public int order_prob_item(info_item_group _left, info_item_group _right)
	{
		return (_left.info_prob > _right.info_prob) ? 1 : (_left.info_prob < _right.info_prob ? -1 : 0);
	}
	#endregion

	/// <summary>
	/// Sorts the returned list in place, then selects by threshold: every entry's info_prob is
	/// compared with the same draw, not with a running sum. For example, probabilities 200000,
	/// 500000 and 1000000 with a draw of 350000 give the second entry, because 200000 is below the
	/// draw and 500000 is not. If every info_prob is below the draw, the method returns null.
	/// </summary>
	public info_gachapon_package calc_package_prob(int p_package_id)
	{
		List<info_gachapon_package> _lst_package = get_lst_package(p_package_id);
		if (_lst_package.Count == 0)
			return null;

		// A single entry is returned without any draw, whatever its info_prob.
		if (_lst_package.Count == 1)
		{
			return _lst_package[0];
		}
		_lst_package.Sort(order_prob_package);
		// info_prob values are compared directly against this draw, so they must use the same 0 to
		// 1000001 range.
		int _rand = RandFuncs.RndRange(0, 1000001);
		foreach (info_gachapon_package info in _lst_package)
		{
			if (_rand <= info.info_prob)
			{
				return info;
			}
		}
		return null;
	}

	/// <summary>
	/// Uses the same threshold selection as calc_package_prob, applied to the avatar group list for
	/// p_grade.
	/// </summary>
	public info_avatar_group calc_avatar_prob(int p_grade)
	{
		List<info_avatar_group> _lst_avatar = get_lst_avatar(p_grade);
		if (_lst_avatar.Count == 0)
			return null;

		if (_lst_avatar.Count == 1)
		{
			return _lst_avatar[0];
		}
		_lst_avatar.Sort(order_prob_avatar);
		int _rand = RandFuncs.RndRange(0, 1000001);
		foreach (info_avatar_group info in _lst_avatar)
		{
			if (_rand <= info.info_prob)
			{
				return info;
			}
		}
		return null;
	}

	/// <summary>
	/// Uses the same selection over the item group list for p_grade. Consumable item groups are not
	/// drawn here; they are read only through get_lst_consume_item.
	/// </summary>
	public info_item_group calc_item_prob(int p_grade)
	{
		List<info_item_group> _lst_item = get_lst_item(p_grade);
		if (_lst_item.Count == 0)
			return null;

		if (_lst_item.Count == 1)
		{
			return _lst_item[0];
		}
		_lst_item.Sort(order_prob_item);
		int _rand = RandFuncs.RndRange(0, 1000001);
		foreach (info_item_group info in _lst_item)
		{
			if (_rand <= info.info_prob)
			{
				return info;
			}
		}
		return null;
	}

	public static table_gachapon singleton
	{
		get
		{
			return m_singleton;
		}
	}
	private static table_gachapon m_singleton = null;
};
#endregion
