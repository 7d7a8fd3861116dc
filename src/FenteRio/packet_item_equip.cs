/*
 * Equips an item into a socket on an avatar. write builds the request and fills _response with the
 * same avatar id, item id and socket index. read leaves the reply unparsed, so the response only
 * ever echoes what was sent.
 */
using UnityEngine;
using FenteRio;

namespace FenteRio
{
    public class packet_item_equip : packet
    {
        public class request
        {
            public string _avatar_id;
            public string _item_id;
            public uint _sock_idx;
        }

        public class response
        {
            public string _avatar_id;
            public string _item_id;
            public uint _sock_idx;
        }

        public packet_item_equip() : base("/on_item_equip")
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
            requst_dic.Add("_item_id", _request._item_id);
            requst_dic.Add("_sock_idx", _request._sock_idx);

            // The response is filled here rather than from the reply, so it exists as soon as
            // write returns, even before the server answers.
            _response = new response();
            _response._avatar_id = _request._avatar_id;
            _response._item_id = _request._item_id;
            _response._sock_idx = _request._sock_idx;

            string s_send = MiniJSON.Json.Serialize(requst_dic);
            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
        }
    }
}
