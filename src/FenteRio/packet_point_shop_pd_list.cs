/*
 * Fetches the products of one point shop category from "/on_point_shop_pd_list", optionally as a
 * paid refresh. It reads back a possibly compressed shop table, the next refresh time, the paid
 * refresh count, the category, a player update and the product list. write needs _request set.
 * read creates a new response for each non-empty reply and logs most fields with Debug.Log.
 */
using System;

namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;
    using MiniJSON;

    public class packet_point_shop_pd_list : packet
    {
        public request _request;
        public response _response;

        public packet_point_shop_pd_list() : base("/on_point_shop_pd_list")
        {
        }

        public override byte[] write()
        {
            if (null == _request)
            {
                return null;
            }

            var _dic = packet.create_request_dic();
            _dic.Add("tbl_ver", _request._table_version);
            _dic.Add("category", _request._category);
            // "pay_refresh" is added only when the flag is true, so its value is always 1. A
            // normal listing sends no such key.
            if (true == _request._b_pay_refresh)
                _dic.Add("pay_refresh", (_request._b_pay_refresh == true) ? 1 : 0);

            var _text = Json.Serialize(_dic);
            Debug.Log(_text);

            var _encoding = new UTF8Encoding();
            return _encoding.GetBytes(_text);
        }

        public override void read(string _text)
        {
            Debug.Log(_text);

            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            var _parse_result = Json.Deserialize_custom(_text) as Dictionary<string, object>;

            _response = new response();

            // "table" is unpacked with zlib.parse_and_unzip only when parse_str gives a non-empty
            // string. Otherwise _point_shop_basis_info_json_str keeps its empty default.
            var _zjson_data = json_dic_parse.parse_str("table", _parse_result);
            if (string.Empty != _zjson_data)
            {
                _response._point_shop_basis_info_json_str = zlib.parse_and_unzip(_zjson_data);
                Debug.Log("_point_shop_basis_info_json_str:" + _response._point_shop_basis_info_json_str);
            }

            // The parse_unix_date result always replaces the DateTime.MinValue default.
            _response._next_refresh_tm = json_dic_parse.parse_unix_date("next_refresh_tm", _parse_result);
            Debug.Log("_next_refresh_tm:" + _response._next_refresh_tm);

            // The paid refresh count is read from "cnt".
            _response._pay_refresh_cnt = json_dic_parse.parse_uint("cnt", _parse_result);
            Debug.Log("_pay_refresh_cnt:" + _response._pay_refresh_cnt);

            _response._category = json_dic_parse.parse_str("category", _parse_result);
            Debug.Log("_category:" + _response._category);

            _response._st_player_update = json_dic_parse.parse_st_player_update("upi", _parse_result);
            if (null != _response._st_player_update)
            {
                Debug.Log(_response._st_player_update._cash);
            }

            var _parse_list = json_dic_parse.parse_list("lst", _parse_result);

            // _st_product_list stays null, not empty, when "lst" is missing or has no entries.
            if (null != _parse_list && 0 < _parse_list.Count)
            {
                _response._st_product_list = new List<st_product>();

                foreach (object _item in _parse_list)
                {
                    var _st_product = new st_product();
                    // Each entry is cast directly to a dictionary, so an entry that is not a JSON
                    // object throws an InvalidCastException.
                    _st_product.read((Dictionary<string, object>) _item);

                    _response._st_product_list.Add(_st_product);
                }
            }


        }

        public class request
        {
            public string _table_version;
            public string _category;
            public bool _b_pay_refresh;
        }

        public class response
        {
            public string _category;
            public st_player_update _st_player_update;
            public List<st_product> _st_product_list;
            public uint _pay_refresh_cnt;
            public string _point_shop_basis_info_json_str = string.Empty;
            public DateTime? _next_refresh_tm = DateTime.MinValue;
        }

    }
}
