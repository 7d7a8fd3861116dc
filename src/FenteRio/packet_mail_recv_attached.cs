/*
 * Claims a mail's attachments by id and parses the reply object into the mail id, a gacha flag, an
 * optional player update, a content creation list and mission progress. read builds a fresh
 * response on each call before parsing. Each optional part stays null when its key is absent or
 * its value is empty.
 */
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_mail_recv_attached : packet
    {
        public packet_mail_recv_attached()
            : base("/on_mail_recv_attached")
        { }

        // request 
        public class request
        {
            public string _aid;
            public string _mail_id;
        }
        public request _request;

        // response 
        public class response
        {
            public string _mail_id;
            public bool _is_gacha;
            public List<st_content_create> _st_content_create_list;
            public st_player_update _st_player_update;
            public st_mission_prog_info _st_mission_prog_info;
        }
        public response _response;

        // write req
        public override byte[] write()
        {
            if (null == _request)
            { return null; }

            Dictionary<string, object> _json_dic = packet.create_request_dic();
            {
                _json_dic.Add("_aid", _request._aid);
                _json_dic.Add("_mail_id", _request._mail_id);
            }

            string _request_text = MiniJSON.Json.Serialize(_json_dic);
            return new UTF8Encoding().GetBytes(_request_text);
        }

        // read rsp
        public override void read(string _text)
        {
            _response = new response();

            // The cast needs the body to be a JSON object. An absent key is tolerated, because
            // every lookup below goes through TryGetValue or json_dic_parse.
            Dictionary<string, object> _json_dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            {
                object _mail_id;
                if (_json_dic.TryGetValue("mail_id", out _mail_id))
                { _response._mail_id = _mail_id.ToString(); }

                object _is_gacha;
                if (_json_dic.TryGetValue("is_gacha", out _is_gacha))
                { _response._is_gacha = bool.Parse(_is_gacha.ToString()); }
            }


            object _obj;
            // upi
            if (_json_dic.TryGetValue("upi", out _obj))
            {
                // A "upi" value must be a JSON object. An empty one is treated like an absent one
                // and leaves _st_player_update null.
                Dictionary<string, object> _dic = (Dictionary<string, object>)_obj;
                // 뭔가 포함된 적이 있으면 [style로 overriding] 
                if (0 < _dic.Count)
                {
                    _response._st_player_update = new st_player_update();
                    _response._st_player_update.read(_dic);
                }
            }

            List<object> _list = json_dic_parse.parse_list("ccl", _json_dic);
            if (null != _list && 0 < _list.Count)
            {
                _response._st_content_create_list = new List<st_content_create>();

                foreach (object _obj2 in _list)
                {
                    st_content_create _st_reward_content_create = new st_content_create();
                    _st_reward_content_create.read((Dictionary<string, object>)_obj2);

                    _response._st_content_create_list.Add(_st_reward_content_create);
                }
            }

            List<object> _list2 = json_dic_parse.parse_list("mission", _json_dic);
            if (null != _list2 && 0 < _list2.Count)
            {
                _response._st_mission_prog_info = new st_mission_prog_info();
                // The whole "mission" array goes to one st_mission_prog_info, not one object per
                // element.
                _response._st_mission_prog_info.read(_list2);
            }
        }
    }
}
