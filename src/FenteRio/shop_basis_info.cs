/*
 * Keeps the shop, goods and VIP tables that the client stores in ObscuredPrefs under
 * "shop_basis_info_json", and answers per-player purchase-limit questions from them. save stores
 * the raw JSON, and load parses it into tables keyed by row id, also filing each shop under its
 * in-app id and under a per-category table. The get_current_*_ui_info and check methods combine
 * VIP rows with the player's event records read from web.singleton, calling refresh_info on a
 * record with one of this class's begin fields. Several lookups read the tables without a null
 * check, so load must run first.
 */
using MiniJSON;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


namespace FenteRio
{
    public class shop_basis_info
    {
        #region 공용

        /// <summary>
        /// Begin values handed to refresh_info on the player's records below. The VIP purchase one
        /// serves stamina, gold and SP charges, the crusader one serves matching,
        /// _vip_pay_begin_unxs serves the level-up pay check, and the first-purchase one serves the
        /// daily check.
        /// </summary>
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt _default_begin_unxs = 0;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt _special_purchase_begin_unxs = 0;
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt _vip_purchase_refresh_begin_unxs = 0;
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt _crusader_matching_refresh_begin_unxs = 0;
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt _vip_pay_begin_unxs = 0;
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt _first_purchase_day_begin_unxs = 0;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt _invasion_matching_refresh_begin_unxs = 0;

        /// <summary>
        /// Set true only at the end of a load that read every section, and false when the version
        /// key is missing or an exception occurs.
        /// </summary>
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _b_load_succeed = false;
        #endregion

        #region data 원본
        /// <summary>
        /// Source tables keyed by a field of each row: info_id for shops and goods, info_level for
        /// VIP, and the count fields for charge, exchange and SP charge rows. _dic_info_vip_refresh
        /// is two-level, keyed first by refresh category and then by info_refresh_count.
        /// </summary>
        public Dictionary<uint, info_shop> _dic_info_shop = null;
        public Dictionary<uint, info_goods> _dic_info_goods = null;
		public Dictionary<uint, info_vip> _dic_info_vip = null;
        public Dictionary<uint, info_vip_charge> _dic_info_vip_charge = null;
        public Dictionary<uint, info_vip_exchange> _dic_info_vip_exchange = null;
        public Dictionary<uint, info_vip_sp_charge> _dic_info_vip_sp_charge = null;
        public Dictionary<string, Dictionary<uint, info_vip_refresh>> _dic_info_vip_refresh = null;

        #endregion

        /// <summary>
        /// Extra indexes over the same info_shop objects as _dic_info_shop: one by in-app id and
        /// one per info_category. _dic_SD_shop is sorted, so enumerating it yields ascending shop
        /// ids.
        /// </summary>
        public Dictionary<string, info_shop> _dic_inapp_shop = null;
        public Dictionary<uint, info_shop> _dic_hero_gacha_shop = null;
        public Dictionary<uint, info_shop> _dic_item_gacha_shop = null;
        public Dictionary<uint, info_shop> _dic_item_shop = null;
        public Dictionary<uint, info_shop> _dic_ruby_shop = null;
        public Dictionary<uint, info_shop> _dic_month_shop = null;
        public Dictionary<uint, info_shop> _dic_gold_shop = null;
        public Dictionary<uint, info_shop> _dic_key_shop = null;
        public Dictionary<uint, info_shop> _dic_collavo_shop = null;
        public SortedDictionary<uint, info_shop> _dic_SD_shop = null;


        CodeStage.AntiCheat.ObscuredTypes.ObscuredString __version = "0";
        /// <summary>
        /// Gives "0" unless the last load succeeded, whatever __version holds.
        /// </summary>
        public string _version
        {
            get
            {
                if(false == _b_load_succeed)
                {
                    return "0";
                }
                return __version;
            }
        }

        public shop_basis_info()
        {
            
        }

