/*
 * Reads attendance reward state, the VIP flag, reward count and last reward time, into obscured
 * strings and keeps the source dictionary; each property converts the text on every access.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio
{
	public class st_attend_info : IPacket
	{
		private ObscuredString __last_reward_time;
		private ObscuredString __reward_count = "0";
		/// <summary>
		/// These defaults let the count and VIP getters parse before read runs.
		/// </summary>
		private ObscuredString __last_reward_vip = "false";

		public Dictionary < string, object > _src_dic;

		public st_attend_info()
		{
		}

		public long _reward_count
		{
			get{ return long.Parse(__reward_count);}
			set{ __reward_count = value.ToString();}
		}

		public bool _last_reward_vip
		{
			get{ return bool.Parse(__last_reward_vip);}
			set{ __last_reward_vip = value.ToString();}
		}

		public DateTime _last_reward_time
		{
			get{ return DateTime.Parse(__last_reward_time);}
			set{ __last_reward_time = value.ToString();}
		}

		public void read(Dictionary<string, object> _dic)
		{
			// Stored by reference, so later changes to the caller's dictionary show through
			// _src_dic.
			_src_dic = _dic;

			_last_reward_vip = json_dic_parse.parse_bool("vip", _dic);
			_reward_count = json_dic_parse.parse_int64("cnt", _dic);
			_last_reward_time = json_dic_parse.parse_date("last", _dic);
		}


	}
}
