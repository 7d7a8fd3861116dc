/*
 * Sends a team number and a new name to "/on_party_name_change". The reply body is ignored.
 * _response is filled in write from the request, so after the call it mirrors what was asked for.
 */
namespace FenteRio
{
    using System.Text;
    using UnityEngine;
    using MiniJSON;

    public class packet_party_name_change : packet
    {
        public request _request;
        public response _response;

        public packet_party_name_change() : base("/on_party_name_change")
        {
        }

        public override byte[] write()
        {
            var _dic = packet.create_request_dic();
            _dic.Add("team", _request._team);
            _dic.Add("name", _request._name);
            
			// Built before sending, so the response holds the requested values whatever the server
			// replies.
			_response = new response ();
			_response._team = _request._team;
			_response._name = _request._name;

            var _text = Json.Serialize(_dic);
            Debug.Log(_text);

            var _encoding = new UTF8Encoding();
            return _encoding.GetBytes(_text);
        }

        /// <summary>
        /// No reply data is parsed; every response field comes from write.
        /// </summary>
        public override void read(string _text)
        {           
        }

        public class request
        {
            public uint _team;
            public string _name;
        }

        public class response
        {
            public uint _team;
            public string _name;
        }

    }
}
