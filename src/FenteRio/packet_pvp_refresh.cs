/*
 * Sends a unix-seconds value to the PvP refresh endpoint and decodes the ranking reply. read
 * parses the reply as a JSON object and fills the response from three optional parts: the new
 * rank, a rank record object, and a top-rank table. The table arrives as a compressed string, so
 * it is unzipped and then parsed as JSON a second time. _response is created only when the reply
 * is a non-empty object, so after an empty reply it keeps its previous value.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

namespace FenteRio
{    
    public class packet_pvp_refresh : packet
    {
        public packet_pvp_refresh.request _request;
        public packet_pvp_refresh.response _response;

        public packet_pvp_refresh() : base("/on_pvp_refresh")
        {
        }

        public override byte[] write()
        {
            if (null == _request)
            {
                return null;
            }

            Dictionary<string, object> dic = packet.create_request_dic();
            // The body key is unxs, while the request field holding the value is _unix_sec.
            dic.Add("unxs", _request._unix_sec);

            string strJson = MiniJSON.Json.Serialize(dic);
            Debug.Log(strJson);
            return new System.Text.UTF8Encoding().GetBytes(strJson);
        }

        public override void read(string _text)
        {
            Debug.Log(_text);

            if (string.IsNullOrEmpty(_text))
            {
                return;
            }

            Dictionary<string, object> resultDic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(_text);
            if (null == resultDic || resultDic.Count <= 0)
            {
                return;
            }

            _response = new packet_pvp_refresh.response();

            // -1 is passed as the default to match the response field's initial value, so a reply
            // without new_rank still reads as -1.
            _response._new_rank = json_dic_parse.parse_int("new_rank", resultDic, -1);

            Dictionary<string, object> rank_record_dic = json_dic_parse.parse_dic("rank_record", resultDic);
            if (null != rank_record_dic)
            {
                _response._st_pvp_rank_record = new st_pvp_rank_record();
                _response._st_pvp_rank_record.read(rank_record_dic);
            }

            string top_rank_zipped_str = json_dic_parse.parse_str("top_rank", resultDic);
            // Only a non-empty top_rank string is unzipped, and the unzipped text must also be
            // non-empty before it is parsed.
            if (string.Empty != top_rank_zipped_str)
            {
                string top_rank_str = zlib.parse_and_unzip(top_rank_zipped_str);
                if (string.Empty != top_rank_str)
                {
                    Dictionary<string, object> top_rank_dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(top_rank_str);
                    // Top-rank info is built only when the decoded table has at least one key, so
                    // an empty table leaves _st_pvp_top_rank_info null.
                    if (0 < top_rank_dic.Count)
                    {
                        _response._st_pvp_top_rank_info = new st_pvp_top_rank_info();
                        _response._st_pvp_top_rank_info.read(top_rank_dic);
                    }
                }
            }
        }

        public class request
        {
            public request() { }
            public uint _unix_sec;
        }

        public class response
        {
            public response() { }
            public st_pvp_top_rank_info _st_pvp_top_rank_info;
            public st_pvp_rank_record _st_pvp_rank_record;
            public int _new_rank = -1;
        }
    }
    
}
