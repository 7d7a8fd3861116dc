/*
 * Keeps the event table that the client stores in ObscuredPrefs under "event_basis_info_json".
 * save stores the raw JSON string, and load parses it later: each entry of "event_list" becomes an
 * info_event through read, is indexed by info_id and is also appended to a list for its
 * info_event_type. During read, info_event caches its dates and period as Unix seconds, and
 * is_in_event compares those cached values with the server clock. The window can repeat every
 * info_period_hour hours. get_current_event_info_list combines the type lookup with that time
 * check.
 */
using MiniJSON;
using System;
using System.Collections.Generic;



namespace FenteRio
{
    /// <summary>
    /// One event row whose public fields mirror the JSON keys of the same name. read fills them
    /// together with the private Unix-second copies, and write emits them again, leaving out values
    /// equal to the defaults read uses.
    /// </summary>
    public class info_event
    {
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt info_id = 0;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredString info_event_type;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt info_key1 = 0;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt info_key2 = 0;
        /// <summary>
        /// DateTime.MinValue is treated as "no date": read then leaves the matching Unix-second
        /// field at 0 and write omits the key.
        /// </summary>
        public DateTime info_start_date = DateTime.MinValue;
        public DateTime info_end_date = DateTime.MinValue;
        public DateTime info_expire_date = DateTime.MinValue;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt info_period_hour = 0;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt info_coin_mag;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt info_exp_mag;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt info_item_prop_mag;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt info_avatar_prop_mag;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt info_daily_max_try_count;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt info_retry_cool_sec;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt info_daily_refresh_hour;
        /// <summary>
        /// Copies of the dates and the period in seconds, filled only by read. is_in_event uses
        /// these, so an instance whose public dates are set directly without read is evaluated with
        /// zeros.
        /// </summary>
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredLong info_expire_date_unix_sec = 0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredLong info_start_date_unix_sec = 0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredLong info_end_date_unix_sec = 0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredLong info_period_sec = 0;

        public info_event()
        {

        }

        /// <summary>
        /// The defaults passed here are "DOW_OPEN_QUEST" for the type, 0 for key2 and the period,
        /// and 1 for the rest. They are the same values write leaves out, so a write then read
        /// round trip restores them.
        /// </summary>
        public void read(Dictionary<string, object> _dic)
        {
            info_id = json_dic_parse.parse_uint("info_id", _dic);
            info_event_type = json_dic_parse.parse_str("info_event_type", _dic, "DOW_OPEN_QUEST");
            info_key1 = json_dic_parse.parse_uint("info_key1", _dic);
            info_key2 = json_dic_parse.parse_uint("info_key2", _dic, 0);
            info_start_date = json_dic_parse.parse_unix_date("info_start_date", _dic);
            info_end_date = json_dic_parse.parse_unix_date("info_end_date", _dic);
            info_expire_date = json_dic_parse.parse_unix_date("info_expire_date", _dic);
            info_period_hour = json_dic_parse.parse_uint("info_period_hour", _dic, 0);
            info_coin_mag = json_dic_parse.parse_uint("info_coin_mag", _dic, 1);
            info_exp_mag = json_dic_parse.parse_uint("info_exp_mag", _dic, 1);
            info_item_prop_mag = json_dic_parse.parse_uint("info_item_prop_mag", _dic, 1);
            info_avatar_prop_mag = json_dic_parse.parse_uint("info_avatar_prop_mag", _dic, 1);
            info_daily_max_try_count = json_dic_parse.parse_uint("info_daily_max_try_count", _dic, 1);
            info_retry_cool_sec = json_dic_parse.parse_uint("info_retry_cool_sec", _dic, 1);
            info_daily_refresh_hour = json_dic_parse.parse_uint("info_daily_refresh_hour", _dic, 1);


            // Only real dates are converted. A MinValue date keeps its field at 0, which
            // is_in_event reads as "no expiry" and as the epoch for start and end.
            if (DateTime.MinValue != info_expire_date)
            {
                info_expire_date_unix_sec = info_expire_date.ToUnixTimestamp();
            }

            if (DateTime.MinValue != info_start_date)
            {
                info_start_date_unix_sec = info_start_date.ToUnixTimestamp();
            }

            if (DateTime.MinValue != info_end_date)
            {
                info_end_date_unix_sec = info_end_date.ToUnixTimestamp();
            }
               

            // Period in seconds, e.g. 24 hours gives 86400. A value of 0 means the window does not
            // repeat.
            info_period_sec = info_period_hour * (uint)3600;

        }

        /// <summary>
        /// info_id and info_key1 are always written. Every other key is added only when it differs
        /// from its read default, so the output stays short without changing what read produces.
        /// </summary>
        public Dictionary<string, object> write()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();


