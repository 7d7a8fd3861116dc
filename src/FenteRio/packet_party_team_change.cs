/*
 * Sends a team number under "_team" and stores the same value in _response, since read ignores the
 * reply.
 */
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_party_team_change : packet
    {
        public packet_party_team_change()
            : base("/on_party_team_change")
        { }

        // request 
        public class request
        {
            /// <summary>
            /// A uint, so a negative team number cannot be represented.
            /// </summary>
            public uint _team;
        }
        public request _request;

        // response 
        public class response
        {
            public uint _team;
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            // A null request yields null bytes and no change to the response.
            if (null == _request)
            { return null; }

            Dictionary<string, object> _json_dic = packet.create_request_dic();
            {
                _json_dic.Add("_team", _request._team);
            }

            // 서버에 전달하지는 않지만 on_party_team_change 구현을 위해 synthetically create response.
            _response = new response();
            {
                // The response value is set inside write, so it is in place before the bytes are
                // sent.
                _response._team = _request._team;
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
