/*
 * Looks up buddies by account ids. write() sends the caller's aid and the id list to
 * "/on_select_user_info_by_account_id", and read() turns the JSON array reply into one st_buddy
 * per element.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;




namespace FenteRio
{
    public class packet_select_user_info_by_account_id : packet
    {
        public class request
        {

            public string _aid;
            public List<string> _account_id_list;
            public request()
            {
                
            }
        }

        public class response
        {

            public List<st_buddy> _st_buddy_list;

            public response()
            {

               
            }
        }

        public request _request;
        public response _response;

        public packet_select_user_info_by_account_id()
            : base("/on_select_user_info_by_account_id") 
        {
        }

        public override byte[] write()
        {
            if (null == _request)
                return null;

            Dictionary<String, object> _dic = packet.create_request_dic();
           
            _dic.Add("_aid", _request._aid);
            _dic.Add("_account_id_list", _request._account_id_list);

            string _text = MiniJSON.Json.Serialize(_dic);

            return new UTF8Encoding().GetBytes(_text);
        }

        public override void read(String _text)
        {
            // The reply must be a JSON array of objects, and the cast fails for anything else,
            // such as a single error object.
            List<object> _list = (List<object>)MiniJSON.Json.Deserialize_custom(_text);

            _response = new response();

            // An empty array leaves _st_buddy_list null rather than empty, so users of the
            // response need a null check.
            if (0 >= _list.Count)
            {
                return;
            }
            Debug.Log(_list.Count);
            _response._st_buddy_list = new List<st_buddy>();
            // Buddies are added in the order of the reply array.
            foreach (object _lv in _list)
            {
                Dictionary<System.String, object> _dic = (Dictionary<System.String, object>)_lv;
                st_buddy _st = new st_buddy();
                _st.read(_dic);
                _response._st_buddy_list.Add(_st);
            }
        }

    }; //end of class
}; //end of namespace
