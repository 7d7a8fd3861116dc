/*
 * Keeps a reward table that is cached as a JSON string in ObscuredPrefs under
 * attend_basis_info_json. save() writes that string, and load() parses it back into
 * info_attend_reward objects keyed by id. load() also counts into _total_recv_count the entries
 * whose bonus flag is zero. Until a load succeeds, _version gives an empty string, _group_num
 * gives 0 and get_info() gives null.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Random = UnityEngine.Random;
using MiniJSON;

namespace FenteRio {

public class attend_reward_basis_info
{
	private ObscuredString	__group_num = "0";
	private ObscuredString	__version = "0";


	/// <summary>
	/// Count of list entries whose info_is_bonus is 0. It is reset to 0 on each load that finds
	/// stored JSON.
	/// </summary>
	public ObscuredUInt							_total_recv_count				= 0;
	public ObscuredBool							_b_load_succeed					;
	public Dictionary<uint, info_attend_reward>	_attend_reward_dic				;


	public								attend_reward_basis_info		() {}
	public string						_version						{ get { return _b_load_succeed ? __version : string.Empty; } }
	public uint							_group_num						{ get { return _b_load_succeed ? uint.Parse(__group_num) : 0; } }
	public void							load							()
	{
		// 출석보상 json 문자열 읽기.
		string	_attend_basis_info_json = ObscuredPrefs.GetString("attend_basis_info_json");
		if (string.IsNullOrEmpty(_attend_basis_info_json)) {	
			return;
		}
		if (null == _attend_reward_dic) 
			_attend_reward_dic = new Dictionary<uint, info_attend_reward>();
		else
		{
			_attend_reward_dic.Clear();
		}
		// Reset before parsing so that a second load does not add to the first load's count.
		_total_recv_count = 0;
		// json 문자열 파싱.
		var dic = (Dictionary<string, object>)Json.Deserialize_custom(_attend_basis_info_json);
		{
			object value;
			if(dic.TryGetValue("version", out value))
			{
				__version = value.ToString();
			}
			else
			{
				// A missing key marks the load failed. The dictionary was already cleared above,
				// so it stays empty.
				_b_load_succeed = false;
				return;
			}
		}
		{
			object value;
			if(dic.TryGetValue("group_num", out value))
			{
				__group_num = value.ToString();
			}
			else
			{
				_b_load_succeed = false;
				return;
			}
		}
		// 출석보상 정보.
		{
			object value;
			if(dic.TryGetValue("list", out value))
			{
				List<object> objectList = (List<object>) value;
				foreach(var d in objectList)
				{
					Dictionary<string,object> infoDic = (Dictionary<string,object>) d;
					info_attend_reward attend_reward = new info_attend_reward();
					attend_reward.read(infoDic);
					// Ids must be distinct, because Dictionary.Add throws ArgumentException on a
					// repeated id.
					_attend_reward_dic.Add((uint)attend_reward.info_id,attend_reward);
					// Example: entries with bonus flags 0, 1 and 0 give a _total_recv_count of 2.
					if(0 == (uint)attend_reward.info_is_bonus)
					{
						++_total_recv_count;
					}
				}
			}
		}
		// Also reached when the JSON has no list key, so an empty table still counts as loaded.
		_b_load_succeed = true;
	}
	public void							save							(string _attend_basis_info_json_str)
	{
		ObscuredPrefs.SetString("attend_basis_info_json", _attend_basis_info_json_str);
		ObscuredPrefs.Save();
	}
	public info_attend_reward				get_info						(uint _info_id)
	{
		info_attend_reward info;
		if (null == _attend_reward_dic || false == _attend_reward_dic.TryGetValue(_info_id, out info
			))
			return null;
		return info;
	}
}
}
