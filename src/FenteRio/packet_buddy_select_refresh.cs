/*
 * Requests a buddy refresh with a version and two optional flags, and parses the reply object into
 * an update flag plus a list of st_buddy_refresh entries. write returns null when _request is
 * unset, and read replaces _response on every non-empty text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_buddy_select_refresh : packet
    {
        public packet_buddy_select_refresh()
            : base("/on_buddy_select_refresh")
        { }

        // request 
        public class request
        {
            public uint _version;
            private st_buddy.e_type _e_type;
            public bool _b_get_hidden_dungeon_score;
            public bool _b_get_hidden_dungeon_req_cnt;
        }
        public request _request;

        // response 
        public class response
        {
            public bool _b_updated_buddy_infos;
            public List<st_buddy_refresh> _st_buddy_refresh_list;
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            if( null == _request )
            { return null; }

            Dictionary<string, object> _json_dic = packet.create_request_dic();
            {
                _json_dic.Add("v", _request._version);

                if (_request._b_get_hidden_dungeon_score)
                { _json_dic.Add("hds", 1); }

                // Each flag adds its key with the value 1 only when true. A request with both
                // flags false carries just "v" plus the base entries from create_request_dic.
                if (_request._b_get_hidden_dungeon_req_cnt)
                { _json_dic.Add("hd_req", 1); }
            }

            string _request_text = MiniJSON.Json.Serialize(_json_dic);
            return new UTF8Encoding().GetBytes(_request_text);
        }

        // read rsp
        public override void read( string _text )
        {
            if( string.IsNullOrEmpty(_text) )
            { return; }

            Dictionary<string, object> _json_dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            // Created before the count check, so an empty reply object yields a response with
            // _b_updated_buddy_infos false and a null list.
            _response = new response();

            if( _json_dic.Count <= 0 )
            { return; }

            // Logs only the number of top-level keys in the reply.
            Debug.Log(_json_dic.Count);

            _response._b_updated_buddy_infos = json_dic_parse.parse_bool("b_upd_info", _json_dic);

            // The list stays null unless "lst" is a non-empty array, and each element must be a
            // JSON object.
            List<object> _list = json_dic_parse.parse_list("lst", _json_dic);
            if (null != _list && 0 < _list.Count)
            {
                _response._st_buddy_refresh_list = new List<st_buddy_refresh>();

                foreach (object _obj in _list)
                {
                    Dictionary<string, object> _dic = (Dictionary<string, object>)_obj;

                    st_buddy_refresh _st_buddy_refresh = new st_buddy_refresh();
                    _st_buddy_refresh.read(_dic);

                    _response._st_buddy_refresh_list.Add(_st_buddy_refresh);
                }
            }
        }
    }
}
