/*
 * Spends game coin to enter a quest or a hidden dungeon through "/on_consume_game_coin". write()
 * sends only the ids that are set and pre-fills the response with them, and read() adds the
 * server's verdict to that same object. When "enterable" is true, the reply yields the coin type,
 * update count and next charge time. Otherwise the "err" string is mapped to
 * e_consume_gamecoin_error.
 */
using MiniJSON;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;




namespace FenteRio
{
    public class packet_consume_game_coin : packet
    {
        public class request
        {
            /// <summary>
            /// 0 means no quest, and write() then omits the key.
            /// </summary>
            public uint _quest_info_id = 0;
            public System.String _hidden_dungeon_id = null;
            public System.String _hidden_dungeon_uuid = null;
            public request()
            {

            }
        }

        public class response
        {
            public uint _quest_info_id = 0;
            public System.Boolean _b_enterable = false;
            public System.String _type = null;
            public uint _update_count = 0;
            public DateTime _next_charge_time = DateTime.MinValue;

            public System.String _hidden_dungeon_id = null;
            public System.String _hidden_dungeon_uuid = null;
            public e_consume_gamecoin_error _e_consume_gamecoin_error = e_consume_gamecoin_error.e_none;

            public response()
            {


            }
        }
        public request _request;
        public response _response;

        public packet_consume_game_coin()
            : base("/on_consume_game_coin") 
        {
          
        }

        public override byte[] write()
        {
            if (null == _request)
                return null;

            Dictionary<String, object> _dic = packet.create_request_dic();

            // Zero and null act as "not set", so a hidden dungeon request can go without
            // quest_info_id, and a quest request without dungeon ids.
            if (0 != _request._quest_info_id)
                _dic.Add("quest_info_id", _request._quest_info_id);

            
            if (null != _request._hidden_dungeon_id)
                _dic.Add("_hd_id", _request._hidden_dungeon_id);

            if (null != _request._hidden_dungeon_id)
                _dic.Add("_hd_uuid", _request._hidden_dungeon_uuid);

            // read() does not parse these ids, so they are copied here. read() writes into this
            // object and needs write() to have run first.
            _response = new response();
            _response._quest_info_id = _request._quest_info_id;
            _response._hidden_dungeon_id = _request._hidden_dungeon_id;
            _response._hidden_dungeon_uuid = _request._hidden_dungeon_uuid;

            string _text = MiniJSON.Json.Serialize(_dic);

            return new UTF8Encoding().GetBytes(_text);
        }

        public override void read(String _text)
        {
            Dictionary<System.String, object> _dic = (Dictionary<System.String, object>)MiniJSON.Json.Deserialize_custom(_text);

            // An empty object leaves the response at its defaults: not enterable, with e_none as
            // the error.
            if (0 >= _dic.Count)
                return;

            _response._b_enterable = json_dic_parse.parse_bool("enterable", _dic);
            if (_response._b_enterable)
            {
                _response._type = json_dic_parse.parse_str("type", _dic);
                _response._update_count = json_dic_parse.parse_uint("update_count", _dic);
                // MinValue is the response default, so the time is logged only when it differs
                // from that default.
                _response._next_charge_time = json_dic_parse.parse_unix_date("next_charge_time", _dic);
                if(DateTime.MinValue != _response._next_charge_time)
                    Debug.Log(_response._next_charge_time);
                
            }
            else
            {
                // "NotExist" gives e_hd_not_exists, "End" gives e_hd_end and "Expire" gives
                // e_hd_expire; any other value gives e_unknown.
                System.String _err_type = json_dic_parse.parse_str("err", _dic);
                if ("NotExist" == _err_type)
                    _response._e_consume_gamecoin_error = e_consume_gamecoin_error.e_hd_not_exists;
                    
                else if ("End" == _err_type)
                    _response._e_consume_gamecoin_error = e_consume_gamecoin_error.e_hd_end;

                else if ("Expire" == _err_type)
                    _response._e_consume_gamecoin_error = e_consume_gamecoin_error.e_hd_expire;
                    
                else
                    _response._e_consume_gamecoin_error = e_consume_gamecoin_error.e_unknown;
            }
           
        }

    }; //end of class
}; //end of namespace
