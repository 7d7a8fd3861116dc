/*
 * Asks "/on_time_charge_game_coin" to recharge one coin type over time. write() stores the type in
 * a new response, and read() adds the updated count and next charge time to that same object, so
 * write() has to run first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MiniJSON;
using UnityEngine;




namespace FenteRio
{
    public class packet_time_charge_game_coin : packet
    {
        public class request
        {
            
            public String _type;

            public request()
            {
                
            }
        }

        public class response
        {
            public String _type;
            public uint _update_count = 0;
            public DateTime _next_charge_time = DateTime.MinValue;

            public response()
            {
  
            }
        }
        public request _request;
        public response _response;


        public packet_time_charge_game_coin()
            : base("/on_time_charge_game_coin") 
        {
          
        }

        public override byte[] write()
        {
            if (null == _request)
                return null;

            Dictionary<string, object> _dic = packet.create_request_dic();

            _dic.Add("_type", _request._type);

            _response = new response();
            _response._type = _request._type;

            string _text = MiniJSON.Json.Serialize(_dic);

            return new System.Text.UTF8Encoding().GetBytes(_text);
        }

        public override void read(String _text)
        {
            Dictionary<System.String, object> _dic = (Dictionary<System.String, object>)MiniJSON.Json.Deserialize_custom(_text);
            if (null == _dic || 0 >= _dic.Count)
                return;

            // update_count is required. A missing key throws KeyNotFoundException, and a
            // non-numeric value throws FormatException.
            _response._update_count = uint.Parse(_dic["update_count"].ToString());
            // next_charge_time is a date string parsed with DateTime.TryParse. If parsing fails,
            // TryParse sets the field to DateTime.MinValue, the same as its default.
            if (null != _dic["next_charge_time"])
                DateTime.TryParse(_dic["next_charge_time"].ToString(), out _response._next_charge_time);
        }

    }; //end of class
}; //end of namespace
