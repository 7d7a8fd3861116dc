/*
 * Sends a list of ids to the reject endpoint as JSON and, in the same write call, fills _response
 * with that list, because read does nothing with the server's reply.
 */
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_buddy_reject : packet
    {
        public packet_buddy_reject()
            : base("/on_buddy_reject")
        { }

        // request 
        public class request
        {
            public List<string> _aid_list;
        }
        public request _request;

        // response 
        public class response
        {
            public List<string> _rejected_aid_list;
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            if (null == _request)
            { return null; }

            Dictionary<string, object> _json_dic = packet.create_request_dic();
            _json_dic.Add("_aid_list", _request._aid_list);

            // 서버에 전달하지는 않지만 on_buddy_reject 구현을 위해 synthetically create response.
            _response = new response();
            // This shares the request's list object instead of copying it, so changing either list
            // after write changes what the other reports.
            _response._rejected_aid_list = _request._aid_list;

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
