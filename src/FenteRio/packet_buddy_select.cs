/*
 * Requests buddy data with a version and an optional flag, then parses the reply object into one
 * flat buddy list plus optional summon and honor gift record lists. write needs _request set, and
 * read replaces _response whole each time it gets a non-empty object. Buddies from four reply
 * arrays are merged into _st_buddy_list, and each is tagged with the st_buddy.e_type that matches
 * the array it came from.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_buddy_select : packet
    {
        public packet_buddy_select()
            : base("/on_buddy_select")
        { }

        // request 
        public class request
        {
            /// <summary>
            /// Sent as "v"; read parses the reply's "v" into _response._version.
            /// </summary>
            public uint _version;
            /// <summary>
            /// Only a true value adds anything to the request, as "hds": 1; when false the key is
            /// absent.
            /// </summary>
            public bool _b_get_hidden_dungeon_score;
        }
        public request _request;

        // response 
        public class response
        {
            public uint _version;
            /// <summary>
            /// Never null after a read that gets past the empty checks, though it may be empty. It
            /// holds sns, ingame, accept_wait and invite entries, in that order.
            /// </summary>
            public List<st_buddy> _st_buddy_list;
            /// <summary>
            /// Stays null when the reply has no non-empty "summon_recs" array. The honor gift list
            /// below follows the same rule for "honor_gift_recs".
            /// </summary>
            public List<st_buddy_summon_record> _st_buddy_summon_rec_list;
            public List<st_buddy_honor_gift_record> _st_buddy_honor_gift_rec_list;
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            Dictionary<string, object> _json_dic = packet.create_request_dic();
            {
                _json_dic.Add("v", _request._version);

                if( _request._b_get_hidden_dungeon_score )
                { _json_dic.Add("hds", 1); }
            }

            string _request_text = MiniJSON.Json.Serialize(_json_dic);
            return new UTF8Encoding().GetBytes(_request_text);
        }

        // read rsp
        public override void read(string _text)
        {
            // Null or empty text returns before _response is touched, so any previous response
            // stays in place.
            if (string.IsNullOrEmpty(_text))
            { return; }

            // The cast needs a JSON object at the top level. An empty object also returns early
            // without creating a response.
            Dictionary<string, object> _json_dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            {
                if (null == _json_dic || _json_dic.Count <= 0)
                { return; }
            }

            _response = new response();
            _response._version = json_dic_parse.parse_uint("v", _json_dic);
            // Created up front so callers get an empty list, not null, when none of the four buddy
            // arrays has entries.
            _response._st_buddy_list = new List<st_buddy>();


            {
                // Each of the four blocks reads one array and appends to the same list. For
                // {"sns":[a,b],"invite":[c]}, the result is a and b tagged e_sns, followed by c
                // tagged e_invite.
                List<object> _list = json_dic_parse.parse_list("sns", _json_dic);
                if (null != _list && 0 < _list.Count)
                {
                    foreach (object _obj in _list)
                    {
                        // The cast needs every array element to be a JSON object.
                        Dictionary<string, object> _dic = (Dictionary<string, object>)_obj;

                        st_buddy _st_buddy = new st_buddy();
                        // The tag comes from the key the array was found under, and is set before
                        // st_buddy.read parses the entry's fields.
                        _st_buddy._e_type = st_buddy.e_type.e_sns;
                        _st_buddy.read(_dic);

                        _response._st_buddy_list.Add(_st_buddy);
                    }
                }
            }

            {
                List<object> _list = json_dic_parse.parse_list("ingame", _json_dic);
                if (null != _list && 0 < _list.Count)
                {
                    foreach (object _obj in _list)
                    {
                        Dictionary<string, object> _dic = (Dictionary<string, object>)_obj;

                        st_buddy _st_buddy = new st_buddy();
                        _st_buddy._e_type = st_buddy.e_type.e_ingame;
                        _st_buddy.read(_dic);

                        _response._st_buddy_list.Add(_st_buddy);
                    }
                }
            }

            {
                List<object> _list = json_dic_parse.parse_list("accept_wait", _json_dic);
                if (null != _list && 0 < _list.Count)
                {
                    foreach (object _obj in _list)
                    {
                        Dictionary<string, object> _dic = (Dictionary<string, object>)_obj;

                        st_buddy _st_buddy = new st_buddy();
                        _st_buddy._e_type = st_buddy.e_type.e_accept_wait;
                        _st_buddy.read(_dic);

                        _response._st_buddy_list.Add(_st_buddy);
                    }
                }
            }

            {
                List<object> _list = json_dic_parse.parse_list("invite", _json_dic);
                if (null != _list && 0 < _list.Count)
                {
                    foreach (object _obj in _list)
                    {
                        Dictionary<string, object> _dic = (Dictionary<string, object>)_obj;

                        st_buddy _st_buddy = new st_buddy();
                        _st_buddy._e_type = st_buddy.e_type.e_invite;
                        _st_buddy.read(_dic);

                        _response._st_buddy_list.Add(_st_buddy);
                    }
                }
            }
            {
                List<object> _list = json_dic_parse.parse_list("summon_recs", _json_dic);
                if (null != _list && 0 < _list.Count)
                {
                    // Allocated only once a non-empty array is found, unlike _st_buddy_list.
                    _response._st_buddy_summon_rec_list = new List<st_buddy_summon_record>();

                    foreach (object _obj in _list)
                    {
                        Dictionary<string, object> _dic = (Dictionary<string, object>)_obj;

                        st_buddy_summon_record _st_summon_rec = new st_buddy_summon_record();
                        _st_summon_rec.read(_dic);

                        _response._st_buddy_summon_rec_list.Add(_st_summon_rec);
                    }
                }
            }
            {
                List<object> _list = json_dic_parse.parse_list("honor_gift_recs", _json_dic);
                if (null != _list && 0 < _list.Count)
                {
                    _response._st_buddy_honor_gift_rec_list = new List<st_buddy_honor_gift_record>();

                    foreach (object _obj in _list)
                    {
                        Dictionary<string, object> _dic = (Dictionary<string, object>)_obj;

                        st_buddy_honor_gift_record _honor_gift_rec = new st_buddy_honor_gift_record();
                        _honor_gift_rec.read(_dic);

                        _response._st_buddy_honor_gift_rec_list.Add(_honor_gift_rec);
                    }
                }
            }
        }
    }
}
