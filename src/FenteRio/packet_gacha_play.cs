/*
 * Plays a gacha draw and turns the reply into either an error message or a cost type, remaining
 * balance, drop type and list of dropped items. write sends the draw id, cost type, cost and
 * balance. read always builds a new _response whose _e_result starts as e_fail and becomes
 * e_succeed only after every field has been parsed.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using ZENVOVIA;
using UnityEngine;
using FenteRio;

namespace FenteRio
{
    public class packet_gacha_play : packet
    {
        public enum e_result
        {
            e_none = 0,
            e_fail,
            e_succeed,
        }

        public class request
        {
            public string _aid;
            public ulong _gacha_id;
            public e_cost_type _e_cost_type;
            public ulong _cost;
            public ulong _balance;
        }

        public class drop_item
        {
            public string _id;
            public ulong _code;
        }

        public class response
        {
            public string _err_code;
            public string _err_msg;
            /// <summary>
            /// Because the default is e_fail, a parse that throws part-way leaves the already
            /// assigned _response reading as a failure.
            /// </summary>
            public packet_gacha_play.e_result _e_result = e_result.e_fail;
            public e_cost_type _e_cost_type;
            public ulong _balance;
            public e_gacha_drop_type _drop_type;
            public List<drop_item> _st_drop_list;
        }

        public packet_gacha_play() : base("/on_gacha_play")
        {
        }

        public request _request;
        public response _response;

        public override byte[] write()
        {
            if (null == _request) { return null; }

            // :: 전송.
            var requst_dic = packet.create_request_dic();
            requst_dic.Add("_aid", _request._aid);
            requst_dic.Add("_gacha_id", _request._gacha_id);
            requst_dic.Add("_cost_type", _request._e_cost_type);
            requst_dic.Add("_cost", _request._cost);
            requst_dic.Add("_balance", _request._balance);

            string s_send = MiniJSON.Json.Serialize(requst_dic);
            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            var dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

            _response = new response();

            // Any "err" key marks the reply as a failure, and its value becomes _err_msg.
            if (dic.ContainsKey("err"))
            {
                _response._e_result = e_result.e_fail;
                _response._err_msg = dic["err"].ToString();
            }
            else
            {
                _response._st_drop_list = new List<drop_item>();

                object val_cost_type;
                if (dic.TryGetValue("cost_type", out val_cost_type))
                {
                    // Enum.Parse accepts either the member name or its numeric text, so "2" or a
                    // name both map to an e_cost_type value; an unknown name throws.
                    _response._e_cost_type = (e_cost_type)System.Enum.Parse(typeof(e_cost_type), val_cost_type.ToString());
                }

                object val_balance;
                if (dic.TryGetValue("balance", out val_balance))
                {
                    _response._balance = ulong.Parse(val_balance.ToString());
                }

                // Drop type and drop list are read with the indexer, so a successful reply must
                // carry both or the read throws.
                _response._drop_type = (e_gacha_drop_type)System.Enum.Parse(typeof(e_gacha_drop_type), dic["drop_type"].ToString());

                var drop_list = (List<object>)dic["drop_list"];
                // The foreach casts every element to a dictionary, so each drop entry must be a
                // JSON object with an "id" and a numeric "code".
                foreach (Dictionary<string, object> item in drop_list)
                {
                    drop_item di = new drop_item();
                    di._id = item["id"].ToString();
                    di._code = ulong.Parse(item["code"].ToString());

                    _response._st_drop_list.Add(di);
                }

                _response._e_result = e_result.e_succeed;
            }
        }
    }
}
