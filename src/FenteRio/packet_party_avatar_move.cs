/*
 * Moves an avatar between slots, each given as a team and an array index. It sends both positions
 * and records them in _response, since read discards the server reply.
 */
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_party_avatar_move : packet
    {
        public packet_party_avatar_move()
            : base("/on_party_avatar_move")
        { }

        // request 
        public class request
        {
            /// <summary>
            /// The source slot; _to_team and _to_array_idx give the destination.
            /// </summary>
            public int _from_team;
            public int _from_array_idx;
            public int _to_team;
            public int _to_array_idx;
        }
        public request _request;

        // response 
        public class response
        {
            public int _from_team;
            public int _from_array_idx;
            public int _to_team;
            public int _to_array_idx;
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            // With no request, write returns null and _response keeps its earlier value.
            if (null == _request)
            { return null; }

            Dictionary<string, object> _json_dic = packet.create_request_dic();
            {
                // All four values are sent as plain ints under keys that match the field names.
                _json_dic.Add("_from_team", _request._from_team);
                _json_dic.Add("_from_array_idx", _request._from_array_idx);
                _json_dic.Add("_to_team", _request._to_team);
                _json_dic.Add("_to_array_idx", _request._to_array_idx);
            }

            // 서버에 전달하지는 않지만 on_party_avatar_move 구현을 위해 synthetically create response.
            _response = new response();
            {
                // A move from team 0 index 1 to team 1 index 3 produces a _response with those
                // same four numbers, ready as soon as write returns.
                _response._from_team = _request._from_team;
                _response._from_array_idx = _request._from_array_idx;
                _response._to_team = _request._to_team;
                _response._to_array_idx = _request._to_array_idx;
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
