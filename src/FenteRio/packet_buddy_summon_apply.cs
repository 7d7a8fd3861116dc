/*
 * Sends a _summon_aid string to "/on_buddy_summon_apply" and reads back optional mission progress.
 * write creates _response and copies the id into it before sending. read adds to that same object
 * rather than replacing it, so write has to run before read.
 */
namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;
    using MiniJSON;

    public class packet_buddy_summon_apply : packet
    {
		public request _request ;
		public response _response ;

        public packet_buddy_summon_apply() : base("/on_buddy_summon_apply")
        {
        }

        public override byte[] write()
        {
            // Without a request nothing is built, and the previous _response stays in place.
            if (null == _request)
            {
                return null;
            }

            var _dic = packet.create_request_dic();
			_dic.Add("summon_aid", _request._summon_aid);

			// The id reaches the caller only through this copy, because read takes nothing but
			// "mission" from the reply.
			_response = new response();
			_response._summon_aid = _request._summon_aid;

			var _text = Json.Serialize(_dic);
			Debug.Log(_text);

			var _encoding = new UTF8Encoding();
			return _encoding.GetBytes(_text);
        }

        public override void read(string _text)
        {
			Debug.Log(_text);
			if(_text == string.Empty){
				return;
			}

			var _parse_result = Json.Deserialize_custom(_text) as Dictionary<string, object>;
			if (null == _parse_result || 0 >= _parse_result.Count)
			{
				return;
			}

			// A missing or empty "mission" list leaves _st_mission_prog_info null.
			var _parse_list = json_dic_parse.parse_list("mission", _parse_result);
			if(null != _parse_list && 0 < _parse_list.Count){
				_response._st_mission_prog_info = new st_mission_prog_info();
				_response._st_mission_prog_info.read(_parse_list);
			}
        }

        public class request
        {
            public string _summon_aid;
        }

        public class response
        {
            public string _summon_aid;
            public st_mission_prog_info _st_mission_prog_info;
        }
    }
}
