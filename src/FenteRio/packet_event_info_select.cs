/*
 * Sends the client's version string to the event-info endpoint and keeps the reply. write turns
 * the request into a UTF-8 JSON body. read passes the raw reply text through zlib.parse_and_unzip
 * and stores the resulting string as is, leaving any parsing to the caller. _request must be set
 * before write, and read builds a new response for each non-empty reply.
 */
using System.Collections.Generic;

using UnityEngine;

namespace FenteRio
{
    public class packet_event_info_select : packet
    {
        public packet_event_info_select.request _request;
        public packet_event_info_select.response _response;

        public packet_event_info_select() : base("/on_event_info_select")
        {
        }

        public override byte[] write()
        {
            // Without a request there is nothing to send, so write returns null instead of a body.
            if (null == _request)
            {
                return null;
            }

            Dictionary<string, object> dic = packet.create_request_dic();
            dic.Add("_version", _request._version);

            string strJson = MiniJSON.Json.Serialize(dic);
            Debug.Log(strJson);
            return new System.Text.UTF8Encoding().GetBytes(strJson);
        }

        public override void read(string _text)
        {
            Debug.Log(_text);

            // Null or empty text leaves _response as it was, which may be null or the result of an
            // earlier reply.
            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            _response = new packet_event_info_select.response();
            _response._event_basis_info_json_str = zlib.parse_and_unzip(_text);
        }

        public class request
        {
            public request() { }
            public string _version;
        }

        public class response
        {
            public response() { }
            public string _event_basis_info_json_str;
        }
    }
}
