/*
 * Base for every server request/response pair: each subclass fixes a route in _pid, builds its
 * JSON body in write() and parses the reply in read(). is_readable normalises raw reply text by
 * ref. It removes the one-character prefix or unzips the body, turns known failure markers into
 * _st_error and picks up any mission progress in the reply. create_request_dic seeds each request
 * body with the session token. process_laps measures elapsed time against _request_time as set by
 * the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenteRio
{
    public abstract class packet
    {
        /// <summary>
        /// Route path of the request, fixed by each subclass constructor, for example "/on_login".
        /// </summary>
        public String _pid;
        public String _arg;

        /// <summary>
        /// Filled by is_readable when a reply carries a failure marker; otherwise it stays null.
        /// </summary>
        public st_error _st_error;
        public st_mission_prog_info _st_mission_prog_info;

        public DateTime _request_time;

        public packet(String _pid)
        {
            this._pid = _pid;
        }

        public abstract byte[] write();
        public abstract void read(String _text);

        public double process_laps
        {
            get
            {
                // Whole milliseconds since _request_time with the fraction dropped: 1234.7 ms
                // elapsed gives 1234.
                return System.Math.Truncate((DateTime.Now - _request_time).TotalMilliseconds);
            }
        }

        public st_error get_error()
        {
            if (null != _st_error)
                return _st_error;

            return null;
        }

        /// <summary>
        /// Returns false when the reply is a failure and leaves the reason in _st_error. Null or
        /// empty text counts as readable and is left untouched.
        /// </summary>
        public bool is_readable(ref string _text)
        {
            if (string.IsNullOrEmpty(_text) || 0 >= _text.Length)
                return true;

            // A leading '1' marks a zlib-compressed body and '0' a plain one, and the marker is
            // removed in both cases. Any other first character leaves the text as it is.
            switch (_text[0])
            {
                case '1':
                    {
                        string _buf = zlib.parse_and_unzip(_text.Substring(1));
                        // An empty unzip result is reported as a local failure instead of being
                        // passed on.
                        if (string.Empty == _buf)
                        {
                            _st_error = new st_error();
                            _st_error._err = "local_system_fail";
                            _st_error._msg = "unzip fail";
                            return false;
                        }

                        _text = _buf;
                    }
                    break;
                case '0':
                    // For example "0{...}" becomes "{...}".
                    _text = _text.Substring(1);
                    break;
            }

            // These are plain substring tests in this order, so a body containing both
            // "system_fail" and "mission" is reported as an error and its mission data is skipped.
            if (_text.Contains("system_fail"))
            {
                System.Collections.Generic.Dictionary<string, object> _dic = (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

                _st_error = new st_error();
                _st_error._err = json_dic_parse.parse_str("err", _dic);
                _st_error._msg = json_dic_parse.parse_str("msg", _dic);
                return false;
            }
            else if (_text.Contains("db_io_fail"))
            {
                _st_error = new st_error();
                _st_error._err = "db_io_fail";
                // The whole reply text is kept as the message because it is not parsed.
                _st_error._msg = _text;
                return false;
            }
            else if (_text.Contains("mission"))
            {
                System.Collections.Generic.Dictionary<string, object> _dic = (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);

                System.Collections.Generic.List<object> _list = json_dic_parse.parse_list("mission", _dic);
                if (null != _list && 0 < _list.Count)
                {
                    _st_mission_prog_info = new st_mission_prog_info();
                    _st_mission_prog_info.read(_list);
                }
            }
            return true;
        }

        /// <summary>
        /// Every write() starts from this dictionary, so the session token is sent with each
        /// request when one exists. A null or empty token adds no key.
        /// </summary>
        public static Dictionary<string, object> create_request_dic()
        {
            Dictionary<string, object> _dic = new Dictionary<string, object>();
            System.String _token = web.singleton.get_token();
            if (string.IsNullOrEmpty(_token) == false)
            {
                _dic.Add("token", web.singleton.get_token());
            }
            return _dic;
        }
    };
};
