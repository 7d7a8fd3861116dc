/*
 * Sends a command name and its value string to the server, then gathers whatever the reply
 * carries: a single created content, a list of them, a routed response document, a player update,
 * rewards and consumable item changes. write copies the command and values into a new _response,
 * and read adds to that same object, so write must run before read. The raw reply dictionary is
 * also kept in _response._dic for keys not parsed here.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using UnityEngine;
using FenteRio;

namespace FenteRio
{
    public class packet_dev_cmd : packet
    {
        public class request
        {
            public string _cmd;
            public string _values;
        }

        public class response
        {
            public string _cmd;
            public string _values;
            public st_content_create _st_content_create;
            public List<st_content_create> _st_content_create_list;
            public st_player_update _st_player_update;
            public Dictionary<string, object> _dic;
            public List<st_consume_item> _update_st_consume_item_list;
            public string _route_pid = string.Empty;
            public st_reward _st_reward;
            public string _resp_text;
        }

        public packet_dev_cmd() : base("/on_dev_cmd")
        {
        }

        public request _request;
        public response _response;

        public override byte[] write()
        {
            if (null == _request) { return null; }

            // :: 전송.
            var requst_dic = packet.create_request_dic();
            requst_dic.Add("cmd", _request._cmd);
            requst_dic.Add("values", _request._values);

            _response = new response();
            _response._cmd = _request._cmd;
            _response._values = _request._values;

            string s_send = MiniJSON.Json.Serialize(requst_dic);
            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            // Empty text returns before deserializing, leaving the fields set by write in place.
            if (string.IsNullOrEmpty(_text)) { return; }

            var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            if (null == dic || 0 >= dic.Count) { return; }

            if (null == _response._dic) { _response._dic = new Dictionary<string, object>(); }
            _response._dic = dic;

            Debug.Log(dic.Count);

            #region :: content_create
            object val_content_create;
            if (dic.TryGetValue("content_create", out val_content_create))
            {
                var gr = (List<object>)val_content_create;
                if (0 < gr.Count)
                {
                    // Each entry replaces the previous one, so only the last survives in
                    // _st_content_create; a list of three dictionaries ends up holding the third.
                    foreach (var gr_d in gr)
                    {
                        _response._st_content_create = new st_content_create();
                        _response._st_content_create.read((Dictionary<string, object>)gr_d);
                    }
                }
            }
            #endregion

            #region :: content_create_list
            object val_content_create_list;
            if (dic.TryGetValue("content_create_list", out val_content_create_list))
            {
                var gr = (List<object>)val_content_create_list;
                if (0 < gr.Count)
                {
                    // The list is allocated only when there are entries, so an absent or empty
                    // array leaves _st_content_create_list null.
                    _response._st_content_create_list = new List<st_content_create>();

                    foreach (var gr_d in gr)
                    {
                        var gr_d_dic = (Dictionary<string, object>)gr_d;

                        st_content_create create = new st_content_create();
                        create.read(gr_d_dic);

                        _response._st_content_create_list.Add(create);
                    }
                }
            }
            #endregion

            #region :: route
            object val_route_pid;
            if (dic.TryGetValue("route_pid", out val_route_pid))
            {
                // :: route 리스폰스 파일.
                _response._route_pid = val_route_pid.ToString();

                object val_res;
                // The _doc value, already parsed into objects, is serialized back into JSON text
                // and stored in _resp_text beside the route id. When _doc is absent, only an error
                // is logged and _resp_text stays null.
                if (dic.TryGetValue("_doc", out val_res))
                {
                    _response._resp_text = MiniJSON.Json.Serialize(val_res);
                }
                else
                {
                    Debug.LogError("packet_dev_cmd - \"_doc\" is missing");
                }
            }
            #endregion

            #region :: update_player
            object val_update_player;
            if (dic.TryGetValue("update_player", out val_update_player))
            {
                // :: 업데이트 player.
                _response._st_player_update = new st_player_update();
                // The update_player value is cast straight to a dictionary, so it must be a JSON
                // object rather than an array or scalar.
                _response._st_player_update.read((Dictionary<string, object>)val_update_player);
            }
            #endregion

            var st_reward = json_dic_parse.parse_st_reward("rewards", dic);
            var update_st_consume_item_list = json_dic_parse.parse_st_consume_item_list("ucii", dic);

            // Rewards and consumable item updates are assigned whether or not their keys exist,
            // taking whatever the shared parsers return.
            _response._update_st_consume_item_list = update_st_consume_item_list;
            _response._st_reward = st_reward;
        }
    }
}
