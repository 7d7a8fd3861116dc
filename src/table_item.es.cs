/*
 * Holds the item, weapon set buff, enchant, enchant probability and evolution tables, and builds
 * st_item objects from content grants. save_item writes five counts up front and then each table's
 * rows in that same order, and load_item reads them back in that order, so the sections must stay
 * aligned. While loading, items are also grouped by set group id, and the enchant tables are keyed
 * by values combined through calc_key. Lookups come in find_ forms that return null quietly and
 * get_ forms that also report an error through log_reporter.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Text;

using FenteRio;

public class table_item : MonoBehaviour
{
	private static table_item m_singleton = null;

	public string				m_str_path;
	public string				m_file;
	public Dictionary<int, data_item> _dic_info = new Dictionary<int, data_item>();
	public Dictionary<int, info_item> _dic_item = new Dictionary<int, info_item>();
	public Dictionary<int, info_weapon_set_buff> _dic_set = new Dictionary<int, info_weapon_set_buff>();
	public Dictionary<int, info_weapon_enchant> _dic_enchant = new Dictionary<int, info_weapon_enchant>();
	public Dictionary<int, info_weapon_enchant_prob> _dic_enchant_prob = new Dictionary<int, info_weapon_enchant_prob>();
	public Dictionary<int, info_weapon_evolution> _dic_evolution = new Dictionary<int, info_weapon_evolution>();
	/// <summary>
	/// Maps a set group id to the loaded items in it; load_item fills it only for items with a
	/// positive info_set_group_id.
	/// </summary>
	public Dictionary<int, List<info_item>> _dic_item_set_group = new Dictionary<int, List<info_item>>();

	public List<data_item> _lst_info = new List<data_item>();

	public static table_item singleton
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

			foreach(var val in _dic_info.Values)
			{
				// The _type value is written ahead of each row's own fields, so a reader must
				// consume it before the row.
				writer.Write(val._type);
				val.write_file(writer);
			}
		}

		stream.Close();
	}

	public void save_item(string p_path)
	{
		Stream stream = File.Open(p_path, FileMode.Create);
		using (BinaryWriter writer = new BinaryWriter(stream))
		{
			// All five counts come first, before any row, so load_item knows every section's
			// length before it reads the item rows.
			writer.Write(_dic_item.Count);
			writer.Write(_dic_set.Count);
			writer.Write(_dic_enchant.Count);
			writer.Write(_dic_enchant_prob.Count);
			writer.Write(_dic_evolution.Count);

			foreach(var val in _dic_item.Values)
			{
				val.write_file(writer);
			}

			foreach(var val in _dic_set.Values)
			{
				val.write_file(writer);
			}

			foreach(var val in _dic_enchant.Values)
			{
				val.write_file(writer);
			}

			foreach(var val in _dic_enchant_prob.Values)
			{
				val.write_file(writer);
			}

			foreach(var val in _dic_evolution.Values)
			{
				val.write_file(writer);
			}
		}

		stream.Close();
	}

	public void load_item(string p_path)
	{
		TextAsset data = mgr_resource.singleton.Load("game_data", p_path) as TextAsset;
		Stream stream = new MemoryStream(data.bytes);
		using (BinaryReader reader = new BinaryReader(stream))
		{
			int dic_item_count = reader.ReadInt32();
			int dic_set_count = reader.ReadInt32();
			int dic_enchant_count = reader.ReadInt32();
			int dic_enchant_prob_count = reader.ReadInt32();
			int dic_evolution_count = reader.ReadInt32();

			for (int i = 0; i < dic_item_count; ++i)
			{
				info_item info = new info_item();
				info.read_file(reader);

				// Items whose info_release is the enum default are read but not kept. Reading them
				// still advances the stream, so later sections stay aligned. These items are also
				// left out of the set group lists.
				if (info.info_release != default(ZENVOVIA.e_collection_type))
				{
					_dic_item.Add(info.info_id, info);

					if (0 < info.info_set_group_id)
					{
						List<info_item> list = null;

						// The first item of a group creates its list and later ones append to it,
						// in file order.
						if (true == _dic_item_set_group.ContainsKey(info.info_set_group_id))
						{
							list = _dic_item_set_group[info.info_set_group_id];
						}
						else
						{
							list = new List<info_item>();
							_dic_item_set_group.Add(info.info_set_group_id, list);
						}

						list.Add(info);
					}
				}
			}
			
			for (int i = 0; i < dic_set_count; ++i)
			{
				info_weapon_set_buff info = new info_weapon_set_buff();
				info.read_file(reader);

				_dic_set.Add(info.info_id, info);
			}

			for (int i = 0; i < dic_enchant_count; ++i)
			{
				info_weapon_enchant info = new info_weapon_enchant();
				info.read_file(reader);

				// Enchant rows are keyed by get_key rather than by an id; two rows with the same
				// combined key make Add throw.
				_dic_enchant.Add(info.get_key(), info);
			}


			for (int i = 0; i < dic_enchant_prob_count; ++i)
			{
				info_weapon_enchant_prob info = new info_weapon_enchant_prob();
				info.read_file(reader);

				_dic_enchant_prob.Add(info.get_key(), info);
			}

			for (int i = 0; i < dic_evolution_count; ++i)
			{
				info_weapon_evolution info = new info_weapon_evolution();
				info.read_file(reader);

				_dic_evolution.Add(info.get_key(), info);
			}
		}

		stream.Close();
	}

	public void Awake()
	{
		m_singleton = this;
	}

	public data_item find_data(int p_index)
	{
		if (_dic_info.ContainsKey(p_index))
			return _dic_info[p_index];

		return null;
	}

	public info_item find_item(int p_id)
	{
		if (true == _dic_item.ContainsKey(p_id))
		{
			return _dic_item[p_id];
		}

		return null;
	}

	public info_item get_item(int p_id)
	{
		if (true == _dic_item.ContainsKey(p_id))
		{
			return _dic_item[p_id];
		}

		// Unlike find_item, a missing id is reported as an error before null is returned.
		log_reporter.ReportError(
			"There is no item with item_id = " + p_id.ToString()
		);

		return null;
	}

	/// <summary>
	/// An item code is the item's table id, as create_item looks it up.
	/// </summary>
	public info_item get_info_item_w_code(int p_code)
	{
		return find_item(p_code);
	}

	// enchant

	public info_weapon_enchant find_item_enchant__for_enchant_to_next_step(int p_weight_en_id, int p_base_grade, int p_current_enchant_step)
	{
		// The lookup only hits if calc_key combines these three values the same way each row's
		// get_key did when load_item stored it.
		int key = info_weapon_enchant.calc_key(p_weight_en_id, p_base_grade, p_current_enchant_step);

		if (true == _dic_enchant.ContainsKey(key))
		{
			return _dic_enchant[key];
		}

		return null;
	}

	public info_weapon_enchant get_item_enchant__for_enchant_to_next_step(int p_weight_en_id, int p_base_grade, int p_current_enchant_step)
	{
		int key = info_weapon_enchant.calc_key(p_weight_en_id, p_base_grade, p_current_enchant_step);

		if (true == _dic_enchant.ContainsKey(key))
		{
			return _dic_enchant[key];
		}

		// On a miss, the three inputs are put into the error message, using a builder taken from
		// mgr_gui.
		StringBuilder sBuilder = mgr_gui.singleton.get_string_builder();

		sBuilder.AppendFormat("failed to get info_weapon_enchant. p_weight_en_id = {0}, p_base_grade = {1}, p_current_enchant_step = {2}.",
			p_weight_en_id, p_base_grade, p_current_enchant_step);

		log_reporter.ReportError(sBuilder.ToString());

		return null;
	}

	public info_weapon_enchant find_item_enchant__for_calc(int p_weight_en_id, int p_base_grade, int p_current_enchant_step)
	{
		// Step 0 has no earlier enchant step, so there is no row to calculate from.
		if (0 == p_current_enchant_step)
		{
			return null;
		}

		// Looks up the row for the step before the current one, the row that led to it. Example: a
		// weapon at step 3 uses the row keyed with step 2.
		return find_item_enchant__for_enchant_to_next_step(p_weight_en_id, p_base_grade, p_current_enchant_step-1);
	}

	public info_weapon_enchant_prob find_item_enchant_prob(int p_info_base_grade, int p_info_consume_grade)
	{
		int key = info_weapon_enchant_prob.calc_key(p_info_base_grade, p_info_consume_grade);

		if (true == _dic_enchant_prob.ContainsKey(key))
		{
			return _dic_enchant_prob[key];
		}

		return null;
	}

	public info_weapon_set_buff find_weapon_set_buff(int p_id)
	{
		if (true == _dic_set.ContainsKey(p_id))
			return _dic_set[p_id];

		return null;
	}

	/// <summary>
	/// Evolution rows are keyed by get_key, so p_info_id must be that key.
	/// </summary>
	public info_weapon_evolution find_item_evolution(int p_info_id)
	{
		if (true == _dic_evolution.ContainsKey(p_info_id))
		{
			return _dic_evolution[p_info_id];
		}

		return null;
	}

	public List<info_item> find_set_group_item_list(int p_set_group_id)
	{
		if (true == _dic_item_set_group.ContainsKey(p_set_group_id))
		{
			return _dic_item_set_group[p_set_group_id];
		}

		// Returns null, not an empty list, when no kept item has this set group id; a list that is
		// found is the table's own.
		return null;
	}

	//아이템 생성 FenteRio 의 st_content_create 정보로 생성 한다.
	public st_item create_item(st_content_create _st_content_create)
    {
		// Returns null, logged with Debug.Log, for a null grant, a grant that is not an e_item, or
		// a code with no item row; only the last case is also reported through log_reporter.
		if (null == _st_content_create)
		{
			Debug.Log("return null 1");
			return null;
		}
		else if (e_content_type.e_item != _st_content_create._e_content_type)
		{
			Debug.Log("return null 2");
			return null;
		}

		info_item _info_item = find_item((int)_st_content_create._code);
		if (null == _info_item)
		{
			Debug.Log("return null 3");
			log_reporter.ReportError(string.Format("create item failed. There is no info in table. id = {0}", (int)_st_content_create._code));
			return null;
		}

		// The new item takes its id from the grant, its owner aid from the logged-in user in
		// web.singleton, and its insert date from the server clock; _index keeps the uncast code.
		st_item _st_item = new st_item
		{
			_id = _st_content_create._id
				, _aid = web.singleton._user_info._aid
				, _index = _st_content_create._code
				, _info_item = _info_item
				, _insert_date = util.server_now()
		};

		return _st_item;
	}

	/// <summary>
	/// Same as the overload above, except that the owner aid is passed in instead of read from the
	/// current user.
	/// </summary>
	public st_item create_item(st_content_create _st_content_create, string _user_aid)
	{
		if (null == _st_content_create)
		{
			Debug.Log("return null 1");
			return null;
		}
		else if (e_content_type.e_item != _st_content_create._e_content_type)
		{
			Debug.Log("return null 2");
			return null;
		}

		info_item _info_item = find_item((int)_st_content_create._code);
		if (null == _info_item)
		{
			Debug.Log("return null 3");
			log_reporter.ReportError(string.Format("create item failed. There is no info in table. id = {0}", (int)_st_content_create._code));
			return null;
		}

		st_item _st_item = new st_item
		{
			_id = _st_content_create._id
				, _aid = _user_aid
				, _index = _st_content_create._code
				, _info_item = _info_item
				, _insert_date = util.server_now()
		};

		return _st_item;

	}
}
