/*
 * Buys a point shop item by id at "/on_point_shop_buy", sending the client's table version. It
 * reads back the purchased contents, updated mode coin, a player update and mission progress into
 * a new response. The response constructor creates the coin and mission objects up front, so read
 * fills them in place instead of assigning them.
 */
using System;

namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;
    using MiniJSON;

    public class packet_point_shop_buy : packet
    {
        public request _request;
		public response _response ;

        public packet_point_shop_buy() : base("/on_point_shop_buy")
        {
        }

        public override byte[] write()
        {
            // No request means nothing is sent and null is returned.
            if (null == _request)
            {
                return null;
            }
            
            var _dic = packet.create_request_dic();
            _dic.Add("tbl_ver", _request._table_version);
            _dic.Add("pshop_id", _request._point_shop_id);
            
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

            // Each non-empty reply gets a new response, replacing the previous one.
            _response = new response();

            // The shop id is taken from the reply rather than copied from the request.
            _response._point_shop_id = json_dic_parse.parse_uint("pshop_id", _parse_result);
            Debug.Log("response - pshop_id:" + _response._point_shop_id);

            // Purchased items come from "purchased" via the shared content list parser.
            _response._st_content_create_list = json_dic_parse.parse_st_content_cretae_list("purchased", _parse_result);

            var _coin = json_dic_parse.parse_dic("updated_coin", _parse_result);
            // The coin object starts as new st_mode_coin(-1L) and receives "updated_coin" only
            // when that key yields a dictionary.
            if (null != _coin)
                _response._st_mode_coin.read(_coin);
            _response._st_player_update = json_dic_parse.parse_st_player_update("updated_player", _parse_result);

            var _parse_list = json_dic_parse.parse_list("mission", _parse_result);
            // Without a non-empty "mission" list, the object made in the constructor stays in
            // place unfilled, so the field is not null after read.
            if (null != _parse_list && 0 < _parse_list.Count)
            {
                _response._st_mission_prog_info = new st_mission_prog_info();
                _response._st_mission_prog_info.read(_parse_list);
            }
        }

        public class request
        {
            public string _table_version;
            public uint _point_shop_id;
        }

        public class response
        {
            public uint _point_shop_id;
            public List<st_content_create> _st_content_create_list;
            public st_mission_prog_info _st_mission_prog_info;
            public st_mode_coin _st_mode_coin;
            public st_player_update _st_player_update;

            /// <summary>
            /// Both objects exist from construction, unlike the player update and content list,
            /// which stay null until parsed.
            /// </summary>
            public response()
            {
                _st_mode_coin = new st_mode_coin(-1L);
                _st_mission_prog_info = new st_mission_prog_info();
            }
        }

    }
}