        /// <summary>
        /// Rebuilds every table from the stored JSON. Empty storage returns at once with tables and
        /// flag untouched. Otherwise every table is created or cleared first, so an early return or
        /// a failure partway leaves them empty or partly filled.
        /// </summary>
        public void load()
        {
            try
            {
                string info_str = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("shop_basis_info_json");
                if (string.IsNullOrEmpty(info_str))
                {
                    return;
                }

                // Clearing and reusing existing dictionaries keeps references held elsewhere
                // pointing at current data.
                if (null == _dic_info_shop)
                {
                    _dic_info_shop = new Dictionary<uint, info_shop>();
                }
                else
                {
                    _dic_info_shop.Clear();
                }

                if (null == _dic_inapp_shop )
                {
                    _dic_inapp_shop = new Dictionary<string, info_shop>();
                }
                else
                {
                    _dic_inapp_shop.Clear();
                }


                if (null == _dic_hero_gacha_shop)
                {
                    _dic_hero_gacha_shop = new Dictionary<uint, info_shop>();
                }
                else
                {
                    _dic_hero_gacha_shop.Clear();
                }


                if (null == _dic_item_gacha_shop)
                {
                    _dic_item_gacha_shop = new Dictionary<uint, info_shop>();
                }
                else
                {
                    _dic_item_gacha_shop.Clear();
                }


                if (null == _dic_SD_shop)
                {
                    _dic_SD_shop = new SortedDictionary<uint, info_shop>();
                }
                else
                {
                    _dic_SD_shop.Clear();
                }

                if (null == _dic_item_shop)
                {
                    _dic_item_shop = new Dictionary<uint, info_shop>();
                }
                else
                {
                    _dic_item_shop.Clear();
                }


                if (null == _dic_ruby_shop)
                {
                    _dic_ruby_shop = new Dictionary<uint, info_shop>();
                }
                else
                {
                    _dic_ruby_shop.Clear();
                }


                if (null == _dic_month_shop)
                {
                    _dic_month_shop = new Dictionary<uint, info_shop>();
                }
                else
                {
                    _dic_month_shop.Clear();
                }


                if (null == _dic_gold_shop)
                {
                    _dic_gold_shop = new Dictionary<uint, info_shop>();
                }
                else
                {
                    _dic_gold_shop.Clear();
                }


                if (null == _dic_key_shop)
                {
                    _dic_key_shop = new Dictionary<uint, info_shop>();
                }
                else
                {
                    _dic_key_shop.Clear();
                }


                if (null == _dic_collavo_shop)
                {
                    _dic_collavo_shop = new Dictionary<uint, info_shop>();
                }
                else
                {
                    _dic_collavo_shop.Clear();
                }

                if (null == _dic_info_goods)
                {
                    _dic_info_goods = new Dictionary<uint, info_goods>();
                }
                else
                {
                    _dic_info_goods.Clear();
                }

				if (null == _dic_info_vip)
				{
					_dic_info_vip = new Dictionary<uint, info_vip>();
				}
				else
				{
					_dic_info_vip.Clear();
				}

                if (null == _dic_info_vip_charge)
                {
                    _dic_info_vip_charge = new Dictionary<uint, info_vip_charge>();
                }
                else
                {
                    _dic_info_vip_charge.Clear();
                }

                if (null == _dic_info_vip_exchange)
                {
                    _dic_info_vip_exchange = new Dictionary<uint, info_vip_exchange>();
                }
                else
                {
                    _dic_info_vip_exchange.Clear();
                }

                if (null == _dic_info_vip_sp_charge)
                {
                    _dic_info_vip_sp_charge = new Dictionary<uint, info_vip_sp_charge>();
                }
                else
                {
                    _dic_info_vip_sp_charge.Clear();
                }

                if (null == _dic_info_vip_refresh)
                {
                    _dic_info_vip_refresh = new Dictionary<string, Dictionary<uint, info_vip_refresh>>();
                }
                else
                {
                    _dic_info_vip_refresh.Clear();
                }

                // The root must be a JSON object. Any other shape fails the cast and is caught
                // below, which marks the load failed.
                Dictionary<string, object> all_dic = (Dictionary<string, object>)Json.Deserialize_custom(info_str);
                string version_str = "0";
                object version_value;
                if (all_dic.TryGetValue("version", out version_value) == true)
                {
                    version_str = version_value.ToString();
                }
                else
                {
                    _b_load_succeed = false;
                    return;
                }

                // 기본 버젼 일때는 load하지 않기
                if(version_str == "0")
                {
                    return;
                }

                // The version is kept only once it passes the "0" check, and _version still gives
                // "0" until the flag is set at the end.
                __version = version_str.ToString();


                // 상점 목록 정보 읽기 //////////////////////////////////////////////////
                #region shop_list/////////////////////
                object shop_value;
                // Each shop object becomes one info_shop. A repeated shop id or in-app id makes
                // Add throw, which abandons the remaining sections through the catch.
                if (all_dic.TryGetValue("shop_list", out shop_value) == true)
                {
                    foreach (var item in (List<object>)shop_value)
                    {
                        info_shop cur_shop_info = new info_shop();
                        cur_shop_info.read((Dictionary<string, object>)item);
                        uint shop_id = (uint)cur_shop_info.info_id;
                        _dic_info_shop.Add(shop_id, cur_shop_info);
                        // A shop whose info_iap_id is not the empty string is also indexed by it
                        // for get_inapp_shop_info.
                        if (string.Empty != cur_shop_info.info_iap_id)
                        {
                            _dic_inapp_shop.Add(cur_shop_info.info_iap_id, cur_shop_info);
                        }

                        // Each shop also goes to the table of its category.
                        switch (cur_shop_info.info_category)
                        {
                            // A category not listed here leaves the shop only in _dic_info_shop
                            // and, when it has an in-app id, in _dic_inapp_shop.
                            case "AVA_GACHA": _dic_hero_gacha_shop.Add(shop_id, cur_shop_info); break;
                            case "ITEM_GACHA": _dic_item_gacha_shop.Add(shop_id, cur_shop_info); break;
                            case "ITEM": _dic_item_shop.Add(shop_id, cur_shop_info); break;
                            case "CASH": _dic_ruby_shop.Add(shop_id, cur_shop_info); break;
                            case "MONTH": _dic_month_shop.Add(shop_id, cur_shop_info); break;
                            case "GOLD": _dic_gold_shop.Add(shop_id, cur_shop_info); break;
                            case "KEY": _dic_key_shop.Add(shop_id, cur_shop_info); break;
                            case "COLLAVO": _dic_collavo_shop.Add(shop_id, cur_shop_info); break;
                            // Ids 30, 10, 20 in JSON order enumerate from this table as 10, 20,
                            // 30.
                            case "SD": _dic_SD_shop.Add(shop_id, cur_shop_info); break;
                        }
                    }
                }
                #endregion

                #region goods_list/////////////////////
                object goods_value;
                // Goods rows are keyed by their own info_id. A repeated id throws and fails the
                // load.
                if (all_dic.TryGetValue("goods_list", out goods_value) == true)
                {
                    List<object> goods_object = (List<object>)goods_value;

                    foreach (var item in goods_object)
                    {
                        Dictionary<string, object> dic = (Dictionary<string, object>)item;

                        /////////카테고리 1개의 상점 정보 읽기///////////////

                        info_goods cur_goods_info = new info_goods();
                        cur_goods_info.read(dic);
						_dic_info_goods.Add(cur_goods_info.info_id, cur_goods_info);
                    }

                }
                #endregion

				#region vip////////////////////  
				// The keys of the "vip" object are not used. Each value is read and re-keyed by
				// info_level, so two rows with the same level make Add throw.
				Dictionary<string, object> parse_vip = json_dic_parse.parse_dic("vip", all_dic);
				if (parse_vip != null && 0 < parse_vip.Count)
				{
					foreach (var item in parse_vip)
					{
						info_vip cur_vip_info = new info_vip();
						cur_vip_info.read((Dictionary<string, object>)item.Value);
						_dic_info_vip.Add(cur_vip_info.info_level, cur_vip_info);
					}

				}
				#endregion ////////////////////vip

                #region vip_charge////////////////////  
                // Keyed by info_charge_count, which get_current_stamina_charge_ui_info matches
                // against the player's used charge count.
                Dictionary<string, object> parse_vip_charge = json_dic_parse.parse_dic("vip_charge", all_dic);
                if (parse_vip_charge != null && 0 < parse_vip_charge.Count)
                {
                    foreach (var item in parse_vip_charge)
                    {
                        info_vip_charge cur_vip_charge_info = new info_vip_charge();
                        cur_vip_charge_info.read((Dictionary<string, object>)item.Value);
                        _dic_info_vip_charge.Add(cur_vip_charge_info.info_charge_count, cur_vip_charge_info);
                    }

                }
                #endregion ////////////////////vip_charge

                #region vip_exchange////////////////////  
                // Keyed by info_exchange_count and matched against the player's used exchange
                // count.
                Dictionary<string, object> parse_vip_exchange = json_dic_parse.parse_dic("vip_exchange", all_dic);
                if (parse_vip_exchange != null && 0 < parse_vip_exchange.Count)
                {
                    foreach (var item in parse_vip_exchange)
                    {
                        info_vip_exchange cur_vip_exchange_info = new info_vip_exchange();
                        cur_vip_exchange_info.read((Dictionary<string, object>)item.Value);
                        _dic_info_vip_exchange.Add(cur_vip_exchange_info.info_exchange_count, cur_vip_exchange_info);
                    }

                }
                #endregion ////////////////////vip_exchange

                #region vip_sp_charge////////////////////  
                // Keyed by the SP rows' info_charge_count and matched against the player's used SP
                // charge count.
                Dictionary<string, object> parse_vip_sp_charge = json_dic_parse.parse_dic("vip_sp_charge", all_dic);
                if (parse_vip_sp_charge != null && 0 < parse_vip_sp_charge.Count)
                {
                    foreach (var item in parse_vip_sp_charge)
                    {
                        info_vip_sp_charge cur_vip_sp_charge_info = new info_vip_sp_charge();
                        cur_vip_sp_charge_info.read((Dictionary<string, object>)item.Value);
                        _dic_info_vip_sp_charge.Add(cur_vip_sp_charge_info.info_charge_count, cur_vip_sp_charge_info);
                    }

                }
                #endregion ////////////////////vip_sp_charge

                #region vip_refresh ////////////////////                
                // Nested section: each top-level key is a refresh category whose object maps to
                // lists of row objects. A missing section is logged but does not fail the load.
                Dictionary<string, object> parse_vip_refresh = json_dic_parse.parse_dic("vip_refresh", all_dic);
                
                if(parse_vip_refresh == null)
                {
                    Debug.LogError("_info_vip_refresh_dic is null");
                }
                
                if (parse_vip_refresh != null && 0 < parse_vip_refresh.Count)
                {
                    foreach (var item in parse_vip_refresh)
                    {
                        Dictionary<uint, info_vip_refresh> _info_vip_refresh_dic = new Dictionary<uint, info_vip_refresh>();
                        // The category table is registered before its rows are read, so a category
                        // whose lists are all empty still exists, with no rows.
                        _dic_info_vip_refresh.Add(item.Key, _info_vip_refresh_dic);

                        Dictionary<string, object> vip_refresh_dic = (Dictionary<string, object>)item.Value;
                        
                        foreach (var item1 in vip_refresh_dic)
                        {
                            // Only the first element of each list is read, and later elements are
                            // ignored. Every value must be a list of objects, or the cast throws
                            // and the load fails.
                            List<object> _list = (List<object>)item1.Value;
                            if (_list.Count == 0)
                            {
                                Debug.LogError("_list.Count is 0");
                                continue;
                            }

                            object[] _objs = _list.ToArray();

                            info_vip_refresh cur_vip_refresh_info = new info_vip_refresh();
                            cur_vip_refresh_info.read((Dictionary<string, object>)_objs[0]);
                            // Rows are keyed by info_refresh_count, not by the JSON key they came
                            // from.
                            _info_vip_refresh_dic.Add(cur_vip_refresh_info.info_refresh_count, cur_vip_refresh_info);
                        }
                    }

                }
                #endregion ////////////////////vip_refresh


                _b_load_succeed = true;

            }
            catch (Exception e)
            {
                Debug.LogError("shop_basis_info.load().. Fail Exception Occur : " + e.Message);

                _b_load_succeed = false;
            }
            
        }

