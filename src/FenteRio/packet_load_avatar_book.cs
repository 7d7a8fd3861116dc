/*
 * Loads the avatar book as a list of avatar index numbers from a reply that is a JSON array rather
 * than an object.
 */
using System.Collections.Generic;
using FenteRio;

namespace FenteRio
{
    public class packet_load_avatar_book : packet
    {
        public class response
        {
            public List<uint> _avatar_index_list;
        }

        public packet_load_avatar_book() : base("/on_load_avatar_book")
        {
        }

        public response _response;

        public override byte[] write()
        {
            var requst_dic = packet.create_request_dic();
            string s_send = MiniJSON.Json.Serialize(requst_dic);
            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            // The cast assumes the top level is an array. Each element is converted with ToString
            // and uint.Parse, so [3, 12] becomes 3 and 12. An empty array leaves
            // _avatar_index_list null on a non-null response.
            var dic = (List<object>)MiniJSON.Json.Deserialize_custom(_text);

            _response = new response();

            if (0 >= dic.Count) { return; }

            UnityEngine.Debug.Log(dic.Count);

            if (0 < dic.Count)
            {
                _response._avatar_index_list = new List<uint>();

                foreach (var d in dic)
                {
                    _response._avatar_index_list.Add(uint.Parse(d.ToString()));
                }
            }
        }
    }
}
