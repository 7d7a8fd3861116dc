/*
 * Fetches recommended buddies with a bare request and parses the reply, a top-level JSON array,
 * into a list of st_buddy_recommend entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_buddy_select_recommended : packet
    {
        public packet_buddy_select_recommended()
            : base("/on_buddy_select_recommended")
        { }

        // response 
        public class response
        {
            public List<st_buddy_recommend> _st_buddy_recommend_list;
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            Dictionary<string, object> _json_dic = packet.create_request_dic();

            string _request_text = MiniJSON.Json.Serialize(_json_dic);
            return new UTF8Encoding().GetBytes(_request_text);
        }

        // read rsp
        public override void read(string _text)
        {
            if (string.IsNullOrEmpty(_text))
            { return; }

            // Unlike the object replies elsewhere, the body here must be a JSON array. Each
            // element is cast to a dictionary below.
            List<object> _list = (List<object>)MiniJSON.Json.Deserialize_custom(_text);

            // Built before the count check, so an empty array leaves a response whose list is
            // null. Null or empty text leaves _response as it was.
            _response = new response();

            if (_list.Count <= 0)
            { return; }

            _response._st_buddy_recommend_list = new List<st_buddy_recommend>();
            foreach (object _obj in _list)
            {
                Dictionary<string, object> _dic = (Dictionary<string, object>)_obj;

                st_buddy_recommend _s = new st_buddy_recommend();
                _s.read(_dic);

                _response._st_buddy_recommend_list.Add(_s);
            }
        }
    }
}
