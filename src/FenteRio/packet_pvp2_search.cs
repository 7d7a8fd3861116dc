/*
 * Asks "/on_pvp2_search" for opponents, sending only the common request fields, and reads the
 * reply, a JSON array, into a st_matched_user_list.
 */
namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using MiniJSON;

    public class packet_pvp2_search : packet
    {
        public request _request;
        public response _response;

        public packet_pvp2_search()
            : base("/on_pvp2_search")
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
            // Created before the empty check, so an empty reply still leaves a response whose
            // _opponents is null.
            _response = new response();
            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            var _parse_result = Json.Deserialize_custom(_text) as List<object>;

            _response._opponents = new st_matched_user_list();
            // The cast result is passed on as is, so a reply that is not an array reaches
            // st_matched_user_list.read as null.
            _response._opponents.read(_parse_result);
        }

        public class request
        {
        }

        public class response
        {
            public st_matched_user_list _opponents;
        }
    }
}
