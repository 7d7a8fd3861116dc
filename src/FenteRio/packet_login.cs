/*
 * Logs the player in through "/on_login" and unpacks the whole starting state of the game from the
 * reply. write() always sends platform, market type, bundle version, account id and attendance
 * table data. It adds account type, device id and device details only when the account differs
 * from the one stored in PlayerPrefs under "latest_account_id". read() recognises block and
 * nickname failures by substring tests, parses everything else into the response and sets server
 * time and offset through util. Finally it stores the logged-in account id so the next login by
 * the same account skips the device fields.
 */
using MiniJSON;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio
{
    public class packet_login : packet
    {
        public class request
        {
            public uint _app_platform = 0;
            /// <summary>
            /// Sent under the short key "mt".
            /// </summary>
            public uint _market_type = 0;

            public string _device_id;
            /// <summary>
            /// Compared with the stored "latest_account_id" to decide whether device details are
            /// sent.
            /// </summary>
            public string _account_id;
            public string _nickname;
            public System.String _bundle_ver;

            public string _acc_type;


            // attendance
            public System.String _attendance_table_version = System.String.Empty;
            /// <summary>
            /// Sent as "att_gpnum", next to the version sent as "att_ver".
            /// </summary>
            public uint _attendance_table_group_num = 0;
        }

        public class response
        {
            /// <summary>
            /// Server clock in unix seconds, read from "server_unxs"; read() also passes it to
            /// util.set_server_time.
            /// </summary>
            public uint _server_unxs;
            /// <summary>
            /// Starts as e_fail and stays so when read() returns early on empty text or throws
            /// during parsing.
            /// </summary>
            public e_login_result _e_login_result = e_login_result.e_fail;
            /// <summary>
            /// Set to "NONE" for a plain "account is blocked" reply, or to the server's "blk_type"
            /// value.
            /// </summary>
            public string _blk_type = System.String.Empty;
            /// <summary>
            /// Read from "b_new_create" inside player_info.
            /// </summary>
            public bool _b_new_create;

            /// <summary>
            /// Null when player_info has no "player" entry.
            /// </summary>
            public st_player _st_player;
            public List<st_avatar_book> _st_avatar_book_list;
            public List<st_avatar> _st_avatar_list;
            public List<st_skill> _st_skill_list;
            public List<st_item> _st_item_list;
            public List<st_consume_item> _st_consume_item_list;
            public st_pvp _st_pvp;
            public st_rvr _st_rvr;
            public uint _sns_hash;
            public System.String _token;
            public uint _server_open_unxs;
            public bool _has_mail;
            public List<st_special_purchase> _st_special_purchase_list;
            public uint _default_begin_unxs;
            public List<st_event_purchase> _st_event_purchase_list;
            public List<st_kakao_msg_history> _st_kakao_msg_history_list;
            public List<st_game_coin_basis> _st_game_coin_basis_list;
            public List<st_summon_promote_basis> _st_summon_promote_basis_list;

            /// <summary>
            /// Read from the top-level "mission" list, the same key is_readable looks for.
            /// </summary>
            public st_mission_prog_info _st_mission_prog_info;

            public st_party _st_party_pvp;
            public List<st_party> _st_party_tpvp_list;
            public List<st_guild_avatar> _st_guild_avatar_list;

            // update history
            public bool? b_has_new_history_pvp = null;
            /// <summary>
            /// Both history flags stay null when their key is missing or -1. Otherwise each is true
            /// only for the value 1.
            /// </summary>
            public bool? b_has_new_history_tpvp = null;

            // pvp
            public st_pvp2_info _st_pvp2_info;
            // tpvp
            public st_tpvp_info _st_tpvp_info;

            // attendance
            public System.String _table_attendance_json_str = System.String.Empty;
            public response()
            {
            }
        }
        public request _request;
        public response _response;

        public packet_login()
            : base("/on_login") 
        {
           
        }

        public override byte[] write()
        {
            // Returns null when no request was set.
            if (null == _request)
                return null;

            Dictionary<string, object> _dic = packet.create_request_dic();

            _dic.Add("_app_platform", _request._app_platform);
            _dic.Add("mt", _request._market_type);
            _dic.Add("_bundle_ver", _request._bundle_ver);
            _dic.Add("_account_id", _request._account_id);

            // A nickname is sent only when it is non-empty.
            if (false == string.IsNullOrEmpty(_request._nickname) && string.Empty != _request._nickname && 0 < _request._nickname.Length)
                _dic.Add("_nickname", _request._nickname);

            // GetString returns an empty string when the key was never saved, so the first login
            // on a device takes the full branch below.
            string _latest_account_id = UnityEngine.PlayerPrefs.GetString("latest_account_id");

            // Device identity is sent when no account is stored or a different account logs in.
            // For example, stored "A" with request "B" adds acc_type, _device_id and a "device"
            // object, while stored "B" with request "B" adds none of them.
            if (string.Empty == _latest_account_id || string.IsNullOrEmpty(_latest_account_id) || _latest_account_id != _request._account_id )
            {
                _dic.Add("acc_type", _request._acc_type);
                _dic.Add("_device_id", _request._device_id);
                Dictionary<string, object> _dic2 = new Dictionary<string, object>();
                _dic2.Add("model", SystemInfo.deviceModel); 
                _dic2.Add("os", SystemInfo.operatingSystem);
                // The device name is left out when Unity reports the model as "<unknown>".
                if ("<unknown>" != SystemInfo.deviceModel)
                    _dic2.Add("name", SystemInfo.deviceName);
                _dic.Add("device", _dic2);
            }
                
            // attendance
            _dic.Add("att_gpnum", _request._attendance_table_group_num);
            _dic.Add("att_ver", _request._attendance_table_version);

            string _text = MiniJSON.Json.Serialize(_dic);
            Debug.Log(_text);
            return new System.Text.UTF8Encoding().GetBytes(_text);
        }

        public override void read(string _text)
        {
            Debug.Log(_text);
            if (0 >= _text.Length)//실패하는 0바이트 리턴할 때 여기서 리턴됨
            {
                Debug.Log("on_login_rep(_text) is empty !!!");
                return;
            }

            // Failure replies are matched by substring before any JSON parsing, in this order.
            // Each sets only _e_login_result on a fresh response, plus _blk_type for blocks, and
            // leaves every other field at its default.
            if(_text.Contains("account is blocked"))
            {
                _response = new response();
                _response._e_login_result = e_login_result.e_account_blocked;
                _response._blk_type = "NONE";
                return;
            }    
            else if(_text.Contains("blk_type"))
            {
                // A reply that names blk_type is a block with a reason, and the reason is parsed
                // out of the JSON.
                Dictionary<string, object> _dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

                _response = new response();
                _response._e_login_result = e_login_result.e_account_blocked;
                _response._blk_type = json_dic_parse.parse_str("blk_type", _dic);
                return;
            }
            else if(_text.Contains("nickname is required"))
            {
                _response = new response();
                _response._e_login_result = e_login_result.e_nickname_require;
                return;
            }
            else if (_text.Contains("nickname duplication"))
            {
                _response = new response();
                _response._e_login_result = e_login_result.e_nickname_duplication;
                return;
            }


            // From here the reply is a JSON object. Its "player_info" entry holds the player's own
            // data, while top-level keys carry server time, tables, token, mail flag and
            // attendance.
            Dictionary<string, object> _dic2 = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

            _response = new response();

            // mission
            List<object> _mission_list = json_dic_parse.parse_list("mission", _dic2);
            if (null != _mission_list && 0 < _mission_list.Count)
            {
                _response._st_mission_prog_info = new st_mission_prog_info();
                _response._st_mission_prog_info.read(_mission_list);
            }

            _response._server_unxs = json_dic_parse.parse_uint("server_unxs", _dic2);
            _response._server_open_unxs = json_dic_parse.parse_uint("server_open_unxs", _dic2);
            // util keeps this server time; the avatar book entries further down are stamped with
            // util.server_unix_now_sec().
            util.set_server_time(_response._server_unxs);

            // A missing offset is logged as an error, and the login still continues.
            int? _server_local_time_offset = json_dic_parse.parse_int("server_local_time_offset", _dic2);
            if (false==_server_local_time_offset.HasValue)
                Debug.LogError("server_time_offset is not found");
            else
                util.set_server_localtime_offset_minutes(_server_local_time_offset.Value);

            // Each entry is a dictionary read into one st_game_coin_basis. The field stays null
            // when the table is empty.
            List<object> _game_coin_basis_list = json_dic_parse.parse_list("table_game_coin_basis", _dic2);
            if (0 < _game_coin_basis_list.Count)
            {
                _response._st_game_coin_basis_list = new List<st_game_coin_basis>();

                foreach (object _lv in _game_coin_basis_list)
                {
                    st_game_coin_basis _st = new st_game_coin_basis();
                    _st.read((Dictionary<string, object>)_lv);
                    _response._st_game_coin_basis_list.Add(_st);
                }
            }

            // Summon promote entries are read the same way, one dictionary per entry.
            List<object> _summon_promote_basis_list = json_dic_parse.parse_list("table_summon_promote", _dic2);
            if (null != _summon_promote_basis_list && 0 < _summon_promote_basis_list.Count)
            {
                _response._st_summon_promote_basis_list = new List<st_summon_promote_basis>();

                foreach (object _lv in _summon_promote_basis_list)
                {
                    st_summon_promote_basis _st = new st_summon_promote_basis();
                    _st.read((Dictionary<string, object>)_lv);
                    _response._st_summon_promote_basis_list.Add(_st);
                }
            }

            // player_info must be present, because indexing a missing key throws
            // KeyNotFoundException.
            Dictionary<string, object> _player_info_dic = (Dictionary<string, object>)_dic2["player_info"];

            _response._b_new_create = json_dic_parse.parse_bool("b_new_create", _player_info_dic);

            object _player_object;
            // The player record is optional here; without it _st_player stays null.
            if (_player_info_dic.TryGetValue("player", out _player_object))
            {
                _response._st_player = new st_player();
                _response._st_player.read((Dictionary<string, object>)_player_object);
            }

            List<object> _avatar_list = json_dic_parse.parse_list("avatars", _player_info_dic);
            if (null != _avatar_list && 0 < _avatar_list.Count)
            {
                _response._st_avatar_list = new List<st_avatar>();

                // Reading _st_player._aid throws if the reply had no "player" entry.
                foreach (object _lv in _avatar_list)
                {
                    st_avatar _st = new st_avatar();
                    _st._aid = _response._st_player._aid;
                    _st.read((Dictionary<string, object>)_lv);
                    _response._st_avatar_list.Add(_st);
                }
            }

            _response._st_party_pvp = json_dic_parse.parse_ipacket<st_party>("pvp2", _player_info_dic);

            List<object> _party_tpvp_list = json_dic_parse.parse_list("tpvp", _player_info_dic);
            if (null != _party_tpvp_list && _party_tpvp_list.Count > 0)
            {
                _response._st_party_tpvp_list = new List<st_party>();
                for (int i = 0; i < _party_tpvp_list.Count; ++i)
                {
                    st_party _party = new st_party();
                    _party.read((Dictionary<string, object>)_party_tpvp_list[i]);
                    // The team number is the position in the "tpvp" array and is assigned after
                    // read(): the first party gets team 0 and the third gets team 2.
                    _party._team = (uint)i;
                    _response._st_party_tpvp_list.Add(_party);
                }
            }

            Dictionary<string, object> _guild_list = json_dic_parse.parse_dic("guild", _player_info_dic);
            if (null != _guild_list)
            {
                _response._st_guild_avatar_list = new List<st_guild_avatar>();

                // The guild is read as a fixed number of slots keyed "0", "1" and so on, up to a
                // table constant. A slot missing from the reply still adds an empty
                // st_guild_avatar, so the list length equals the constant. For example, with a
                // constant of 3 and only key "1" present, slots 0 and 2 are default entries.
                int _guild_avatar_size = (int)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_GUILD_HIRED_DEFAULT_MAX_MEMBER);
                for (int _n = 0; _n < _guild_avatar_size; _n++)
                {
                    st_guild_avatar _st = new st_guild_avatar();
                    Dictionary<string, object> _dic = json_dic_parse.parse_dic(_n.ToString(), _guild_list);
                    if (null != _dic)
                        _st.read(_dic);

                    _response._st_guild_avatar_list.Add(_st);
                }
            }

            // Skills are read without an aid, unlike avatars and items.
            List<object> _skill_list = json_dic_parse.parse_list("skills", _player_info_dic);
            if (null != _skill_list && 0 < _skill_list.Count)
            {
                _response._st_skill_list = new List<st_skill>();

                foreach (object _lv in _skill_list)
                {
                    st_skill _st = new st_skill();
                    _st.read((Dictionary<string, object>)_lv);
                    _response._st_skill_list.Add(_st);
                }
            }

            List<object> _item_list = json_dic_parse.parse_list("items", _player_info_dic);
            if (null != _item_list && 0 < _item_list.Count)
            {
                _response._st_item_list = new List<st_item>();

                foreach (object _lv in _item_list)
                {
                    st_item _st = new st_item();
                    // Items, like avatars, take the player's aid before read(), so this loop also
                    // needs the "player" entry.
                    _st._aid = _response._st_player._aid;
                    _st.read((Dictionary<string, object>)_lv);
                    _response._st_item_list.Add(_st);
                }
            }

            // consume_items is an object mapping item index to count: {"101": 5} gives _index 101
            // and _count 5. A non-numeric key or value makes Parse throw.
            Dictionary<string, object> _consume_item_list = json_dic_parse.parse_dic("consume_items", _player_info_dic);
            if (null != _consume_item_list && 0 < _consume_item_list.Count)
            {
                _response._st_consume_item_list = new List<st_consume_item>();
                foreach (System.Collections.Generic.KeyValuePair<System.String, object> _kv in _consume_item_list)
                {
                    st_consume_item _consume_item = new st_consume_item();

                    _consume_item._index = (ObscuredUInt)uint.Parse(_kv.Key);
                    _consume_item._count = (ObscuredInt)int.Parse(_kv.Value.ToString());

                    _response._st_consume_item_list.Add(_consume_item);
                }
            }

            // pvp and rvr are always created, even when the reply lacks them, unlike the other
            // optional parts.
            _response._st_pvp = new st_pvp();
            object _pvp_object;
            if (_player_info_dic.TryGetValue("pvp", out _pvp_object))
            {
                _response._st_pvp.read((Dictionary<string, object>)_pvp_object);
            }

            _response._st_rvr = new st_rvr();
            object _rvr_object;
            if (_player_info_dic.TryGetValue("rvr", out _rvr_object))
            {
                _response._st_rvr.read((Dictionary<string, object>)_rvr_object);
            }

            _response._sns_hash = json_dic_parse.parse_uint("sns_hash", _player_info_dic);

            // Success is set only after player data has parsed; any exception earlier leaves
            // e_fail.
            _response._e_login_result = e_login_result.e_succeed;
            // The token comes from the top level of the reply, not from player_info.
            _response._token = json_dic_parse.parse_str("token", _dic2);
            _response._has_mail = json_dic_parse.parse_bool("has_mail", _dic2);

            Debug.Log("has_mail: " + _response._has_mail);

            // Special and event purchase lists are read from player_info, one dictionary per
            // entry. Missing or empty lists leave the fields null.
            List<object> _special_purchase_list = json_dic_parse.parse_list("special_purchase", _player_info_dic);
            if(null != _special_purchase_list && 0 < _special_purchase_list.Count)
            {
                _response._st_special_purchase_list = new List<st_special_purchase>();
                foreach (object _v in _special_purchase_list)
                {
                    st_special_purchase _purchase = new st_special_purchase();
                    _purchase.read((Dictionary<string, object>)_v);
                    _response._st_special_purchase_list.Add(_purchase);
                }
            }


            // The third argument is the fallback time used when "default_begin_unxs" is absent.
            _response._default_begin_unxs = json_dic_parse.parse_uint("default_begin_unxs", _player_info_dic, (uint)1406473200);

            List<object> _event_purchase_list = json_dic_parse.parse_list("event_purchase", _player_info_dic);
            if (null != _event_purchase_list && 0 < _event_purchase_list.Count)
            {
                _response._st_event_purchase_list = new List<st_event_purchase>();
                foreach (object _v in _event_purchase_list)
                {
                    st_event_purchase _purchase = new st_event_purchase();
                    _purchase.read((Dictionary<string, object>)_v);
                    _response._st_event_purchase_list.Add(_purchase);
                }
            }

            // ava_book is a list of plain index numbers. Each entry is stamped with the current
            // server time because the list carries no time of its own.
            List<object> _avatar_book_list = json_dic_parse.parse_list("ava_book", _player_info_dic);
            if (null != _avatar_book_list && 0 < _avatar_book_list.Count)
            {
                _response._st_avatar_book_list = new List<st_avatar_book>();
                foreach (object _v in _avatar_book_list)
                {
                    st_avatar_book _st = new st_avatar_book();
                    _st._index = (ObscuredUInt)uint.Parse(_v.ToString());
                    _st._insert_unxs = (ObscuredUInt)util.server_unix_now_sec();
                    _response._st_avatar_book_list.Add(_st);
                }
            }

            // The stored account id is rewritten only when it changes and only after a full parse.
            // Failure replies return early and never replace it.
            if (null != _response._st_player && _response._st_player._account_id != (CodeStage.AntiCheat.ObscuredTypes.ObscuredString)UnityEngine.PlayerPrefs.GetString("latest_account_id"))
            {
                UnityEngine.PlayerPrefs.SetString("latest_account_id", _response._st_player._account_id);
                UnityEngine.PlayerPrefs.Save();
            }

            // pvp2_info and tpvp_info go through parse_ipacket, as pvp2 did above.
            _response._st_pvp2_info = json_dic_parse.parse_ipacket<st_pvp2_info>("pvp2_info", _player_info_dic);
            _response._st_tpvp_info = json_dic_parse.parse_ipacket<st_tpvp_info>("tpvp_info", _player_info_dic);

            // -1 is the missing-value sentinel that keeps the flag null; 0 gives false and 1 gives
            // true.
            int _pvp_history = json_dic_parse.parse_int("pvphistory", _player_info_dic, -1);
            if (_pvp_history != -1)
                _response.b_has_new_history_pvp = 1 == _pvp_history;

            int _tpvp_history = json_dic_parse.parse_int("tpvphistory", _player_info_dic, -1);
            if (_tpvp_history != -1)
                _response.b_has_new_history_tpvp = 1 == _tpvp_history;

            // The attendance table is kept as raw JSON text from the top level.
            _response._table_attendance_json_str = json_dic_parse.parse_str("table_attendance", _dic2);
        }
    }; //end of class
}; //end of namespace
