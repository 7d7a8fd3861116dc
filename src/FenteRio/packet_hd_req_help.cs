/*
 * Asks for helpers in a hidden dungeon from chosen guild and friend ids, and reads back which ids
 * were asked and which failed. write() adds "hid", "guild" and "friend" to the base request only
 * when they are set, so an empty id or list sends no key at all. read() checks "err" first: a
 * non-empty error is logged and parsing stops, so the dungeon id stays empty and both lists stay
 * null. The reply lists are copied element by element into string lists, which also stay null when
 * the server sends no list or an empty one.
 */
namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using MiniJSON;
    using UnityEngine;

    //hd_req_help | 조력자 요청
    public class packet_hd_req_help : packet
    {
        public packet_hd_req_help.request _request;
        public packet_hd_req_help.response _response;

        public packet_hd_req_help() : base("/on_hd_req_help") {}

        public override byte[] write() {
            Dictionary<string, object> dictionary = packet.create_request_dic();
            if (string.Empty != this._request._hidden_dungeon_id) {
                dictionary.Add("hid", this._request._hidden_dungeon_id);
            }

            // A null list and an empty list are treated alike: neither adds the "guild" key.
            if (null != this._request._guild_aids && 0 < this._request._guild_aids.Count) {
                dictionary.Add("guild", this._request._guild_aids);
            }

            if (null != this._request._friend_aids && 0 < this._request._friend_aids.Count) {
                dictionary.Add("friend", this._request._friend_aids);
            }

            string json_str = Json.Serialize(dictionary);
            return new UTF8Encoding().GetBytes(json_str);
        }

        public override void read(string _text) {
            this._response = new packet_hd_req_help.response();

            Dictionary<string, object> dicData = (Dictionary<string, object>) Json.Deserialize_custom(_text);
            this._response._error = json_dic_parse.parse_str("err", dicData);

            // Any non-empty error ends parsing here, so callers must check _error before trusting
            // the other response fields.
            if (string.Empty != this._response._error) {
                Debug.LogError("_error:" + this._response._error);
                return;
            }

            this._response._hidden_dungeon_id = json_dic_parse.parse_str("hid", dicData);

            // Each element is stored as its ToString text, whatever type the JSON parser produced
            // for it.
            List<object> help_aids = json_dic_parse.parse_list("help_aids", dicData);
            if (null != help_aids && 0 < help_aids.Count) {
                this._response._help_aids = new List<string>();
                foreach (object help_aid in help_aids) {
                    this._response._help_aids.Add(help_aid.ToString());
                }
            }

            // The reply key "fail" fills _fail_aids; when it is missing or empty the list stays
            // null rather than empty, so callers must null-check it.
            List<object> fail_aids = json_dic_parse.parse_list("fail", dicData);
            if (null != fail_aids && 0 < fail_aids.Count) {
                this._response._fail_aids = new List<string>();
                foreach (object fail_aid in fail_aids) {
                    this._response._fail_aids.Add(fail_aid.ToString());
                }
            }
        }

        public class request
        {
            public string _hidden_dungeon_id = string.Empty;

            public List<string> _guild_aids;

            public List<string> _friend_aids;
        }

        public class response
        {
            public List<string> _help_aids;

            public List<string> _fail_aids;

            public string _error = string.Empty;

            public string _hidden_dungeon_id = string.Empty;
        }
    }
}
