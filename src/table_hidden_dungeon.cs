/*
 * Holds hidden dungeon data in three tables: dungeon records by info_id, reward lists grouped by
 * info_reward_group, and alarm rules by info_grade. save_data writes dungeons, then reward groups,
 * then alarm rules, and load_data reads them in that order, so the sections must stay aligned.
 * calc_prob_by_grade uses the alarm rule for a grade to make a random yes-or-no decision. A static
 * singleton set in Awake gives access.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

#region table_hidden_dungeon
public class table_hidden_dungeon : MonoBehaviour
{
	public Dictionary<int, info_hidden_dungeon> _dic_info = new Dictionary<int, info_hidden_dungeon>();
	public Dictionary<int, info_hidden_alram_rule> _dic_info_alram = new Dictionary<int, info_hidden_alram_rule>();
	/// <summary>
	/// Each list holds every reward sharing one info_reward_group value, in the order the records
	/// were read.
	/// </summary>
	public Dictionary<int, List<info_hidden_dungeon_reward>> _dic_info_reward = new Dictionary<int, List<info_hidden_dungeon_reward>>();

	public void Awake()
	{
		m_singleton = this;
	}

	public void save_data(string p_path)
	{
		// 파일을 여는 스트림 생성
		Stream stream = File.Open(p_path, FileMode.Create);
		// BinaryWriter 생성
		using (BinaryWriter writer = new BinaryWriter(stream))
		{
			writer.Write(_dic_info.Count);
			Debug.Log("achieve --------- " + _dic_info.Count);
			foreach (info_hidden_dungeon info in _dic_info.Values)
			{
				info.write_file(writer);
			}

			// Group keys are not written, only each list's length and its records, because the
			// loader regroups records by their own info_reward_group.
			writer.Write(_dic_info_reward.Count);
			foreach (var v in _dic_info_reward.Values)
			{
				writer.Write(v.Count);
				for(int i = 0; i < v.Count; ++i)
				{
					info_hidden_dungeon_reward rec = v[i];
					rec.write_file(writer);
				}
			}

			writer.Write(_dic_info_alram.Count);
			foreach (info_hidden_alram_rule info in _dic_info_alram.Values)
			{
				info.write_file(writer);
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
			int count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				info_hidden_dungeon info = new info_hidden_dungeon();
				info.read_file(reader);
				// A repeated id is reported and skipped, so the first dungeon read with that id is
				// kept.
				if (_dic_info.ContainsKey(info.info_id))
				{
					log_reporter.ReportError("already has key. info_hidden_dungeon.id = " + info.info_id);
					continue;
				}
				_dic_info.Add(info.info_id, info);
			}
			count = reader.ReadInt32();
			for (int idx = 0; idx < count; ++idx)
			{
				// c is the record count of one saved list. Its records are still filed by their
				// own info_reward_group, so they land wherever that value points.
				int c = reader.ReadInt32();
				for (int i = 0; i < c; ++i)
				{
					info_hidden_dungeon_reward info = new info_hidden_dungeon_reward();
					info.read_file(reader);
					List<info_hidden_dungeon_reward> lst_reward = null;
					// The list is created the first time a group value is seen, and later records
					// are appended to it.
					if (_dic_info_reward.ContainsKey(info.info_reward_group))
					{
						lst_reward = _dic_info_reward[info.info_reward_group];
					}
					else
					{
						lst_reward = new List<info_hidden_dungeon_reward>();
						_dic_info_reward.Add(info.info_reward_group, lst_reward);
					}
					lst_reward.Add(info);
				}
			}

			count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				info_hidden_alram_rule info = new info_hidden_alram_rule();
				info.read_file(reader);
				// Rules are keyed by info_grade, not by an id; a repeated grade is reported and
				// skipped.
				if (_dic_info_alram.ContainsKey(info.info_grade))
				{
					log_reporter.ReportError("already has key. info_hidden_alram_rule.info_grade = " + info.info_grade);
					continue;
				}
				_dic_info_alram.Add(info.info_grade, info);
			}
		}
		stream.Close();
	}

	/// <summary>
	/// Returns false for grade 0 or for a grade with no rule. Otherwise it draws from RndRange(0,
	/// 1001) and returns true when the draw is at most info_msg_prob. For example, info_msg_prob
	/// 250 gives true for a draw of 180 and false for a draw of 600.
	/// </summary>
	public bool	calc_prob_by_grade(int p_grade)
	{
		if (p_grade == 0) return false;
		info_hidden_alram_rule alram = find_info_alram(p_grade);
		if (alram == null) return false;
		int _rand = RandFuncs.RndRange(0, 1001);
		if (_rand <= alram.info_msg_prob)
			return true;
		return false;
	}

	public info_hidden_dungeon find_info_hidden_dungeon(int p_index)
	{
		if (!_dic_info.ContainsKey(p_index)) return null;
		return _dic_info[p_index];
	}

	/// <summary>
	/// Returns null, not an empty list, when the group has no rewards.
	/// </summary>
	public List<info_hidden_dungeon_reward> find_info_hidden_dungeon_reward(int p_group_index)
	{
		if (!_dic_info_reward.ContainsKey(p_group_index)) return null;
		return _dic_info_reward[p_group_index];
	}

	public info_hidden_alram_rule find_info_alram(int p_index)
	{
		if (!_dic_info_alram.ContainsKey(p_index)) return null;
		return _dic_info_alram[p_index];
	}
	public static table_hidden_dungeon singleton
	{
		get
		{
			return m_singleton;
		}
	}
	private static table_hidden_dungeon m_singleton = null;
};
#endregion
