/*
 * Sends the caller's id and an account id to invite, then takes the first element of the reply
 * array as the invited account id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_invite_kakao : packet
    {
        public packet_invite_kakao()
            : base("/on_invite_kakao")
        { }

        // request 
        public class request
        {
            public string _aid;
            public string _invite_account_id;
        }
        public request _request;

        // response 
        public class response
        {
            public string _invite_account_id;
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
                _json_dic.Add("_invite_account_id", _request._invite_account_id);
            }

            string _request_text = MiniJSON.Json.Serialize(_json_dic);
            return new UTF8Encoding().GetBytes(_request_text);
        }

        // read rsp
        public override void read(string _text)
        {
            // The body is cast directly to a list, so it must be a JSON array.
            List<object> _array = (List<object>)MiniJSON.Json.Deserialize_custom(_text);

            _response = new response();

            // With an empty array, _invite_account_id stays null, though the response object
            // itself is still created.
            if (0 >= _array.Count)
            { return; }

            Debug.Log(_array.Count);

            // Only element 0 is read, and the cast requires it to be a string or null.
            _response._invite_account_id = (string)_array[0];
        }
    }
}
