/*
 * Builds a level-up request for a target avatar fed by sacrificed avatars, and parses the server's
 * answer into a response object. write turns _request into a JSON dictionary and sends it as UTF-8
 * bytes. read turns the returned JSON text into a new _response, independent of the request.
 * Request keys carry a leading underscore, while the response keys read here do not.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

namespace FenteRio
{
    public class packet_avatar_levelup : packet
    {
        public class request
        {
            public string _avatar_id_target;
            public List<string> _avatar_ids_sacrifice;
            public ulong _target_curr_exp;
        }

        public class response
        {
            public string _avatar_id_target;
            public List<string> _avatar_ids_sacrifice;
            /// <summary>
            /// These four counters default to -1, which marks a value the server did not send,
            /// because read overwrites each one only when its key is present. A reply holding only
            /// "exp": 120 leaves transcend, enchant and soul at -1.
            /// </summary>
            public long _exp = -1;
            public long _transcend_step = -1;
            public long _enchant_step = -1;
            public long _soul = -1;
            public bool _is_lucky;

            public st_mission_prog_info _st_mission_prog_info;
        }

        public packet_avatar_levelup() : base("/on_avatar_levelup")
        {
        }

        public request _request;
        public response _response;

        public override byte[] write()
        {
            // With no request set there is nothing to send, so null is returned instead of a byte
            // array.
            if (null == _request) { return null; }

            // :: 전송.
            var requst_dic = packet.create_request_dic();
            requst_dic.Add("_id_target", _request._avatar_id_target);
            requst_dic.Add("_ids_sacrifice", _request._avatar_ids_sacrifice);
            requst_dic.Add("_curr_exp", _request._target_curr_exp);

            string s_send = MiniJSON.Json.Serialize(requst_dic);
            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

            // An empty reply stops here and leaves _response as it was, so no partial response is
            // built.
            if (0 >= dic.Count) { return; }

            _response = new response();

            Debug.Log(dic.Count);

            // The sacrifice list is created before the lookup, so it is empty rather than null
            // when the reply omits the key.
            _response._avatar_ids_sacrifice = new List<string>();

            // :: ids_sacrifice.
            object val_sacrifice;
            if (dic.TryGetValue("ids_sacrifice", out val_sacrifice))
            {
                var val_sacrifice_ = (List<object>)val_sacrifice;

                foreach (var val in val_sacrifice_)
                {
                    string _id = val.ToString();

                    _response._avatar_ids_sacrifice.Add(_id);
                }
            }

            // The target id is read with the indexer, so unlike the other fields it is required,
            // and a reply without it throws KeyNotFoundException.
            _response._avatar_id_target = dic["id_target"].ToString();

            // :: exp.
            object val_exp;
            if (dic.TryGetValue("exp", out val_exp))
            {
                _response._exp = long.Parse(val_exp.ToString());
            }

            var val_is_lucky = json_dic_parse.parse_int("lucky", dic);
            // Only a parsed value of exactly 1 counts as lucky; 0, 2 or any other number leaves
            // the flag false.
            _response._is_lucky = (1 == val_is_lucky);

            // :: transcend_step.
            object val_transcend_step;
            if (dic.TryGetValue("transcend_step", out val_transcend_step))
            {
                _response._transcend_step = long.Parse(val_transcend_step.ToString());
            }

            // :: enchant_step.
            object val_enchant_step;
            if (dic.TryGetValue("enchant_step", out val_enchant_step))
            {
                _response._enchant_step = long.Parse(val_enchant_step.ToString());
            }

            // :: soul.
            object val_soul;
            if (dic.TryGetValue("soul", out val_soul))
            {
                _response._soul = long.Parse(val_soul.ToString());
            }

            var _mission_info_list = json_dic_parse.parse_list("mission", dic);
            if (null != _mission_info_list)
            {
                // Mission progress is built only for a non-empty list, so _st_mission_prog_info
                // stays null when the reply has no missions.
                if (0 < _mission_info_list.Count) {
                    _response._st_mission_prog_info = new st_mission_prog_info();
                    _response._st_mission_prog_info.read(_mission_info_list);
                }
            }
        }
    }
}
