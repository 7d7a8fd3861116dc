/*
 * Uploads a hash code and a list of account ids to the upsert endpoint. The reply is ignored: read
 * does nothing and the response type has no fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_buddy_upsert_sns : packet
    {
        public packet_buddy_upsert_sns()
            : base("/on_buddy_upsert_sns")
        { }

        // request 
        public class request
        {
            public int _hash_code;
            /// <summary>
            /// Serialized as a JSON array under "acc_ids", while the hash code goes under
            /// "hash_code". Both key names differ from the field names.
            /// </summary>
            public List<string> _account_id_list;
        }
        public request _request;

        // response 
        public class response
        {
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            // Without a request, write returns null and nothing is serialized.
            if (null == _request)
            { return null; }

            Dictionary<string, object> _json_dic = packet.create_request_dic();
            {
                _json_dic.Add("hash_code", _request._hash_code);        // XXX : [upsert에 있어서는]key 이름 주의 
                _json_dic.Add("acc_ids", _request._account_id_list);    // XXX : [upsert에 있어서는]key 이름 주의 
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
