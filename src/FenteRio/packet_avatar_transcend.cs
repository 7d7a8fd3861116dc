/*
 * Asks the server to transcend a target avatar, sending the caller's coin balance along with the
 * target id. read parses the reply into a new _response holding the target id, its new transcend
 * step, the player update and mission progress, all through the shared json_dic_parse helpers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

namespace FenteRio
{
    public class packet_avatar_transcend : packet
    {
        public class request
        {
            public string _avatar_id_target;
            public ulong _coin_balance;
        }

        public class response
        {
            public string _avatar_id_target;
            public uint _target_transcend_step;
            public st_player_update _st_player_update;
            public st_mission_prog_info _st_mission_prog_info;
        }

        public packet_avatar_transcend() : base("/on_avatar_transcend")
        {
        }

        public request _request;
        public response _response;

        public override byte[] write()
        {
            if (null == _request) { return null; }

            // :: 전송.
            var requst_dic = packet.create_request_dic();
            requst_dic.Add("_id_target", _request._avatar_id_target);
            // The balance is sent as the unsigned 64-bit number the caller set; nothing here
            // checks it against any cost.
            requst_dic.Add("_coin_balance", _request._coin_balance);

            string s_send = MiniJSON.Json.Serialize(requst_dic);
            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

            // A null or empty reply returns before a response is created, leaving _response as it
            // was.
            if (null == dic || 0 >= dic.Count) { return; }

            _response = new response();

            Debug.Log(dic.Count);

            _response._avatar_id_target = json_dic_parse.parse_str("id_target", dic);
            _response._target_transcend_step = json_dic_parse.parse_uint("transcend_step", dic);

            _response._st_player_update = json_dic_parse.parse_st_player_update("updated_player", dic);

            var _mission_info_list = json_dic_parse.parse_list("mission", dic);
            if (null != _mission_info_list)
            {
                // Mission progress is created only for a non-empty list and stays null otherwise.
                if (0 < _mission_info_list.Count)
                {
                    _response._st_mission_prog_info = new st_mission_prog_info();
                    _response._st_mission_prog_info.read(_mission_info_list);
                }
            }
        }
    }
}
