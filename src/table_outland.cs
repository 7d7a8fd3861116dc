/*
 * Loads outland rows and links each one to its quest through table_quest, which must already be
 * loaded with its singleton set. Rows are indexed by id and, once their quest is found, grouped by
 * that quest's quest group for find_info_outland_list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class table_outland : MonoBehaviour
{
	private static table_outland m_singleton = null;

	public Dictionary<int, info_outland> _dic_info = new Dictionary<int, info_outland>();
	public Dictionary<int, List<info_outland>> _dic_info_by_quest_group = new Dictionary<int, List<info_outland>>();

	public static table_outland singleton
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
				info_outland info = new info_outland();
				info.read_file(reader);
				// A repeated id is reported and skipped, so the first row with that id is kept.
				if (_dic_info.ContainsKey(info.info_id))
				{
					log_reporter.ReportError("table_outland::load_data() : already has key. info_outland.id = " + info.info_id.ToString());
					continue;
				}

				_dic_info.Add(info.info_id, info);

				// A row whose quest is missing stays in _dic_info with a null _info_quest but
				// never joins a quest group list.
				info._info_quest = table_quest.singleton.find_quest(info.info_quest);
				if (null == info._info_quest)
				{
					log_reporter.ReportError(
						"table_outland::load_data() : failed to find info_quest. id = " + info.info_quest.ToString()
					);
					continue;
				}
				
				List<info_outland> lstOutland = null;

				// Groups are keyed by the linked quest's group, not by the outland row's own
				// fields, and the lists fill in file order.
				if (true == _dic_info_by_quest_group.ContainsKey(info._info_quest.info_quest_group))
				{
					lstOutland = _dic_info_by_quest_group[info._info_quest.info_quest_group];
				}
				else
				{
					lstOutland = new List<info_outland>();
					_dic_info_by_quest_group.Add(info._info_quest.info_quest_group, lstOutland);
				}

				lstOutland.Add(info);
			}
		}

		stream.Close();
	}

	public void Awake()
	{
		m_singleton = this;
	}

	public info_outland find_info_outland(int p_id)
	{
		if (!_dic_info.ContainsKey(p_id))
			return null;

		return _dic_info[p_id];
	}

	public List<info_outland> find_info_outland_list(int p_quest_group)
	{
		if (!_dic_info_by_quest_group.ContainsKey(p_quest_group))
			return null;

		// Returns the stored list itself; null means no loaded row maps to that quest group.
		return _dic_info_by_quest_group[p_quest_group];
	}
} //class table_outland
