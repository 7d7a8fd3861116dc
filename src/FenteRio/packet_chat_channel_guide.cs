/*
 * Requests chat server access details, optionally for a named channel, and stores them in an
 * st_cs_access_info read from the whole reply dictionary.
 */
using System.Collections.Generic;
using FenteRio;

namespace FenteRio
{
    public class packet_chat_channel_guide : packet
    {
        public class request
        {
            public string _ch_name;
        }

        public class response
        {
            public st_cs_access_info _st_cs_access_info;
        }

        public packet_chat_channel_guide() : base("/on_chat_channel_guide")
        {
        }

        public request _request;
        public response _response;

        public override byte[] write()
        {
            if (null == _request) { return null; }

            // :: 전송.
            var requst_dic = packet.create_request_dic();

            // The channel name is sent only when it has text; with no name, the request carries
            // just the base dictionary.
            if (!string.IsNullOrEmpty(_request._ch_name) && 0 < _request._ch_name.Length && string.Empty != _request._ch_name)
            {
                requst_dic.Add("ch_name", _request._ch_name);
            }

            string s_send = MiniJSON.Json.Serialize(requst_dic);
            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

            // The response is created before the count check, so an empty JSON object yields a
            // response whose access info is null. Empty text, by contrast, leaves _response
            // untouched.
            _response = new response();

            if (0 >= dic.Count) { return; }

            UnityEngine.Debug.Log(dic.Count);

            _response._st_cs_access_info = new st_cs_access_info();
            _response._st_cs_access_info.read(dic);
        }
    }
}