        /// <summary>
        /// Stores the string as given and flushes the prefs. The tables change only on the next
        /// load.
        /// </summary>
        public void save(string _shop_basis_info_json_str)
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("shop_basis_info_json", _shop_basis_info_json_str);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }

        /// <summary>
        /// Returns null when no load has created the table or the id is unknown.
        /// </summary>
        public info_shop get_shop_info(uint _shop_info_id)
        {
            if (null == _dic_info_shop)
            {
                return null;
            }

            info_shop find_hosuing = null;
            if (!_dic_info_shop.TryGetValue(_shop_info_id, out find_hosuing))
            {
                return null;
            }

            return find_hosuing;
        }
        
        /// <summary>
        /// Same as get_shop_info but keyed by in-app id; only shops with a non-empty info_iap_id
        /// are found.
        /// </summary>
        public info_shop get_inapp_shop_info(string p_inapp_id)
        {
            if (null == _dic_inapp_shop)
            {
                return null;
            }

            info_shop find_hosuing = null;
            if (!_dic_inapp_shop.TryGetValue(p_inapp_id, out find_hosuing))
            {
                return null;
            }

            return find_hosuing;
        }

		/// <summary>
		/// Unlike the shop lookups, this and the VIP lookups below do not check for a null table,
		/// so they throw if called before load has created it.
		/// </summary>
		public info_vip get_info_vip(uint _vip_level)
		{
			info_vip find_vip = null;
			if (!_dic_info_vip.TryGetValue(_vip_level, out find_vip))
			{
				return null;
			}
			return find_vip;
		}

