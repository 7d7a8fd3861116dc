/*
 * Requests PvP opponents and reads the reply, a JSON array of user objects, into a list of
 * user_info.
 */
using System.Collections.Generic;
using FenteRio;

namespace FenteRio
{
    public class packet_pvp_matching : packet
    {
        public class request
        {
            public int _max_count;
        }

        public class response
        {
            public List<user_info> _matched_user_info_list = new List<user_info>();
        }

        public packet_pvp_matching() : base("/on_pvp_matching")
        {
        }

        public request _request;
        public response _response;

        public override byte[] write()
        {
            var requst_dic = packet.create_request_dic();
            if (null != _request)
            {
                // A limit of zero or less is left out of the request entirely.
                if (0 < _request._max_count)
                {
                    requst_dic.Add("_max_count", _request._max_count);
                }
            }

            string s_send = MiniJSON.Json.Serialize(requst_dic);

            UnityEngine.Debug.Log(s_send);

            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            UnityEngine.Debug.Log(_text);

            // A new response is made on every read, before the empty check. Empty text therefore
            // still gives a response with an empty, non-null list, and repeated reads never
            // accumulate old matches.
            _response = new response();

            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            var dic = (List<object>)MiniJSON.Json.Deserialize_custom(_text);
            foreach (var val in dic)
            {
                // Each array element must be a JSON object, since it is cast to a dictionary
                // before user_info.read.
                var v = (Dictionary<string, object>)val;

                user_info ui = new user_info();
                ui.read(v);

                _response._matched_user_info_list.Add(ui);
            }
        }
    }
}
