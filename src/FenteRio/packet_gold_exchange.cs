/*
 * Calls "/on_gold_exchange" with only the common request fields, so there is no request class. The
 * reply is read into a new response: optional mission progress, a player update from "up", an
 * event record from "uvp" and a multiplier from "jpm". An empty or unparsable reply keeps any
 * earlier _response.
 */
namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using MiniJSON;

    public class packet_gold_exchange : packet
    {
		public response _response ;

        public packet_gold_exchange() : base("/on_gold_exchange")
        {
        }

        public override byte[] write()
        {
            var _dic = packet.create_request_dic();

            var _text = Json.Serialize(_dic);

            var _encoding = new UTF8Encoding();
            return _encoding.GetBytes(_text);
        }

        public override void read(string _text)
        {
            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            var _parse_result = Json.Deserialize_custom(_text) as Dictionary<string, object>;

            if ( null == _parse_result || 0 >= _parse_result.Count )
                return;

			// A fresh response is made on each successful read, so nothing carries over from an
			// earlier exchange.
			_response = new response ();

            // The mission object exists only when "mission" is a non-empty list.
            var _parse_list = json_dic_parse.parse_list("mission", _parse_result);
            if (null != _parse_list && 0 < _parse_list.Count)
            {
                _response._st_mission_prog_info = new st_mission_prog_info();
                _response._st_mission_prog_info.read(_parse_list);
            }
			_response._st_player_update = json_dic_parse.parse_st_player_update ("up", _parse_result);
			_response._exchange_st_event_record = json_dic_parse.parse_st_event_record ("uvp", _parse_result);
            // The parse_uint result always replaces the field, including its initial value of 1.
            _response._jackpot_mag = json_dic_parse.parse_uint("jpm", _parse_result);
        }

        public class response
        {
            public st_player_update _st_player_update;
            public st_event_record _exchange_st_event_record;
            public st_mission_prog_info _st_mission_prog_info;
            public uint _jackpot_mag = 1;
        }
    }
}
