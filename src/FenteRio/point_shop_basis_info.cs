/*
 * Keeps the point shop table cached as JSON in ObscuredPrefs under point_shop_basis_info_json.
 * load() rebuilds a dictionary of info_point_shop keyed by info_id from the shop_list array. A
 * missing version, or a version of "0", marks the load failed after the dictionary has already
 * been cleared. get_shop_info() returns null for unknown ids.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Random = UnityEngine.Random;
using MiniJSON;

namespace FenteRio {

public class point_shop_basis_info
{
	private ObscuredString	__version = "0";

	public ObscuredBool							_b_load_succeed;
	public Dictionary<uint, info_point_shop>	_dic_info_point_shop;


	public								point_shop_basis_info			() {}
	public string						_version						{ get { return _b_load_succeed ? __version : "0"; } }
	public void							load							()
	{
		string	 _point_shop_basis_info_json = ObscuredPrefs.GetString("point_shop_basis_info_json");
		// With no stored JSON, the method returns early and leaves the previous table and flag as
		// they were.
		if (string.IsNullOrEmpty(_point_shop_basis_info_json)) {	
			return;
		}
		if (null == _dic_info_point_shop) 
			_dic_info_point_shop = new Dictionary<uint, info_point_shop>();
		else
			_dic_info_point_shop.Clear();										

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
		// This is a string comparison by value, so a version such as "00" passes.
		if( "0" == version)
		{
			Debug.LogError("point_shop_basis_info.load() fail : _version <= 0");
			_b_load_succeed = false;
			return;
		}
		__version = version.ToString();

		// 포인트 교환소
		{
			object value;
			if(dic.TryGetValue("shop_list", out value))
			{
				List<object> objectList = (List<object>) value;
				foreach(var d in objectList)
				{
					Dictionary<string,object> infoDic = (Dictionary<string,object>) d;
					info_point_shop shop = new info_point_shop();
					shop.read(infoDic);
					// Ids must be distinct, because Dictionary.Add throws ArgumentException on a
					// repeated info_id.
					_dic_info_point_shop.Add(shop.info_id,shop);

				}
			}
		}
		// A JSON object without shop_list still loads successfully, with an empty table.
		_b_load_succeed = true;
	}
	public void							save							(string _point_shop_basis_info_json_str)
	{
		ObscuredPrefs.SetString("point_shop_basis_info_json", _point_shop_basis_info_json_str);
		ObscuredPrefs.Save();
	}
	/// <summary>
	/// Unknown ids give null, as does any id before load() has run with stored JSON.
	/// </summary>
	public info_point_shop					get_shop_info					(uint _point_shop_info_id)
	{
		info_point_shop info;
		if (null == _dic_info_point_shop || false == _dic_info_point_shop.TryGetValue(_point_shop_info_id, out info
			))
			return null;
		return info;
	}
}
}
