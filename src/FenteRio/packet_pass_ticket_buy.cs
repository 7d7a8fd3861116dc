/*
 * Requests the purchase of a number of pass tickets and reads back the resulting player update.
 * write() sends "cnt" only when _count is above zero, so a count of 0 omits the key. read() always
 * replaces _response; for a non-empty reply it fills a new st_player_update from the whole
 * top-level dictionary, and otherwise the update stays null.
 */
namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using MiniJSON;

    //pass_ticket_buy | 패스 대장표 구매
    public class packet_pass_ticket_buy : packet
    {
        public packet_pass_ticket_buy.request _request;
        public packet_pass_ticket_buy.response _response;

        public packet_pass_ticket_buy() : base("/on_pass_ticket_buy") {}

        public override byte[] write() {
            Dictionary<string, object> dictionary = packet.create_request_dic();
            if (0 < this._request._count) {
                dictionary.Add("cnt", this._request._count);
            }

            string json_str = Json.Serialize(dictionary);
            return new UTF8Encoding().GetBytes(json_str);
        }

        public override void read(string _text) {
            this._response = new packet_pass_ticket_buy.response();

            Dictionary<string, object> dicData = (Dictionary<string, object>) Json.Deserialize_custom(_text);

            if (null == dicData || dicData.Count <= 0) {
                return;
            }

            this._response._st_player_update = new st_player_update();
            // The update is read from the reply's top level, not from a nested key as in the
            // growth package packet.
            this._response._st_player_update.read(dicData);
        }

        public class request
        {
            public uint _count;
        }

        public class response
        {
            public st_player_update _st_player_update;
        }
    }
}
