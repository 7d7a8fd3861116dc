/*
 * Holds a user's purchase history for special and event shop items, each linked to its shop
 * definition by info id. Records are built from JSON through read, which resolves the definition
 * from web.singleton's shop basis data, and are handed to shop_info through set_list. The update
 * methods merge new records by info id, and set_shop_basis_info relinks every record, dropping any
 * whose id no longer resolves.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FenteRio {
	/// <summary>
	/// 유저 데이터
	/// </summary>
	public class st_event_purchase {
		public info_shop				_info_shop;
		public uint						_info_id;
		public uint						_cnt;
		public uint						_latest_unxs;

		public st_event_purchase() {
		}

		public void read(Dictionary<string,object> _dic) {
			_info_id		= json_dic_parse.parse_uint("info_id", _dic);
			// _info_shop is null when the id has no definition; set_shop_basis_info later drops
			// such records.
			_info_shop		= web.singleton._db_basis_info._shop_basis_info.get_shop_info(_info_id);
			_cnt			= json_dic_parse.parse_uint("cnt", _dic);
			_latest_unxs	= json_dic_parse.parse_uint("latest", _dic);
		}
	}
	
	/// <summary>
	/// 유저 데이터
	/// </summary>
	public class st_special_purchase {
		public info_shop				_info_shop;

		public uint						_info_id;
		public uint						_cnt;
		public uint						_latest_unxs;

		public st_special_purchase() {
		}

		public void read(Dictionary<string,object> _dic) {
			_info_id		= json_dic_parse.parse_uint("info_id", _dic);
			_info_shop		= web.singleton._db_basis_info._shop_basis_info.get_shop_info(_info_id);
			_cnt			= json_dic_parse.parse_uint("cnt", _dic);
			_latest_unxs	= json_dic_parse.parse_uint("latest", _dic);
		}


		/// <summary>
		/// _latest_unxs is used directly as the cooldown end time, in server seconds.
		/// </summary>
		public uint get_cool_end_unxs() {
			return _latest_unxs;
		}
		/// <summary>
		/// Ready once the end time has passed or equals now; e.g. end 1000 with now 1000 gives
		/// true, with now 999 gives false.
		/// </summary>
		public bool is_cool() {
			return get_cool_end_unxs() <= util.server_unix_now_sec();
		}


		public bool is_purchase_cnt_limit(shop_basis_info _shop_basis_info) {
			return false;
		}
		
		/// <summary>
		/// True when _latest_unxs and now fall on different day indexes counted from the special
		/// purchase start, so a purchase made on an earlier day counts as changed.
		/// </summary>
		public bool is_changed_special_purchase_days(shop_basis_info _shop_basis_info) {
			uint _latest_day	= util.get_days_from_begin_unxs((uint)_shop_basis_info._special_purchase_begin_unxs, _latest_unxs);
			uint _now_day		= util.get_days_from_begin_unxs((uint)_shop_basis_info._special_purchase_begin_unxs, util.server_unix_now_sec());
			return _latest_day != _now_day;
		}

		/// <summary>
		/// is_purchase_cnt_limit returns false, so the result depends only on the cooldown.
		/// </summary>
		public bool is_purchasable(shop_basis_info _shop_basis_info) {
			if( false == is_cool() ) {
				return false;
			}
			
			if( is_purchase_cnt_limit(_shop_basis_info) ) {
				return false;
			}
			
			return true;
		}
	}

	/// <summary>
	/// 유저 데이터
	/// </summary>
	public class st_special_purchase_ui_info {
		public string					_cost_type;
		public uint						_cost;
		public uint						_purchasable_left_count;
		public uint						_purchase_limit_count;
		/// <summary>
		/// MinValue means no next purchase date has been set.
		/// </summary>
		public System.DateTime			_next_purchable_date = System.DateTime.MinValue;

		public st_special_purchase_ui_info() {
		}
	}
	
	/// <summary>
	/// 유저 데이터
	/// </summary>
	public class shop_info {
		shop_basis_info					_shop_basis_info;
		List<st_special_purchase>		_st_special_purchase_list;
		List<st_event_purchase>			_st_event_purchase_list;

		public class st_promote {
			public string				_info_category;		// shopinfo
			public bool					_b_free;
			public bool					_b_special_cost;

			public st_promote() {
			}
		}

		public shop_info() {
		}
		
		public void set_list(List<st_special_purchase> _st_special_purchase_list) {
			this._st_special_purchase_list = _st_special_purchase_list;
		}
		
		public void set_list(List<st_event_purchase> _st_event_purchase_list) {
			this._st_event_purchase_list = _st_event_purchase_list;
		}

		/// <summary>
		/// Adds the record when its id is new; otherwise copies only _cnt and _latest_unxs, keeping
		/// the existing _info_shop link.
		/// </summary>
		public void update_st_special_purchase(st_special_purchase _info) {
			st_special_purchase _st_special_purchase = get_st_special_purchase(_info._info_id);
			if( null == _st_special_purchase ) {
				_st_special_purchase_list.Add(_info);
				return;
			}
			_st_special_purchase._cnt = _info._cnt;
			_st_special_purchase._latest_unxs = _info._latest_unxs;
		}

		public void update_st_event_purchase(st_event_purchase _info) {
			st_event_purchase _st_event_purchase = get_st_event_purchase(_info._info_id);
			if( null == _st_event_purchase ) {
				_st_event_purchase_list.Add(_info);
				return;
			}
			_st_event_purchase._cnt = _info._cnt;
			_st_event_purchase._latest_unxs = _info._latest_unxs;
		}

		/// <summary>
		/// A null argument is logged but still stored. Relinking runs only when web.singleton's
		/// shop basis data reports a successful load, a flag read from that global instance rather
		/// than the argument; null lists become empty lists.
		/// </summary>
		public void set_shop_basis_info(shop_basis_info __shop_basis_info) {
			if( null == __shop_basis_info ) {
				Debug.LogError("shop_info.set_shop_basis_info() __shop_basis_info argument is null !!!");
			}

			_shop_basis_info = __shop_basis_info;
			if( true == web.singleton._db_basis_info._shop_basis_info._b_load_succeed ) {
				List<st_special_purchase> _list = new List<st_special_purchase>();
				if( null != _st_special_purchase_list ) {
					foreach( st_special_purchase _st_special_purchase in _st_special_purchase_list ) {
						_st_special_purchase._info_shop		= _shop_basis_info.get_shop_info(_st_special_purchase._info_id);
						if( null != _st_special_purchase._info_shop ) {
							_list.Add(_st_special_purchase);
						}
					}
				}
				_st_special_purchase_list	= _list;

				List<st_event_purchase> _list2 = new List<st_event_purchase>();
				if( null != _st_event_purchase_list ) {
					foreach( st_event_purchase _st_event_purchase in _st_event_purchase_list ) {
						_st_event_purchase._info_shop		= _shop_basis_info.get_shop_info(_st_event_purchase._info_id);
						if( null != _st_event_purchase._info_shop ) {
							_list2.Add(_st_event_purchase);
						}
					}
				}
				_st_event_purchase_list	= _list2;
			}
		}
		
		/// <summary>
		/// Null entries are skipped; set_list must have been called first, since Find runs on the
		/// list directly.
		/// </summary>
		public st_special_purchase get_st_special_purchase(uint _shop_info_id) {
			return _st_special_purchase_list.Find(delegate(st_special_purchase _info) {
				if( null == _info ) {
					return false;
				}
				
				return _info._info_id == _shop_info_id;
			});
		}

		public st_event_purchase get_st_event_purchase(uint _shop_info_id) {
			return _st_event_purchase_list.Find(delegate(st_event_purchase _info) {
				if( null == _info ) {
					return false;
				}
				
				return _info._info_id == _shop_info_id;
			});
		}

		public bool check_free_purchase_promote_type_ui() {
			return false;
		}

		public List<st_promote> get_special_purchase_promote_type() {
			return null;
		}

		public List<info_shop> get_special_purchase_info_shop_list() {
			return null;
		}


		public st_special_purchase_ui_info get_special_purchase_ui_info(uint _shop_info_id) {
			return null;
		}
	}
}
