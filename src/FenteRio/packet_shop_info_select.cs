/*
 * Fetches shop base info for a version string. The reply text is passed through
 * zlib.parse_and_unzip, and the resulting string is kept unchanged in the response.
 */
using FenteRio;

namespace FenteRio
{
    public class packet_shop_info_select : packet
    {
        public class request
        {
            public string _version;
        }

        public class response
        {
            public string _shop_basis_info_json_str;
        }

        public packet_shop_info_select() : base("/on_shop_info_select")
        {
        }

        public request _request;
        public response _response;

        public override byte[] write()
        {
            if (null == _request) { return null; }

            // :: 전송.
            var requst_dic = packet.create_request_dic();
            requst_dic.Add("_version", _request._version);

            string s_send = MiniJSON.Json.Serialize(requst_dic);
            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
            // Empty text returns before a response is made, so _response stays null or keeps its
            // earlier value.
            if (string.IsNullOrEmpty(_text)) { return; }

            _response = new response();

            _response._shop_basis_info_json_str = zlib.parse_and_unzip(_text);
        }
    }
}
