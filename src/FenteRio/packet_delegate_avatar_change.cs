/*
 * Sends the chosen avatar id and copies that id into _response inside write, because read ignores
 * whatever the server returns. Callers should therefore look at the response after write.
 */
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_delegate_avatar_change : packet
    {
        public packet_delegate_avatar_change()
            : base("/on_delegate_avatar_change")
        { }

        // request 
        public class request
        {
            public string _avatar_id;
        }
        public request _request;

        // response 
        public class response
        {
            public string _avatar_id;
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            // A null request returns null and leaves any earlier _response unchanged.
            if (null == _request)
            { return null; }

            Dictionary<string, object> _json_dic = packet.create_request_dic();
            {
                _json_dic.Add("_avatar_id", _request._avatar_id);
            }

            // 서버에 전달하지는 않지만 on_delegate_avatar_change 구현을 위해 synthetically create response.
            _response = new response();
            {
                // The same string reference is stored. Strings are immutable, so the response
                // keeps this value even if the request field is reassigned later.
                _response._avatar_id = _request._avatar_id;
            }

            string _request_text = MiniJSON.Json.Serialize(_json_dic);
            return new UTF8Encoding().GetBytes(_request_text);
        }

        // read rsp
        public override void read(string _text)
        {
            // dummy
            return;
        }
    }
}
