/*
 * Sends a team number with a list of avatar ids for a recommended deployment, and copies both into
 * _response because read ignores the reply.
 */
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_party_avatar_recommend_deploy : packet
    {
        public packet_party_avatar_recommend_deploy()
            : base("/on_party_avatar_recommend_deploy")
        { }

        // request 
        public class request
        {
            public uint _team;
            public List<string> _avatar_id_list;
        }
        public request _request;

        // response 
        public class response
        {
            public uint _team;
            public List<string> _avatar_id_list;
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            // A null request returns null before any response is built.
            if (null == _request)
            { return null; }

            Dictionary<string, object> _json_dic = packet.create_request_dic();
            {
                _json_dic.Add("team", _request._team);
                // The list is serialized as a JSON array of strings under "avatar_id_list". Unlike
                // most other packets here, "team" has no leading underscore.
                _json_dic.Add("avatar_id_list", _request._avatar_id_list);
            }

            string _request_text = MiniJSON.Json.Serialize(_json_dic);

            // on_party_avatar_recommend_deploy 구현을 위해 synthetically create response.
            _response = new response();
            {
                _response._team = _request._team;
                // Assigns the same List object, so later changes to the request list are visible
                // through _response.
                _response._avatar_id_list = _request._avatar_id_list;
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
