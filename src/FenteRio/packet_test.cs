/*
 * A test packet for "/on_test". write() sends "_aid" and "_cmd" on top of the base request
 * dictionary and logs the JSON. read() only logs the reply text and never fills _response.
 */
namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using MiniJSON;
    using UnityEngine;

    /**
     * @brief 세션 맺기 없이 테스트 하기 위한 패킷
     */

    //test | 테스트5
    public class packet_test : packet
    {
        public packet_test.request _request;
        public packet_test.response _response;

        public packet_test() : base("/on_test") {}

        public override byte[] write() {
            // Returns null instead of bytes when no request is set.
            if (null == this._request) {
                return null;
            }

            Dictionary<string, object> dictionary = packet.create_request_dic();
            // Both keys are always added, even when their values are null, unlike the conditional
            // keys in the other packets.
            dictionary.Add("_aid", this._request._aid);
            dictionary.Add("_cmd", this._request._cmd);

            string json_str = Json.Serialize(dictionary);
            Debug.Log(json_str);
            return new UTF8Encoding().GetBytes(json_str);
        }

        public override void read(string _text) {
            Debug.Log(_text);
        }

        public class request
        {
            public string _aid;
            public string _cmd;
        }

        public class response
        {}
    }
}
