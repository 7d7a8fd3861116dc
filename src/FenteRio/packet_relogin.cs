/*
 * Re-authenticates at "/on_relogin" with the account id, app platform, market type, bundle
 * version, server open time and buddy version, and reads back a token. write needs _request set.
 * read creates a new response for every non-empty reply.
 */
namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using MiniJSON;

    public class packet_relogin : packet
    {
        public request _request;
        public response _response;

        public packet_relogin() : base("/on_relogin")
        {
        }
        
        public override byte[] write()
        {
            if (null == _request)
            {
                return null;
            }

            var _dic = packet.create_request_dic();
            // _market_type goes out as "mt" and _buddy_version as "bv". The other keys keep their
            // leading underscore.
            _dic.Add("_aid", _request._aid);
            _dic.Add("_app_platform", _request._app_platform);
            _dic.Add("mt", _request._market_type);
            _dic.Add("_bundle_ver", _request._bundle_ver);
            _dic.Add("_server_open_unxs", _request._server_open_unxs);
            _dic.Add("bv", _request._buddy_version);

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

            _response = new response();
            // The token is whatever parse_str returns for "token", with no check for absence.
            _response._token = json_dic_parse.parse_str("token", _parse_result);
        }

        public class request
        {
            public string _aid;
            public uint _app_platform;
            public uint _market_type;
            public string _bundle_ver;
            public uint _server_open_unxs;
            public uint _buddy_version;
        }

        public class response
        {
            public string _token;
        }
    }
}
