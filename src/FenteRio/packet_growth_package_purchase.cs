/*
 * Builds the JSON body for a growth package purchase request and parses the reply into a player
 * update. write() starts from packet.create_request_dic(), adds the receipt, and returns the JSON
 * as UTF-8 bytes. _request must be assigned before write() is called. read() always replaces
 * _response, but leaves its update null when the reply deserializes to null or to an empty
 * dictionary.
 */
namespace FenteRio
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using MiniJSON;

    //growth_package_purchase | 성장 패키지 구매 요청
    public class packet_growth_package_purchase : packet
    {
        public packet_growth_package_purchase.request _request;
        public packet_growth_package_purchase.response _response;

        public packet_growth_package_purchase() : base("/on_growth_package_purchase") {}

        public override byte[] write() {
            Dictionary<string, object> dictionary = packet.create_request_dic();
            // An empty receipt leaves the "receipt" key out of the request instead of sending an
            // empty string.
            if (string.Empty != this._request._receipt) {
                dictionary.Add("receipt", this._request._receipt);
            }
            string json_str = Json.Serialize(dictionary);
            return new UTF8Encoding().GetBytes(json_str);
        }

        public override void read(string _text) {
            this._response = new packet_growth_package_purchase.response();

            Dictionary<string, object> dicData = (Dictionary<string, object>) Json.Deserialize_custom(_text);
            if (null == dicData || dicData.Count <= 0) {
                return;
            }

            // The parser is given the "upi" key together with the whole reply dictionary, unlike
            // the pass ticket packet, which reads its update from the top level.
            this._response._st_player_update = json_dic_parse.parse_st_player_update("upi", dicData);
        }

        public class request
        {
            public string _receipt = string.Empty;
        }

        public class response
        {
            public st_player_update _st_player_update;
        }
    }
}
