/*
 * Fetches the mission list, whose reply is a JSON array of mission objects, each read into an
 * st_mission_info. write creates _response and read appends to its list, so write must come first.
 */
using System.Collections.Generic;
using FenteRio;

namespace FenteRio
{
    public class packet_mission_select : packet
    {
        public class response
        {
            public List<st_mission_info> _mission_info_list;
        }

        public packet_mission_select() : base("/on_mission_select")
        {
        }

        public response _response;

        public override byte[] write()
        {
            var requst_dic = packet.create_request_dic();

            _response = new response();

            string s_send = MiniJSON.Json.Serialize(requst_dic);

            UnityEngine.Debug.Log(s_send);

            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            UnityEngine.Debug.Log(_text);

            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            // The list is created only if absent, so a second read on the same instance without a
            // new write appends to the earlier entries instead of replacing them.
            if (null == _response._mission_info_list)
            {
                _response._mission_info_list = new List<st_mission_info>();
            }

            var dic = (List<object>)MiniJSON.Json.Deserialize_custom(_text);
            foreach (var val in dic)
            {
                var v = (Dictionary<string, object>)val;

                st_mission_info mi = new st_mission_info();
                mi.read(v);

                _response._mission_info_list.Add(mi);
            }
        }
    }
}
