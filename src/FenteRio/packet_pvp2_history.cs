/*
 * Requests PvP history from "/on_pvp2_history": _count entries, optionally from the entry named by
 * _gt_id. The reply, a JSON array, is read into a list of st_pvp2_history objects.
 */
namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using MiniJSON;

    public class packet_pvp2_history : packet
    {
        public request _request;
        public response _response;

        public packet_pvp2_history()
            : base("/on_pvp2_history")
        {
        }

        public override byte[] write()
        {
            if (null == _request)
            {
                return null;
            }
            
            var _dic = packet.create_request_dic();
            // gt_id is left out only when it equals the empty string. A null _gt_id passes this
            // test and is added.
            if (string.Empty != _request._gt_id)
            {
                _dic.Add("gt_id", _request._gt_id);
            }
            _dic.Add("cnt", _request._count);

            var _text = Json.Serialize(_dic);

            var _encoding = new UTF8Encoding();
            return _encoding.GetBytes(_text);
        }

        public override void read(string _text)
        {
            // This reply is an array rather than an object, hence the cast to List<object>.
            var _parse_result = Json.Deserialize_custom(_text) as List<object>;

            // Created before the checks, so an empty or unparsable reply still gives a response
            // whose _history_list is null.
            _response = new response();

            if (null == _parse_result || 0 >= _parse_result.Count)
                return;
            List<st_pvp2_history> history_list = new List<st_pvp2_history>();
            foreach (var _item in _parse_result)
            {
                // Every element is cast to a dictionary; an element that is not an object throws
                // here.
                var item_dic = (Dictionary<string, object>) _item;
                var _st = new st_pvp2_history();
                _st.read(item_dic);
                history_list.Add(_st);
            }

            _response._history_list = history_list;
        }

        public class request
        {
            public string _gt_id;
            public uint _count;
        }

        public class response
        {
            public List<st_pvp2_history> _history_list;
        }
    }
}
