/*
 * Gathers the basis data the client reads. It owns one instance of each of the five basis-info
 * holders, two regex_checker objects, and the game coin and summon promote data from the login
 * response. load() turns the response's default begin time into several reset timestamps on
 * _shop_basis_info, indexes the coin list by type and keeps the summon promote list.
 * load_string_checker() builds the coupon and nickname checkers, which stay null until it is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FenteRio {

public class db_basis_info
{
	public shop_basis_info  		_shop_basis_info 				= new shop_basis_info();
	public event_basis_info			_event_basis_info				= new event_basis_info();
	public point_shop_basis_info	_point_shop_basis_info			= new point_shop_basis_info();
	public attend_reward_basis_info	_attend_reward_basis_info		= new attend_reward_basis_info();
    public hidden_dungeon_season_reward_basis_info        _hidden_dungeon_season_reward_basis_info = new hidden_dungeon_season_reward_basis_info();

	public regex_checker    		_coupon_string_checker 			;
	public regex_checker			_nickname_string_checker		;

    /// <summary>
    /// Created only in load(), so get_game_coin_basis_info() needs load() to have run first.
    /// </summary>
    private Dictionary<string, st_game_coin_basis>  _st_game_coin_basis_dic;
	private List<st_summon_promote_basis> 		    _st_summon_promote_basis_list;
	public uint										_max_honor_point_count;


	public 			            			db_basis_info					() { }
	public void									load							(packet_login.response _resp)
	{
		_shop_basis_info._default_begin_unxs		= _resp._default_begin_unxs;
		// Both start out as the plain begin time. The vip purchase value is replaced again further
		// down.
		_shop_basis_info._vip_purchase_refresh_begin_unxs = _shop_basis_info._default_begin_unxs;
		_shop_basis_info._first_purchase_day_begin_unxs	= _shop_basis_info._default_begin_unxs;

		// Each timestamp below is the default begin time moved forward by a constant number of
		// hours from table_common. For example, a constant of 5 gives a time 5 hours after the
		// begin time.
		uint _begin_time = (uint)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_SPECIAL_RESET_TIME);
		System.DateTime _begin_dt = util.unix_sec_to_date(_resp._default_begin_unxs);
		_begin_dt = _begin_dt.AddHours(_begin_time);
		_shop_basis_info._special_purchase_begin_unxs =  (uint)_begin_dt.ToUnixTimestamp();

		_begin_time = (uint)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_CRUSADER_RESET_TIME);
		// Later steps read the begin time back from _shop_basis_info, which holds the value copied
		// from the response at the top.
		_begin_dt = util.unix_sec_to_date(_shop_basis_info._default_begin_unxs);
		_begin_dt = _begin_dt.AddHours(_begin_time);
		_shop_basis_info._crusader_matching_refresh_begin_unxs =  (uint)_begin_dt.ToUnixTimestamp();

		_begin_time = (uint)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_VIP_PAY_MAIL_SEND_HOUR);
		_begin_dt = util.unix_sec_to_date(_shop_basis_info._default_begin_unxs);
		_begin_dt = _begin_dt.AddHours(_begin_time);
		_shop_basis_info._vip_pay_begin_unxs = (uint)_begin_dt.ToUnixTimestamp();
		
		_begin_time = (uint)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_INVASION_RESET_HOUR);
		_begin_dt = util.unix_sec_to_date(_shop_basis_info._default_begin_unxs);
		_begin_dt = _begin_dt.AddHours(_begin_time);
		_shop_basis_info._invasion_matching_refresh_begin_unxs = (uint)_begin_dt.ToUnixTimestamp();

		_begin_time = (uint)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_VIP_PURCHASE_RESET_HOUR);
		_begin_dt = util.unix_sec_to_date(_shop_basis_info._default_begin_unxs);
		_begin_dt = _begin_dt.AddHours(_begin_time);
		// Overwrites the plain begin time assigned at the start of this method.
		_shop_basis_info._vip_purchase_refresh_begin_unxs = (uint)_begin_dt.ToUnixTimestamp();


		// Rebuilt on every load. If a _type repeats, the indexer keeps the later entry.
		_st_game_coin_basis_dic = new Dictionary<string, st_game_coin_basis>();
		foreach(var v in _resp._st_game_coin_basis_list)
		{
			_st_game_coin_basis_dic[v._type] = v;
		}

		// Stores a reference to the response's list, so changes made to that list later also show
		// here.
		_st_summon_promote_basis_list = _resp._st_summon_promote_basis_list;

		Debug.Log("[SERVER_TIME] _default_begin_unxs : "+ _shop_basis_info._default_begin_unxs);
		Debug.Log("[SERVER_TIME] _vip_purchase_refresh_begin_unxs : "+ _shop_basis_info._vip_purchase_refresh_begin_unxs);
		Debug.Log("[SERVER_TIME] _first_purchase_day_begin_unxs : "+ _shop_basis_info._first_purchase_day_begin_unxs);
		Debug.Log("[SERVER_TIME] _special_purchase_begin_unxs : "+ _shop_basis_info._special_purchase_begin_unxs);
		Debug.Log("[SERVER_TIME] _crusader_matching_refresh_begin_unxs : "+ _shop_basis_info._crusader_matching_refresh_begin_unxs);
		Debug.Log("[SERVER_TIME] _vip_pay_begin_unxs : "+ _shop_basis_info._vip_pay_begin_unxs);
		Debug.Log("[SERVER_TIME] _invasion_matching_refresh_begin_unxs : "+ _shop_basis_info._invasion_matching_refresh_begin_unxs);
	}
	/// <summary>
	/// Converts each promote entry with trans_st_buddy(). Returns null rather than an empty list
	/// when there are no entries.
	/// </summary>
	public List<st_buddy> 						get_summon_promote_st_buddy_list() 
	{
		if(null == _st_summon_promote_basis_list || _st_summon_promote_basis_list.Count <= 0) 
		{
			return null;
		}
		List<st_buddy> list = new List<st_buddy>();
		foreach(st_summon_promote_basis val in _st_summon_promote_basis_list)
		{
			list.Add(val.trans_st_buddy());
		}
		return list;
	}
	/// <summary>
	/// Returns the __info_id of each promote entry in list order. Returns null when there are no
	/// entries.
	/// </summary>
	public List<string> 						get_summon_promote_id_list() 
	{
		if(null == _st_summon_promote_basis_list || _st_summon_promote_basis_list.Count <= 0) 
		{
			return null;
		}
		List<string> list = new List<string>();
		foreach(var val in _st_summon_promote_basis_list)
		{
			list.Add(val.__info_id);
		}
		return list;
	}

    /// <summary>
    /// Returns null for a type that is not in the dictionary built by load().
    /// </summary>
    public st_game_coin_basis                   get_game_coin_basis_info(string _type)
    {
		st_game_coin_basis value;
		if(false == _st_game_coin_basis_dic.TryGetValue(_type, out value))
		{
			return null;
		}
		return value;
    }


	public void									load_string_checker				()
	{
        _coupon_string_checker = new regex_checker();
		_coupon_string_checker.set_valid_length(2,20);
        // Inside the brackets, each ^ after the first is a literal caret. The pattern therefore
        // matches runs of characters other than ASCII letters, digits and the caret.
        _coupon_string_checker.add_check_rule(@"[^0-9^a-z^A-Z]+");

		_nickname_string_checker = new regex_checker();
		// The nickname rules are a single space, AND, OR and LIKE with spaces around them, three
		// Korean strings, and four case-insensitive variants of gm and game master.
		_nickname_string_checker.set_valid_length(4,18);
		_nickname_string_checker.add_check_rule(@" ");
		_nickname_string_checker.add_check_rule(@" AND ");
		_nickname_string_checker.add_check_rule(@" OR ");
		_nickname_string_checker.add_check_rule(@" LIKE ");
		_nickname_string_checker.add_check_rule(@"운영자");
		_nickname_string_checker.add_check_rule(@"운영");
		_nickname_string_checker.add_check_rule(@"영자");
		// This pattern has no anchors and ignores case, so it also matches inside longer words
		// such as Pigment.
		_nickname_string_checker.add_check_rule(@"gm",System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		_nickname_string_checker.add_check_rule(@"gamemaster",System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		_nickname_string_checker.add_check_rule(@"game master",System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		_nickname_string_checker.add_check_rule(@"game_master",System.Text.RegularExpressions.RegexOptions.IgnoreCase);
	}
}
}
