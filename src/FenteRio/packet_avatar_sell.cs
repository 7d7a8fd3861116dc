/*
 * Sells one avatar and reports the coin total the server returns. write serializes the request and
 * also seeds _response with the avatar id. read later fills only _update_coin, so write must run
 * first on the same instance or read has no response to fill.
 */
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

namespace FenteRio
{
    public class packet_avatar_sell : packet
    {
        public class request
        {
            public string _avatar_id;
        }

        public class response
        {
            public string _avatar_id;
            public uint _update_coin;
        }

        public packet_avatar_sell() : base("/on_avatar_sell")
        {
        }

        public request _request;
        public response _response;

        public override byte[] write()
        {
            if (null == _request) { return null; }

            // :: 전송.
            var requst_dic = packet.create_request_dic();
            requst_dic.Add("_avatar_id", _request._avatar_id);

            _response = new response();
            _response._avatar_id = _request._avatar_id;

            string s_send = MiniJSON.Json.Serialize(requst_dic);
            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

            if (null == dic || 0 >= dic.Count) { return; }

            Debug.Log(dic.Count);

            // The coin key is required. Its value is parsed as a uint, so a missing key or a
            // negative or fractional value throws.
            _response._update_coin = uint.Parse(dic["coin"].ToString());
        }
    }
}
