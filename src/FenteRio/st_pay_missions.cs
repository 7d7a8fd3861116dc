/*
 * Tracks pay mission end times keyed by numeric mission index. read builds the map from a
 * dictionary whose keys are the index as text, update merges another instance's map into this one,
 * and get_end_time looks up one index.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio
{
	public class st_pay_missions : IPacket
	{
		public Dictionary<uint, DateTime> _pays_mission_dic = new Dictionary<uint, DateTime>();

		public st_pay_missions()
		{
			
		}
		public void read(Dictionary<string, object> _dic)
		{
			// Replaced rather than cleared, so read drops all earlier entries; a key that is not
			// an unsigned integer makes uint.Parse throw.
			_pays_mission_dic = new Dictionary<uint, DateTime>();
			foreach(KeyValuePair<string, object> _KeyValuePair in _dic)
			{
				DateTime _end_time = json_dic_parse.parse_date(_KeyValuePair.Key, _dic);
				_pays_mission_dic.Add(uint.Parse(_KeyValuePair.Key), _end_time);
			}
		}

		/// <summary>
		/// Updates the pays mission.
		/// </summary>
		/// <param name="_update_st_pay_missions">Update st pay missions.</param>
		public void update(st_pay_missions _update_st_pay_missions)
		{
			// Matching indexes are overwritten and new ones added; indexes absent from the update
			// are kept.
			foreach (KeyValuePair<uint, DateTime> _KeyValuePair in _update_st_pay_missions._pays_mission_dic)
			{
				if (_pays_mission_dic.ContainsKey(_KeyValuePair.Key))
				{
					_pays_mission_dic[_KeyValuePair.Key] = _KeyValuePair.Value;
				}
				else
				{
					_pays_mission_dic.Add(_KeyValuePair.Key, _KeyValuePair.Value);
				}
			}
		}


		/// <summary>
		/// Returns null for an unknown index rather than a default DateTime.
		/// </summary>
		public DateTime? get_end_time(uint _mission_index)
		{

			if (_pays_mission_dic.ContainsKey(_mission_index))
			{
				DateTime _end_time;
				_pays_mission_dic.TryGetValue(_mission_index, out _end_time);
				return _end_time;
			}
			else
				return null;

		}
	}
}
