/*
 * Asks the server to remove buddies by account id; the response is filled from the request at
 * write time, and read() ignores the reply body.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;




namespace FenteRio
{
    public class packet_buddy_delete : packet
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
            public List<string> _deleted_aid_list;
            public response()
            {

               
            }
        }
        public request _request;
        public response _response;

        public packet_buddy_delete()
            : base("/on_buddy_delete") 
        {
        }

        public override byte[] write()
        {
            if (null == _request)
                return null;

            Dictionary<String, object> _dic = packet.create_request_dic();

            _dic.Add("_aid_list", _request._aid_list);

            // The deleted list comes from the request, not the reply, so _response is ready as
            // soon as write() runs. It refers to the same list object as _request._aid_list.
            _response = new response();
            _response._deleted_aid_list = _request._aid_list;

            string _text = MiniJSON.Json.Serialize(_dic);

            return new UTF8Encoding().GetBytes(_text);
        }

        public override void read(String _text)
        {

        }

    }; //end of class
}; //end of namespace