        public info_vip_charge get_info_vip_charge(uint _charge_count)
        {
            info_vip_charge find_vip = null;
            if (!_dic_info_vip_charge.TryGetValue(_charge_count, out find_vip))
            {
                return null;
            }
            return find_vip;
        }

        public info_vip_exchange get_info_vip_exchange(uint _exchange_count)
        {
            info_vip_exchange find_vip = null;
            if (!_dic_info_vip_exchange.TryGetValue(_exchange_count, out find_vip))
            {
                return null;
            }
            return find_vip;
        }

        /// <summary>
        /// Looks up the category first and then the refresh count; returns null when either is
        /// missing.
        /// </summary>
        public info_vip_refresh get_info_vip_refresh(string _category, uint _refresh_count)
        {
            info_vip_refresh find_vip = null;

            Dictionary<uint, info_vip_refresh> info_vip_refresh_dic;
            if (!_dic_info_vip_refresh.TryGetValue(_category, out info_vip_refresh_dic))
            {
                return null;
            }
            
            if (!info_vip_refresh_dic.TryGetValue(_refresh_count, out find_vip))
            {
                return null;
            }

            return find_vip;
        }

        public info_vip_sp_charge get_info_vip_sp_charge(uint _sp_charge_count)
        {
            info_vip_sp_charge find_vip = null;
            if (!_dic_info_vip_sp_charge.TryGetValue(_sp_charge_count, out find_vip))
            {
                return null;
            }
            return find_vip;
        }


