/*
 * Sells a list of items and records the resulting player update. write sends the ids and makes
 * _response share the request's list. read fills _st_player_update from the whole reply, so write
 * must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

namespace FenteRio
{
    public class packet_item_sell : packet
    {
        public class request
        {
            public List<string> _item_id_list;
        }

        public class response
        {
            public List<string> _item_id_list;
            public st_player_update _st_player_update;
        }

        public packet_item_sell() : base("/on_item_sell")
        {
        }

        public request _request;
        public response _response;

        public override byte[] write()
        {
            if (null == _request) { return null; }

            // :: 전송.
            var requst_dic = packet.create_request_dic();
            requst_dic.Add("_item_ids", _request._item_id_list);

            _response = new response();
            // This assigns the same List instance, so later changes to the request list also show
            // in the response.
            _response._item_id_list = _request._item_id_list;

            string s_send = MiniJSON.Json.Serialize(requst_dic);
            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

            if (null == dic || 0 >= dic.Count) { return; }

            Debug.Log(dic.Count);

            _response._st_player_update = new st_player_update();
            // The entire reply dictionary is handed to the player update rather than a nested key.
            _response._st_player_update.read(dic);
        }
    }
}