            dic.Add("info_id", (uint)(info_id));


            if ("DOW_OPEN_QUEST" != info_event_type)
            {
                dic.Add("info_event_type", info_event_type);
            }

            dic.Add("info_key1", (uint)(info_key1));

            if (0 != info_key2)
            {
                dic.Add("info_key2", (uint)(info_key2));
            }

            if (DateTime.MinValue != info_start_date)
            {
                // Dates are written with a fixed ".000Z" fraction, so any milliseconds are
                // dropped, and the other fields come from the DateTime as stored.
                dic.Add("info_start_date", info_start_date.ToString("yyyy-MM-ddTHH:mm:ss.000Z"));
            }

            if (DateTime.MinValue != info_end_date)
            {
                dic.Add("info_end_date", info_end_date.ToString("yyyy-MM-ddTHH:mm:ss.000Z"));
            }

            if (DateTime.MinValue != info_expire_date)
            {
                dic.Add("info_expire_date", info_expire_date.ToString("yyyy-MM-ddTHH:mm:ss.000Z"));
            }

            if (0 != info_period_hour)
            {
                dic.Add("info_period_hour", info_period_hour);
            }


            if (1 != info_coin_mag)
            {
                dic.Add("info_coin_mag", info_coin_mag);
            }

            if (1 != info_exp_mag)
            {
                dic.Add("info_exp_mag", info_exp_mag);
            }

            if (1 != info_item_prop_mag)
            {
                dic.Add("info_item_prop_mag", info_item_prop_mag);
            }

            if (1 != info_avatar_prop_mag)
            {
                dic.Add("info_avatar_prop_mag", info_avatar_prop_mag);
            }

            if (1 != info_daily_max_try_count)
            {
                dic.Add("info_daily_max_try_count", info_daily_max_try_count);
            }

            if (1 != info_retry_cool_sec)
            {
                dic.Add("info_retry_cool_sec", info_retry_cool_sec);
            }

            if (1 != info_daily_refresh_hour)
            {
                dic.Add("info_daily_refresh_hour", info_daily_refresh_hour);
            }                        
            
            return dic;
        }