        /// <summary>
        /// Builds the stamina-charge UI values for the current player. Returns null when the
        /// player's VIP level has no row or no charge row exists for the record's current count.
        /// </summary>
        public st_stamina_charge_ui_info get_current_stamina_charge_ui_info()
        {
            st_vip vip = web.singleton._user_info._st_player._st_vip;

            
            info_vip vip_info = get_info_vip(vip._level);
            if(vip_info == null)
            {
                return null;
            }

            info_vip_charge vip_charge_info = get_info_vip_charge(vip._charge_st_event_record._cnt);
            if (vip_charge_info == null)
            {
                return null;
            }

            // Runs after the charge row was chosen with the earlier _cnt and before _used_count is
            // read below, using the shared VIP purchase begin value.
            vip._charge_st_event_record.refresh_info(_vip_purchase_refresh_begin_unxs);

            return new st_stamina_charge_ui_info
            {
                _cost_cash = vip_charge_info.info_cost_cash,
                _charge_stamina = vip_charge_info.info_charge_stamina,
                _usable_count = vip_info.info_vip_charge_count,
                _used_count = vip._charge_st_event_record._cnt,
            };
        }

        /// <summary>
        /// Same steps as the stamina charge, applied to the gold exchange: exchange row by used
        /// count, then refresh, then the UI values. It also logs the record's count and latest
        /// time.
        /// </summary>
        public st_gold_exchange_ui_info get_current_gold_exchange_ui_info()
        {
            st_vip vip = web.singleton._user_info._st_player._st_vip;
            
            info_vip vip_info = get_info_vip(vip._level);
            if (vip_info == null)
            {
                return null;
            }

            Debug.Log(vip._exchange_st_event_record._cnt);
            Debug.Log(vip._exchange_st_event_record._latest_unxs);

            info_vip_exchange exchange_charge_info = get_info_vip_exchange(vip._exchange_st_event_record._cnt);
            if (exchange_charge_info == null)
            {
                return null;
            }

            vip._exchange_st_event_record.refresh_info(_vip_purchase_refresh_begin_unxs);

            return new st_gold_exchange_ui_info
            {
                _cost_cash = exchange_charge_info.info_cost_cash,
                _exchange_gold = exchange_charge_info.info_exchange_gold,
                _usable_count = vip_info.info_vip_exchange_count,
                _used_count = vip._exchange_st_event_record._cnt,
            };
        }

