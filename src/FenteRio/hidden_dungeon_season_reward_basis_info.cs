/*
 * Keeps a reward table cached as JSON in ObscuredPrefs under
 * hidden_dungeon_season_reward_basis_info_json. save() writes the string. load() reads it back,
 * rejects JSON that has no version or has version "0", and fills a dictionary of
 * info_hidden_dungeon_season_reward keyed by info_id from the list key. get_shop_info() reads from
 * that dictionary.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Random = UnityEngine.Random;
using MiniJSON;

namespace FenteRio {

public class hidden_dungeon_season_reward_basis_info
{
	private ObscuredString	__version = "0";

	public ObscuredBool 										_b_load_succeed;
	public Dictionary<uint, info_hidden_dungeon_season_reward> 	_dic_info_hidden_dungeon_season_reward;


	public								hidden_dungeon_season_reward_basis_info			() {}
	/// <summary>
	/// Gives "0" both before any successful load and after a rejected one, so callers see one value
	/// for both cases.
	/// </summary>
	public string						_version						{ get { return _b_load_succeed ? __version : "0"; } }
	public void							load							()
	{
		string	 _point_shop_basis_info_json = ObscuredPrefs.GetString("hidden_dungeon_season_reward_basis_info_json");
		// With no stored JSON, the method returns without touching the dictionary or
		// _b_load_succeed, so data from an earlier load stays in place.
		if (string.IsNullOrEmpty(_point_shop_basis_info_json)) {	
			return;
		}
		if (null == _dic_info_hidden_dungeon_season_reward) 
			_dic_info_hidden_dungeon_season_reward = new Dictionary<uint, info_hidden_dungeon_season_reward>();
		else
			_dic_info_hidden_dungeon_season_reward.Clear();										

		// The cast requires the top-level JSON value to be an object.
		var dic = (Dictionary<string, object>)Json.Deserialize_custom(_point_shop_basis_info_json);
		string version = "0";
		{
			object value;
			if(dic.TryGetValue("version", out value))
			{
				version = value.ToString();
			}
			else
			{
				_b_load_succeed = false;
				return;
			}
		}
		// A stored version of "0" is rejected as a failed load.
		if( "0" == version)
		{
			Debug.LogError("hidden_dungeon_season_reward_basis_info.load() fail : _version <= 0");
			_b_load_succeed = false;
			return;
		}
		// Set only after both checks pass.
		__version = version.ToString();

		{
			object value;
			if(dic.TryGetValue("list", out value))
			{
				List<object> objectList = (List<object>) value;
				foreach(var d in objectList)
				{
					Dictionary<string,object> infoDic = (Dictionary<string,object>) d;
					info_hidden_dungeon_season_reward shop = new info_hidden_dungeon_season_reward();
					shop.read(infoDic);
					// Ids must be distinct, because Dictionary.Add throws ArgumentException on a
					// repeated info_id.
					_dic_info_hidden_dungeon_season_reward.Add(shop.info_id,shop);

				}
			}
		}
		// Also reached when the list key is absent, which leaves an empty table that still counts
		// as loaded.
		_b_load_succeed = true;
	}
	public void							save							(string _hidden_dungeon_season_reward_basis_info_json_str)
	{
		ObscuredPrefs.SetString("hidden_dungeon_season_reward_basis_info_json", _hidden_dungeon_season_reward_basis_info_json_str);
		ObscuredPrefs.Save();
	}
	/// <summary>
	/// Unknown ids give null, as does any id before load() has run with stored JSON.
	/// </summary>
	public info_hidden_dungeon_season_reward					get_shop_info					(uint _hidden_dungeon_season_reward_info_id)
	{
		info_hidden_dungeon_season_reward info;
		if (null == _dic_info_hidden_dungeon_season_reward || false == _dic_info_hidden_dungeon_season_reward.TryGetValue(_hidden_dungeon_season_reward_info_id, out info))
			return null;
		return info;
	}
}
}
