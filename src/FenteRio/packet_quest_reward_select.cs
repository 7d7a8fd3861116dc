/*
 * Asks the server to select a quest reward and parses the reply into a cost type and amount, the
 * created contents, the chosen index and a player update. The request carries only the base
 * dictionary, and read builds a new response on each call.
 */
using System.Collections.Generic;
using ZENVOVIA;
using UnityEngine;
using FenteRio;

namespace FenteRio
{
    public class packet_quest_reward_select : packet
    {
        public class response
        {
            public e_cost_type _e_cost_type;
            public uint _cost;
            public List<st_content_create> _st_content_create_list;
            public uint _selected_index;
            public st_player_update _st_player_update;
        }

        public packet_quest_reward_select() : base("/on_quest_reward_select")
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
            var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

            _response = new response();
            // The response exists before the count check, so an empty JSON object yields one with
            // default fields.
            if (0 >= dic.Count) { return; }

            Debug.Log(dic.Count);

            string e_cost_type_str = json_dic_parse.parse_str("cost_type", dic);
            // The cost type is parsed only when the string has text, so a missing value leaves the
            // enum at its default rather than making Enum.Parse throw.
            if (!string.IsNullOrEmpty(e_cost_type_str))
            {
                _response._e_cost_type = (e_cost_type)System.Enum.Parse(typeof(e_cost_type), e_cost_type_str);
            }

            // :: 코스트.
            _response._cost = json_dic_parse.parse_uint("cost", dic);

            // :: 컨텐츠 생성.
            _response._st_content_create_list = json_dic_parse.parse_st_content_cretae_list("contents", dic);

            // :: selected_index.
            _response._selected_index = json_dic_parse.parse_uint("selected_index", dic);

            // :: player update.
            _response._st_player_update = json_dic_parse.parse_st_player_update("updated_player_info", dic);
        }
    }
}
