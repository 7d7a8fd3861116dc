/*
 * Refreshes known buddies. write() sends the caller's aid and the buddies' aids to
 * "/on_select_user_update_info", and read() maps each object in the returned array to an
 * st_buddy_refresh.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;




namespace FenteRio
{ 
    public class packet_select_user_update_info : packet
    {
        public class request
        {

            public string _aid;
            public List<string> _aid_list;
            public request()
            {
                
            }
        }

        public class response
        {

            public List<st_buddy_refresh> _st_buddy_refresh_list;

            public response()
            {

               
            }
        }

        public request _request;
        public response _response;

        public packet_select_user_update_info()
            : base("/on_select_user_update_info") 
        {
        }

        public override byte[] write()
        {
            if (null == _request)
                return null;

            Dictionary<String, object> _dic = packet.create_request_dic();

            //aid
            _dic.Add("_aid", _request._aid);
            _dic.Add("_aid_list", _request._aid_list);

            string _text = MiniJSON.Json.Serialize(_dic);

            return new UTF8Encoding().GetBytes(_text);
        }

        public override void read(String _text)
        {
            // The reply is cast to a list, so it must be a JSON array, and each element must be an
            // object.
            List<object> _list = (List<object>)MiniJSON.Json.Deserialize_custom(_text);

            _response = new response();

            // For an empty array _st_buddy_refresh_list stays null rather than empty.
            if (0 >= _list.Count)
            {
                return;
            }
            Debug.Log(_list.Count);
            _response._st_buddy_refresh_list = new List<st_buddy_refresh>();
            // The refresh list follows the order of the reply array, which need not match
            // _aid_list.
            foreach (object _lv in _list)
            {
                Dictionary<System.String, object> _dic = (Dictionary<System.String, object>)_lv;
                st_buddy_refresh _st = new st_buddy_refresh();
                _st.read(_dic);
                _response._st_buddy_refresh_list.Add(_st);
            }
        }

    }; //end of class
}; //end of namespace
