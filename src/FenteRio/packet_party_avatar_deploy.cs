/*
 * Places an avatar id into a team slot given by team and array index. It sends the three values
 * and copies them into _response, because read discards the reply.
 */
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_party_avatar_deploy : packet
    {
        public packet_party_avatar_deploy()
            : base("/on_party_avatar_deploy")
        { }

        // request 
        public class request
        {
            public string _avatar_id;
            public int _team;
            public int _array_idx;
        }
        public request _request;

        // response 
        public class response
        {
            public string _avatar_id;
            public int _team;
            public int _array_idx;
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            // Returning null here also skips building the response.
            if (null == _request)
            { return null; }

            // The keys repeat the field names with their leading underscore: "_avatar_id",
            // "_team", "_array_idx".
            Dictionary<string, object> _json_dic = packet.create_request_dic();
            {
                _json_dic.Add("_avatar_id", _request._avatar_id);
                _json_dic.Add("_team", _request._team);
                _json_dic.Add("_array_idx", _request._array_idx);
            }

            // 서버에 전달하지는 않지만 on_party_avatar_deploy 구현을 위해 synthetically create response.
            _response = new response();
            {
                // The response mirrors the request field for field. A request of avatar "a1", team
                // 0, index 2 yields the same three values in _response.
                _response._avatar_id = _request._avatar_id;
                _response._team = _request._team;
                _response._array_idx = _request._array_idx;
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
