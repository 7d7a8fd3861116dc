/*
 * Sends a recipient account id to "/on_buddy_honor_gift" and reads back optional mission progress.
 * write creates _response and copies the id into it before sending. read then fills that same
 * object instead of making a new one, so write has to run before read.
 */
namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;
    using MiniJSON;

    public class packet_buddy_honor_gift : packet
    {
		public request _request ;
		public response _response ;

        public packet_buddy_honor_gift() : base("/on_buddy_honor_gift")
        {
        }

        public override byte[] write()
        {
            // With no request, write returns null and leaves _response untouched.
            if (null == _request)
            {
                return null;
            }

            var _dic = packet.create_request_dic();
			_dic.Add("recv_aid", _request._recv_aid);

			// Seeding the response here is how the recipient id reaches the caller, since read
			// takes only mission data from the reply.
			_response = new response();
			_response._recv_aid = _request._recv_aid;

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

			// Mission progress is set only when "mission" is a non-empty list; otherwise the field
			// stays null.
			var _parse_list = json_dic_parse.parse_list("mission", _parse_result);
			if(null != _parse_list && 0 < _parse_list.Count){
				_response._st_mission_prog_info = new st_mission_prog_info();
				_response._st_mission_prog_info.read(_parse_list);
			}
        }

        public class request
        {
            public string _recv_aid;
        }

        public class response
        {
            public string _recv_aid;
            public st_mission_prog_info _st_mission_prog_info;
        }
    }
}
