/*
 * Calls "/on_stamina_charge" with only the common request fields. It reads a player update from
 * "up" and an event record from "uvp" into a new response.
 */
namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using MiniJSON;

    public class packet_stamina_charge : packet
    {
		public response _response ;

        public packet_stamina_charge() : base("/on_stamina_charge")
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

            // An empty or unparsable reply keeps any earlier _response instead of clearing it.
            if ( null == _parse_result || 0 >= _parse_result.Count )
                return;

			// Each successful read replaces the response, so both fields reflect only the latest
			// reply.
			_response = new response ();
			_response._st_player_update = json_dic_parse.parse_st_player_update ("up", _parse_result);
			_response._charge_st_event_record = json_dic_parse.parse_st_event_record ("uvp", _parse_result);
        }

        public class response
        {
            public st_player_update _st_player_update;
            public st_event_record _charge_st_event_record;
        }
    }
}
