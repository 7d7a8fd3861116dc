/*
 * Requests the mail list with an optional starting mail id and the last read gm id, then parses
 * the reply's "gm" value and "lst" array into st_mail entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_mail_select : packet
    {
        public packet_mail_select()
            : base("/on_mail_select")
        { }

        // request 
        public class request
        {
            public string _aid;
            public string _gt_mail_id;
            public string _last_read_gm_mail_id;
        }
        public request _request;

        // response 
        public class response
        {
            public string _last_read_gm_mail_id;
            public List<st_mail> _st_mail_list;
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            if (null == _request)
            { return null; }

            Dictionary<string, object> _json_dic = packet.create_request_dic();
            {
                _json_dic.Add("_aid", _request._aid);

                // An empty _gt_mail_id leaves "m" out of the request, while "gm" is always sent.
                if (_request._gt_mail_id != string.Empty)
                { _json_dic.Add("m", _request._gt_mail_id); }

                _json_dic.Add("gm", _request._last_read_gm_mail_id);
            }

            string _request_text = MiniJSON.Json.Serialize(_json_dic);
            return new UTF8Encoding().GetBytes(_request_text);
        }

        // read rsp
        public override void read(string _text)
        {
            // The body must be a JSON object. read has no early return for empty text and creates
            // a new response on every call.
            Dictionary<string, object> _json_dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            _response = new response();

            // Read from the reply's "gm" key, the same key the request used for the value it sent.
            _response._last_read_gm_mail_id = json_dic_parse.parse_str("gm", _json_dic);

            List<object> _list = json_dic_parse.parse_list("lst", _json_dic);
            // The mail list stays null unless "lst" holds at least one entry, and each entry must
            // be a JSON object.
            if (null != _list && 0 < _list.Count)
            {
                UnityEngine.Debug.Log(_list.Count);

				_response._st_mail_list = new List<st_mail>();

                foreach (object _obj in _list)
                {
                    Dictionary<string, object> _dic = (Dictionary<string, object>)_obj;

                    st_mail _s = new st_mail();
                    _s.read(_dic);

					_response._st_mail_list.Add(_s);
                }
            }
        }
    }
}
