/*
 * Sends a logout to "/on_logout" carrying only the session token. The request and response classes
 * hold no data, and read() ignores the reply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;




namespace FenteRio
{
    public class packet_logout : packet
    {
        public class request
        {

            public request()
            {
                
            }
        }

        public class response
        {


            public response()
            {

               
            }
        }
        public request _request;
        public response _response;

        public packet_logout()
            : base("/on_logout") 
        {
          
        }

        /// <summary>
        /// Unlike the other packets, write() does not check _request, so it always produces a body,
        /// which is "{}" when there is no token.
        /// </summary>
        public override byte[] write()
        {
            Dictionary<String, object> _dic = packet.create_request_dic();
            string _text = MiniJSON.Json.Serialize(_dic);

            return new UTF8Encoding().GetBytes(_text);
        }

        public override void read(String _text)
        {
        }

    }; //end of class
}; //end of namespace
