/*
 * Polls "/on_lobby_refresh" with the client's shop version and a set of opt-in checks. It reads
 * back which checks have news, a possibly compressed shop table, the last read GM mail id, a
 * player update and the server clock. Each check adds its key to the request only when its flag is
 * true. The matching bool? in the response stays null unless the reply carries that key, so a
 * caller can tell "no answer" from "answered no". read also passes a non-zero "server_now" to
 * util.set_server_time.
 */
using UnityEngine;

namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using MiniJSON;

    public class packet_lobby_refresh : packet
    {
        public request _request;
        public response _response;

        public packet_lobby_refresh() : base("/on_lobby_refresh")
        {
        }

        public override byte[] write()
        {
            if (null == _request)
            {
                return null;
            }

            var _dic = packet.create_request_dic();
            // The shop version is sent on every refresh; all other keys are optional.
            _dic.Add("shop_v", _request._shop_v);

            // The GM mail id is sent only together with the mail check, under "gm".
            if (_request._b_check_mail)
            {
                _dic.Add("mail", 1);
                _dic.Add("gm", _request._last_read_gm_mail_id);
            }
            if (_request._b_check_pvp)
            {
                _dic.Add("pvp", 1);
            }
            if (_request._b_check_tpvp)
            {
                _dic.Add("tpvp", 1);
            }
            if (_request._b_check_vip_pay)
            {
                _dic.Add("vip_pay", 1);
            }
            if (_request._b_check_invasion_gain)
            {
                _dic.Add("inv", 1);
            }

            var _text = Json.Serialize(_dic);

            var _encoding = new UTF8Encoding();
            return _encoding.GetBytes(_text);
        }

        public override void read(string _text)
        {
            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            var _parse_result = Json.Deserialize_custom(_text) as Dictionary<string, object>;

            // A new response replaces the previous one on every non-empty reply.
            _response = new response();

            var _zjson_data = json_dic_parse.parse_str("shop_basis_info_zjson", _parse_result);
            // The compressed table is unpacked by zlib.parse_and_unzip only when parse_str gives
            // something other than the empty string. Otherwise _shop_basis_info_json_str keeps its
            // empty default.
            if (string.Empty != _zjson_data)
            {
                _response._shop_basis_info_json_str = zlib.parse_and_unzip(_zjson_data);
            }

            // -1 marks an absent key. For example, "mail": 1 gives true, "mail": 0 gives false,
            // and no "mail" leaves b_has_mail null.
            int _mail = json_dic_parse.parse_int("mail", _parse_result, -1);
            if (-1 != _mail)
            {
                _response.b_has_mail = (1 == _mail);
            }
            int _pvp = json_dic_parse.parse_int("pvp", _parse_result, -1);
            if (-1 != _pvp)
            {
                _response.b_has_new_history_pvp = (1 == _pvp);
            }
            int _tpvp = json_dic_parse.parse_int("tpvp", _parse_result, -1);
            if (-1 != _tpvp)
            {
                _response.b_has_new_history_tpvp = (1 == _tpvp);
            }
            int _vip_pay = json_dic_parse.parse_int("vip_pay", _parse_result, -1);
            if (-1 != _vip_pay)
            {
                _response.b_has_vip_pay = (1 == _vip_pay);
            }
            int _inv = json_dic_parse.parse_int("inv", _parse_result, -1);
            // Unlike the other flags, any value other than -1 counts as true, so "inv": 0 still
            // sets b_has_invasion_gain. Only a missing key leaves it null.
            if (-1 != _inv)
            {
                _response.b_has_invasion_gain = true;
            }

            // Whatever parse_str returns overwrites the empty default, with no check for absence.
            _response._last_read_gm_mail_id = json_dic_parse.parse_str("gm", _parse_result);

            _response._st_player_update = json_dic_parse.parse_st_player_update("upt_pi", _parse_result);

            uint _server_now = json_dic_parse.parse_uint("server_now", _parse_result);
            // A zero or missing "server_now" leaves the client's server time unchanged.
            if (_server_now != 0)
            {
                util.set_server_time(_server_now);
            }
        }

        public class request
        {
            public string _shop_v;
            public bool _b_check_mail;
            public bool _b_check_pvp;
            public bool _b_check_tpvp;
            public bool _b_check_vip_pay;
            public bool _b_check_invasion_gain;
            /// <summary>
            /// write reads this only when _b_check_mail is set.
            /// </summary>
            public string _last_read_gm_mail_id = string.Empty;
        }

        public class response
        {
            public bool? b_has_mail;
            public bool? b_has_new_history_pvp;
            public bool? b_has_new_history_tpvp;
            public bool? b_has_vip_pay;
            public bool? b_has_invasion_gain;
            public st_player_update _st_player_update;
            public string _shop_basis_info_json_str = string.Empty;
            public string _last_read_gm_mail_id = string.Empty;
        }
    }
}
