/*
 * Sends a mode party type with its parties, each converted by st_party.write. It fills _response
 * from the request, because read ignores the reply.
 */
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_mode_party_deploy : packet
    {
        public packet_mode_party_deploy()
            : base("/on_mode_party_deploy")
        { }

        // request 
        public class request
        {
            public e_mode_party_type _e_mode_party_type;
            public List<st_party> _party_list;
        }
        public request _request;

        // response 
        public class response
        {
            public e_mode_party_type _e_mode_party_type;
            public List<st_party> _party_list;
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            if (null == _request)
            { return null; }

            Dictionary<string, object> _json_dic = packet.create_request_dic();
            {
                _json_dic.Add("type", _request._e_mode_party_type);

                List<object> _ls = new List<object>();

                // The request's _party_list must be non-null here. A list of two parties becomes a
                // two-element "partys" array.
                foreach (st_party _st_party in _request._party_list)
                { _ls.Add(_st_party.write()); }

                _json_dic.Add("partys", _ls);
            }

            // Serialization happens before the response is built, but the order does not matter
            // because the response is never serialized.
            string _request_text = MiniJSON.Json.Serialize(_json_dic);

            // on_mode_party_deploy 구현을 위해 synthetically create response.
            _response = new response();
            {
                _response._e_mode_party_type = _request._e_mode_party_type;
                // The response shares the request's List, so adding or removing parties through
                // either one later shows in both.
                _response._party_list = _request._party_list;
            }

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
