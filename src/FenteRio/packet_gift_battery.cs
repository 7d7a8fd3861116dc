/*
 * Sends sender and recipient ids to the gift endpoint and reads back a single value from the
 * reply, which must be a JSON array.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_gift_battery : packet
    {
        public packet_gift_battery()
            : base("/on_gift_battery")
        { }

        // request 
        public class request
        {
            public string _aid;
            public string _to_aid;
            public string _to_account_id;
        }
        public request _request;

        // response 
        public class response
        {
            public int _to_aid;
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            if (null == _request)
            { return null; }

            Dictionary<string, object> _json_dic = packet.create_request_dic();
            {
                _json_dic.Add("_aid", _request._aid);
                _json_dic.Add("_to_aid", _request._to_aid);
                _json_dic.Add("_to_account_id", _request._to_account_id);
            }

            string _request_text = MiniJSON.Json.Serialize(_json_dic);
            return new UTF8Encoding().GetBytes(_request_text);
        }

        // read rsp
        public override void read(string _text)
        {
            // The reply is cast straight to a list, so the body has to be a JSON array.
            List<object> _array = (List<object>)MiniJSON.Json.Deserialize_custom(_text);

            _response = new response();

            // An empty array leaves _to_aid at its default of 0, though the response object is
            // still created.
            if (0 >= _array.Count)
            { return; }

            Debug.Log(_array.Count);

            // Only the first element is used. It is unboxed as int, so its boxed type has to be
            // exactly int.
            _response._to_aid = (int)_array[0];
        }
    }
}
