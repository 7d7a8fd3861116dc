/*
 * Sends the list of avatars to combine and reads back the sacrificed ids, the created contents and
 * any mission progress. write serializes _request, and read builds a new _response from the reply
 * without consulting the request.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

namespace FenteRio
{
    public class packet_avatar_mix : packet
    {
        public class request
        {
            public List<string> _avatar_id_sacrifice_list;
        }

        public class response
        {
            public List<string> _avatar_id_sacrifice_list;
            public List<st_content_create> _st_content_create_list;
            public st_mission_prog_info _st_mission_prog_info;
        }

        public packet_avatar_mix() : base("/on_avatar_mix")
        {
        }

        public request _request;
        public response _response;

        public override byte[] write()
        {
            if (null == _request) { return null; }

            // :: 전송.
            var requst_dic = packet.create_request_dic();
            requst_dic.Add("_ids_sacrifice", _request._avatar_id_sacrifice_list);

            string s_send = MiniJSON.Json.Serialize(requst_dic);
            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

            // A null or empty parse result returns before _response is replaced, so a blank reply
            // leaves it unchanged.
            if (null == dic || 0 >= dic.Count) { return; }

            _response = new response();

            Debug.Log(dic.Count);

            _response._avatar_id_sacrifice_list = new List<string>();

            object val_sacrifice;
            // The reply key here keeps its leading underscore. Each element is stored through
            // ToString, so numeric ids become their decimal text.
            if (dic.TryGetValue("_ids_sacrifice", out val_sacrifice))
            {
                var val_sacrifice_ = (List<object>)val_sacrifice;

                foreach (var val in val_sacrifice_)
                {
                    string _id = val.ToString();

                    _response._avatar_id_sacrifice_list.Add(_id);
                }
            }

            // The created contents come straight from the shared parser for the "contents" key,
            // with no local check.
            _response._st_content_create_list = json_dic_parse.parse_st_content_cretae_list("contents", dic);

            var _mission_info_list = json_dic_parse.parse_list("mission", dic);
            if (null != _mission_info_list)
            {
                // Mission progress is attached only when the list has at least one entry.
                if (0 < _mission_info_list.Count)
                {
                    _response._st_mission_prog_info = new st_mission_prog_info();
                    _response._st_mission_prog_info.read(_mission_info_list);
                }
            }
        }
    }
}