        /// <summary>
        /// Same steps again, using the SP charge record, the SP charge rows and the VIP purchase
        /// begin value.
        /// </summary>
        public st_sp_charge_ui_info get_current_sp_charge_ui_info()
        {
            st_vip vip = web.singleton._user_info._st_player._st_vip;

            info_vip vip_info = get_info_vip(vip._level);
            if (vip_info == null)
            {
                return null;
            }

            info_vip_sp_charge vip_charge_info = get_info_vip_sp_charge(vip._sp_charge_st_event_record._cnt);
            if (vip_charge_info == null)
            {
                return null;
            }

            vip._sp_charge_st_event_record.refresh_info(_vip_purchase_refresh_begin_unxs);

            return new st_sp_charge_ui_info
            {
                _cost_cash = vip_charge_info.info_cost_cash,
                _charge_sp = vip_charge_info.info_charge_sp,
                _usable_count = vip_info.info_vip_sp_charge_count,
                _used_count = vip._sp_charge_st_event_record._cnt,
            };
        }

        /// <summary>
        /// Matching has no per-count row, so only a missing level row returns null. The record is
        /// refreshed with its own begin value before its count is read.
        /// </summary>
        public st_crusader_ui_info get_current_crusader_matching_ui_info()
        {
            st_vip vip = web.singleton._user_info._st_player._st_vip;

            info_vip vip_info = get_info_vip(vip._level);
            if (vip_info == null)
            {
                return null;
            }

            vip._crusader_st_event_record.refresh_info(_crusader_matching_refresh_begin_unxs);
            return new st_crusader_ui_info
            {
                _usable_count = vip_info.info_crusader_refresh_count,
                _used_count = vip._crusader_st_event_record._cnt,
            };
        }


        /// <summary>
        /// True only when the VIP level row exists with a positive info_pass_ticket and, after
        /// refresh_info, the level-up pay record's _latest_unxs is 0 or below.
        /// </summary>
        public bool get_vip_pay_check()
		{
			st_vip s_vip = web.singleton._user_info._st_player._st_vip;
			info_vip i_vip = get_info_vip(s_vip._level);
			
			if (i_vip == null || i_vip.info_pass_ticket <= 0)
			{
				return false;
			}

			s_vip._level_up_pay_st_event_record.refresh_info(_vip_pay_begin_unxs);
			if (s_vip._level_up_pay_st_event_record._latest_unxs <= 0)
			{
				return true;
			}

			return false;
		}

        /// <summary>
        /// "ACCOUNT" reads the account record as it is, while "DAY" first refreshes the daily
        /// record with _first_purchase_day_begin_unxs. Either case is true only when the record's
        /// _latest_unxs is 0, and any other type gives false.
        /// </summary>
        public bool get_first_purchase_check(string _first_purchase_type)
        {
            bool check = false;
            st_first_purchase first = web.singleton._user_info._st_player._st_first_purchase;

            switch (_first_purchase_type)
            {
                case "ACCOUNT":
                    check = (first._account_st_event_record._latest_unxs == 0) ? true : false;
                    break;

                case "DAY":
                    first._day_st_event_record.refresh_info(_first_purchase_day_begin_unxs);
                    check = (first._day_st_event_record._latest_unxs == 0) ? true : false;
                    break;
            }

            return check;
        }
    }

}//namespace FenteRio {
