/*
 * Claims the reward for one mission index and reads back the mission index, reward time and reward
 * contents. write creates an empty _response that read then fills, so the two must run in that
 * order on one instance.
 */
using System.Collections.Generic;
using FenteRio;

namespace FenteRio
{
    public class packet_mission_get_reward : packet
    {
        public class request
        {
            public uint _mission_index; // :: 미션 index.
        }

        public class response
        {
            public uint _mission_index;  // :: 미션 index.
            public System.DateTime _reward_time; // :: 보상 타임.
            public st_reward _st_reward;
        }

        public packet_mission_get_reward() : base("/on_mission_get_reward")
        {
        }

        public request _request;
        public response _response;

        public override byte[] write()
        {
            if (null == _request) { return null; }

            // :: 전송.
            var requst_dic = packet.create_request_dic();
            // The mission index is sent under the short key _m_id and comes back as m_id.
            requst_dic.Add("_m_id", _request._mission_index);

            _response = new response();

            string s_send = MiniJSON.Json.Serialize(requst_dic);

            UnityEngine.Debug.Log(s_send);

            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

            // Empty text or an empty object returns early, leaving the response from write with
            // default values.
            if (0 >= dic.Count) { return; }

            _response._mission_index = json_dic_parse.parse_uint("m_id", dic);
            _response._reward_time = json_dic_parse.parse_date("rwd_tm", dic);
            _response._st_reward = json_dic_parse.parse_st_reward("reward_info", dic);
        }
    }
}
