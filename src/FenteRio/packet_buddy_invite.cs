/*
 * Sends invitation ids to "/on_buddy_invite". write() creates the response and copies the id list
 * into it, and read() only adds the server's "msg" text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;




namespace FenteRio
{
    public class packet_buddy_invite : packet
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
            public List<string> _aid_list;
            public string _msg;
            public response()
            {

               
            }
        }
        public request _request;
        public response _response;

        public packet_buddy_invite()
            : base("/on_buddy_invite") 
        {
        }

        public override byte[] write()
        {
            if (null == _request)
                return null;

            Dictionary<String, object> _dic = packet.create_request_dic();

            _dic.Add("_aid_list", _request._aid_list);

            // The response is created here rather than in read(), so read() relies on write()
            // having run first on this packet.
            _response = new response();
            _response._aid_list = _request._aid_list;

            string _text = MiniJSON.Json.Serialize(_dic);

            return new UTF8Encoding().GetBytes(_text);
        }

        public override void read(String _text)
        {
            // Empty text or an empty JSON object leaves _msg null.
            if (String.IsNullOrEmpty(_text))
                return;

            Dictionary<String, object> _dic = (Dictionary<String, object>)MiniJSON.Json.Deserialize_custom(_text);

            if (null == _dic || 0 >= _dic.Count)
                return;

            _response._msg = json_dic_parse.parse_str("msg", _dic);
        }

    }; //end of class
}; //end of namespace
