/*
 * Sends a list of account ids to "/on_buddy_accept" and reads back a single buddy record built
 * from the top level of the reply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;




namespace FenteRio
{
    public class packet_buddy_accept : packet
    {
        public class request
        {
            public List<string> _aid_list;
            public request()
            {

            }
        }

        public class response
        {
            public string _msg;

            public List<st_buddy> _added_st_buddy_list;
            public response()
            {

               
            }
        }
        public request _request;
        public response _response;

        public packet_buddy_accept()
            : base("/on_buddy_accept") 
        {
        }

        /// <summary>
        /// Returns null when no request was set. Otherwise it serializes the token dictionary plus
        /// "_aid_list" to UTF-8 JSON.
        /// </summary>
        public override byte[] write()
        {
            if (null == _request)
                return null;

            Dictionary<String, object> _dic = packet.create_request_dic();

            _dic.Add("_aid_list", _request._aid_list);
            
            string _text = MiniJSON.Json.Serialize(_dic);

            return new UTF8Encoding().GetBytes(_text);
        }

        public override void read(String _text)
        {

            // The response is created before the checks, so _response is non-null even for empty
            // text or an empty object; its list then stays null.
            _response = new response();

            if (String.IsNullOrEmpty(_text))
                return;

            Dictionary<String, object> _dic = (Dictionary<String, object>)MiniJSON.Json.Deserialize_custom(_text);

            if (null == _dic || 0 >= _dic.Count)
                return;
            Debug.Log(_dic.Count);

            _response._msg = json_dic_parse.parse_str("msg", _dic);

            // The reply dictionary itself is read as one buddy tagged e_ingame, so on this path
            // the list holds exactly one entry.
            _response._added_st_buddy_list = new List<st_buddy>();

            st_buddy _st_buddy = new st_buddy();
            _st_buddy._e_type = st_buddy.e_type.e_ingame;
            _st_buddy.read(_dic);
            _response._added_st_buddy_list.Add(_st_buddy);
             
        }

    }; //end of class
}; //end of namespace