        /// <summary>
        /// Checks activity at the current server time in three steps. An expiry that is set and
        /// already passed gives false, a time before the first start gives false, and otherwise the
        /// window test decides.
        /// </summary>
        public bool is_in_event()
        {
            long now_unxs = util.server_unix_now_sec();
            if(0 < info_expire_date_unix_sec && info_expire_date_unix_sec < now_unxs)
            {
                return false;
            }

            if (now_unxs < info_start_date_unix_sec)
            {
                return false;
            }

            // Repeating event: the first start-to-end window is shifted forward by whole periods.
            // Example: start 1000, end 4600, period 86400 and now 175600. The elapsed 174600 holds
            // 2 whole periods, so the window is 173800..177400 and the result is true. At now
            // 178800 the same window applies and the result is false.
            if (0 < info_period_hour)
            {
                long unxs_same_date_first_start_date = now_unxs - info_start_date_unix_sec;
                // Floor division counts full periods since the first start. The start check above
                // keeps the elapsed value from being negative here.
                long unxs_pass_count = (long)Math.Floor((double)unxs_same_date_first_start_date / (double)info_period_sec);
                long unxs_add_day_value = info_period_sec * unxs_pass_count;

                long unxs_event_date_start_date = info_start_date_unix_sec + unxs_add_day_value;
                long unxs_event_date_end_date = info_end_date_unix_sec + unxs_add_day_value;

                return unxs_event_date_start_date <= now_unxs && now_unxs <= unxs_event_date_end_date;
            }
            
            // One-off event, inclusive at both ends. With the end date unset (0), this is false
            // for any server time after the epoch.
            return info_start_date_unix_sec <= now_unxs && now_unxs <= info_end_date_unix_sec;
        }
    }

    /// <summary>
    /// Owns the loaded event tables. _version gives the loaded table version, or "0" whenever the
    /// last load did not succeed.
    /// </summary>
    public class event_basis_info
    {
        #region 공용

        /// <summary>
        /// Set by load: true only after every entry was parsed, and false on a missing or "0"
        /// version or on an exception.
        /// </summary>
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _b_load_succeed = false;
        #endregion

        #region data 원본
        /// <summary>
        /// Both tables hold the same info_event instances. The first is keyed by info_id, and the
        /// second groups them by info_event_type in event_list order. Both stay null until a load
        /// finds stored data.
        /// </summary>
        public Dictionary<uint, info_event> _dic_info_event = null;
        public Dictionary<string, List<info_event>> _info_event_list_by_type_dic = null;

        #endregion

        CodeStage.AntiCheat.ObscuredTypes.ObscuredString __version = "0";
        public string _version
        {
            get
            {
                if (false == _b_load_succeed)
                {
                    return "0";
                }
                return __version;
            }
        }

        public event_basis_info()
        {
            
        }

        /// <summary>
        /// Empty storage leaves things unchanged, and version "0" leaves the tables cleared and the
        /// load failed.
        /// </summary>
        public void load()
        {
            try
            {
                string info_str = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("event_basis_info_json");
                if (string.IsNullOrEmpty(info_str))
                {
                    return;
                }

                UnityEngine.Debug.Log(info_str);


                // Existing dictionaries are cleared and reused rather than replaced, so references
                // to them held elsewhere see the new contents.
                if (null == _dic_info_event)
                {
                    _dic_info_event = new Dictionary<uint, info_event>();
                }
                else
                {
                    _dic_info_event.Clear();
                }

                if (null == _info_event_list_by_type_dic)
                {
                    _info_event_list_by_type_dic = new Dictionary<string, List<info_event>>();
                }
                else
                {
                    _info_event_list_by_type_dic.Clear();
                }


                // The stored text must be a JSON object. Any other root fails the cast and is
                // handled by the catch below.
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
                if (version_str == "0")
                {
                    _b_load_succeed = false;
                    return;
                }

                // Stored only after the "0" check, so a failed load keeps the previous __version,
                // which _version hides by returning "0".
                __version = version_str.ToString();
                

                // When parse_list returns null, the load still succeeds with empty tables.
                List<object> event_list = json_dic_parse.parse_list("event_list", all_dic);
                if (event_list != null)
                {
                    foreach (var item in event_list)
                    {
                        Dictionary<string, object> each_info_event_dic = (Dictionary<string, object>)item;

                        info_event cur_info_event = new info_event();
                        cur_info_event.read(each_info_event_dic);

                        // Add throws on a repeated info_id. The catch then marks the load failed
                        // and leaves the entries read so far in both tables.
                        _dic_info_event.Add(cur_info_event.info_id, cur_info_event);

                        List<info_event> info_event_list;
                        // A type's list is created with its first event, so every list in the
                        // table has at least one entry.
                        if(false == _info_event_list_by_type_dic.TryGetValue(cur_info_event.info_event_type, out info_event_list))
                        {
                            info_event_list = new List<info_event>();
                            _info_event_list_by_type_dic[(string)cur_info_event.info_event_type] = info_event_list;
                        }

                        info_event_list.Add(cur_info_event);
                    }
                }
                
                _b_load_succeed = true;                
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("event_basis_info.load().. Fail Exception Occur : " + e.Message);

                _b_load_succeed = false;
            }
            
        }

        /// <summary>
        /// Stores the string as given and flushes the prefs. Nothing is parsed until load runs.
        /// </summary>
        public void save(string _event_basis_info_json_str)
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("event_basis_info_json", _event_basis_info_json_str);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }

        /// <summary>
        /// Returns null both before any load with data and for an unknown id.
        /// </summary>
        public info_event get_event_info(uint _event_info_id)
        {
            info_event find_info_event = null;
            if (null == _dic_info_event || !_dic_info_event.TryGetValue(_event_info_id, out find_info_event))
            {
                return null;
            }

            return find_info_event;
        }

        /// <summary>
        /// Returns the stored list itself, so a caller that changes it changes the table. Returns
        /// null for an unknown type.
        /// </summary>
        public List<info_event> get_event_info_list(string _event_type)
        {
            List<info_event> find_list = null;
            if (null == _info_event_list_by_type_dic || !_info_event_list_by_type_dic.TryGetValue(_event_type, out find_list))
            {
                return null;
            }

            return find_list;
        }

        /// <summary>
        /// Filters the type's events by is_in_event at call time, so repeated calls can differ.
        /// Returns null for an unknown type or an unloaded table, but an empty list when the type
        /// exists and none is active.
        /// </summary>
        public List<info_event> get_current_event_info_list(string _event_type)
        {
            List<info_event> find_return_list = new List<info_event>();

            List<info_event> find_list = null;
            if (null == _info_event_list_by_type_dic || !_info_event_list_by_type_dic.TryGetValue(_event_type, out find_list))
            {
                return null;
            }

            foreach (var cur_event_info in find_list)
            {
                if(false == cur_event_info.is_in_event())
                {
                    continue;
                }

                find_return_list.Add(cur_event_info);
            }


            return find_return_list;
        }
    }

}//namespace FenteRio {
