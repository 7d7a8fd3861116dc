/*
 * Requests random helper candidates for an id and reads the reply, a JSON array of objects, into
 * st_buddy entries.
 */
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

namespace FenteRio
{
    public class packet_select_random_helper : packet
    {
        public class request
        {
            public string _aid;
        }

        public class response
        {
            public List<st_buddy> _st_buddy_list;
        }

        public packet_select_random_helper() : base("/on_select_random_helper")
        {
        }

        public request _request;
        public response _response;

        public override byte[] write()
        {
            if (null == _request) { return null; }

            // :: 전송.
            var requst_dic = packet.create_request_dic();
            requst_dic.Add("_aid", _request._aid);

            string s_send = MiniJSON.Json.Serialize(requst_dic);
            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            var dic = (List<object>)MiniJSON.Json.Deserialize_custom(_text);

            _response = new response();

            // An empty array leaves _st_buddy_list null on a new response.
            if (0 >= dic.Count) { return; }

            Debug.Log(dic.Count);

            _response._st_buddy_list = new List<st_buddy>();
            foreach (var d in dic)
            {
                var d_ = (Dictionary<string, object>)d;
                // Each entry is padded with four fields set to 0, so st_buddy.read receives them
                // as 0. The server entries must not already carry any of these keys, because
                // Dictionary.Add throws on a duplicate.
                d_.Add("type", 0);
                d_.Add("point", 0);
                d_.Add("game_coin_recv_type", 0);
                d_.Add("code", 0);

                st_buddy buddy = new st_buddy();
                buddy.read(d_);

                _response._st_buddy_list.Add(buddy);
            }
        }
    }
}
