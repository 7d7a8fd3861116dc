/*
 * Picks a party leader by team and array index, sending both and mirroring them into _response,
 * because read does nothing.
 */
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_party_leader_select : packet
    {
        public packet_party_leader_select()
            : base("/on_party_leader_select")
        { }

        // request 
        public class request
        {
            public uint _team;
            public uint _array_idx;
        }
        public request _request;

        // response 
        public class response
        {
            public uint _team;
            public uint _array_idx;
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            // Returns null before serializing when no request is set.
            if (null == _request)
            { return null; }

            Dictionary<string, object> _json_dic = packet.create_request_dic();
            {
                _json_dic.Add("team", _request._team);
                // This packet uses the short keys "team" and "idx", not the underscored field
                // names used by the avatar deploy and removal packets.
                _json_dic.Add("idx", _request._array_idx);
            }

            // on_party_leader_select 구현을 위해 synthetically create response.
            _response = new response();
            {
                // Both values are uint and are copied unchanged, so team 1 index 4 reads back as 1
                // and 4.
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
