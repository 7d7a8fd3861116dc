/*
 * Reports the experience an avatar gained to "/on_update_game_result". The response is filled from
 * the request inside write(), and read() ignores the reply. _response therefore holds what was
 * sent, not a value confirmed by the server.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;




namespace FenteRio
{
    public class packet_update_game_result : packet
    {
        public class request
        {

            public uint _avatar_acqu_exp;

            public request()
            {
                
            }
        }

        public class response
        {

            public uint _avatar_acqu_exp;
            public response()
            {

               
            }
        }
        public request _request;
        public response _response;

        public packet_update_game_result()
            : base("/on_update_game_result") 
        {
          
        }

        public override byte[] write()
        {
            if (null == _request)
                return null;

            Dictionary<String, object> _dic = packet.create_request_dic();

            _dic.Add("_avatar_acqu_exp", _request._avatar_acqu_exp);

            _response = new response();
            // Copying here makes _response usable as soon as the body is built, before any reply
            // arrives.
            _response._avatar_acqu_exp = _request._avatar_acqu_exp;

            string _text = MiniJSON.Json.Serialize(_dic);

            return new UTF8Encoding().GetBytes(_text);
        }

        public override void read(String _text)
        {
  
        }

    }; //end of class
}; //end of namespace
