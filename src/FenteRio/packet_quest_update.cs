/*
 * Sends a quest index with a task JSON string and copies both into _response during write, because
 * read ignores the reply.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace FenteRio
{
    public class packet_quest_update : packet
    {
        public packet_quest_update()
            : base("/on_quest_update")
        { }

        // request 
        public class request
        {
            public string _aid;
            public uint _quest_index;
            public string _task_json;
        }
        public request _request;

        // response 
        public class response
        {
            public uint _quest_index;
            public string _task_json;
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
                // The index goes under "_quest_idx", a key shorter than the field name.
                _json_dic.Add("_quest_idx", _request._quest_index);
                // _task_json is sent as a JSON string value, so the serializer escapes it rather
                // than embedding it as a nested object.
                _json_dic.Add("_task_json", _request._task_json);
            }

			// Built before serialization. A null request returns earlier and leaves any previous
			// response in place.
			_response = new response ();

            {
                _response._quest_index = _request._quest_index;
                _response._task_json = _request._task_json;
            }

            string _request_text = MiniJSON.Json.Serialize(_json_dic);
            return new UTF8Encoding().GetBytes(_request_text);
        }

        // read rsp
        public override void read(string _text)
        {
            // dummy 
            return;
        }
    }
}
