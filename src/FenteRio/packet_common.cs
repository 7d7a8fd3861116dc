/*
 * Holds two small packets. packet_invalid posts a test number to "/on_invalid" and ignores the
 * reply. packet_user_info sends an id with two numeric fields and reads the user profile back from
 * a JSON array by position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio
{
    public class packet_invalid : packet
    {
        public class request
        {
            public int _test_num = 0;
        }

        public class response
        {

        }
        public request _request;
        public response _response;

        public packet_invalid()
            : base("/on_invalid")
        {
            
        }

        public override byte[] write()
        {
            if (null == _request)
                return null;

            Dictionary<String, object> _dic = packet.create_request_dic();
            // Sent under the key "_test", with a default of 0.
            _dic.Add("_test", _request._test_num);

            string _text = MiniJSON.Json.Serialize(_dic);
            return new UTF8Encoding().GetBytes(_text);
        }

        public override void read(String _text)
        {
        }
    };




    public class packet_user_info : packet
    {
        public class request
        {
            public string _kakao_id;
            public int _num;
            public float _f_num;

        }

        public class response
        {
            public string _aid;
            public string _name;
            public int _grade;
            public int _level;
            public int _point;
        }
        public request _request;
        public response _response;

        public packet_user_info()
            : base("/on_user_info_req") 
        {

        }

        public override byte[] write()
        {
            if (null == _request)
                return null;

            Dictionary<String, object> _dic = packet.create_request_dic();

            _dic.Add("_kakao_id", _request._kakao_id);
            _dic.Add("_num", _request._num);
            _dic.Add("_f_num", _request._f_num);


            string _text = MiniJSON.Json.Serialize(_dic);

            Debug.Log(_text);
            return new UTF8Encoding().GetBytes(_text);
        }

        /// <summary>
        /// The reply must be a JSON array of at least five entries in the order aid, name, grade,
        /// level, point. Slots 0 and 1 must be strings. Unboxing slots 2 to 4 with (int) succeeds
        /// only if the parser stored an int; otherwise an InvalidCastException is thrown.
        /// </summary>
        public override void read(String _text)
        {
            List<object> _list = (List<object>)MiniJSON.Json.Deserialize_custom(_text);

            _response = new response();

            _response._aid = (System.String)_list[0];
            _response._name = (System.String)_list[1];
            _response._grade = (int)_list[2];
            _response._level = (int)_list[3];
            _response._point = (int)_list[4];
        }

    };
}; //end of namespace FenteRio
