/*
 * Asks "/on_pvp2_info" for the player's PvP rank and, when requested, party info and a list of
 * opponents. The reply is read into a new response. The rank decides what else is parsed: below 0
 * nothing rank-specific, 0 marks the player as not joined, and above 0 the party, info and
 * new-history flag are read.
 */
namespace FenteRio
{
    using System.Collections.Generic;
    using System.Text;
    using MiniJSON;

    public class packet_pvp2_info : packet
    {
        public request _request;
        public response _response;

        public packet_pvp2_info()
            : base("/on_pvp2_info")
        {
        }

        public override byte[] write()
        {
            var _dic = packet.create_request_dic();
            // Each flag adds its key with value 1 only when set; an unset flag sends nothing.
            if (_request._b_party_info_request)
            {
                _dic.Add("party", 1);
            }
            if (_request._b_opp_list_request)
            {
                _dic.Add("opp", 1);
            }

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

            if (null == _parse_result || 0 >= _parse_result.Count)
                return;

            _response = new response();
            // A default of -1 marks a missing rank. In that case _b_not_joined stays null and
            // neither party nor info is read.
            _response._rank = json_dic_parse.parse_int("r", _parse_result, -1);
            _response._changed_rank_value = json_dic_parse.parse_int("gap", _parse_result, 0);
            // Nullable, so an absent percentage stays null instead of becoming 0.
            _response._rank_percentage = json_dic_parse.parse_uint_nullable("pctg", _parse_result);

            // The win count is parsed up front but stored only on _st_pvp2_info when the rank is
            // positive.
            var _win_cnt = json_dic_parse.parse_uint("w", _parse_result, 0);
            if (0 <= _response._rank)
            {
                if (0 == _response._rank)
                {
                    //not joined
                    _response._b_not_joined = true;
                }
                else
                {
                    _response._b_not_joined = false;
                    _response._st_party = json_dic_parse.parse_ipacket<st_party>("party", _parse_result);
                    _response._st_pvp2_info = json_dic_parse.parse_ipacket<st_pvp2_info>("info", _parse_result);
                    // The rank is known to be positive here, so the uint cast keeps its value. It
                    // is stored on the parsed info together with the win count.
                    _response._st_pvp2_info._rank = (uint) _response._rank;
                    _response._st_pvp2_info._win_cnt = _win_cnt;
                    var _new = json_dic_parse.parse_uint("new", _parse_result, 0);
                    // Only "new": 1 sets the flag; any other value or a missing key leaves it
                    // false.
                    _response._b_new_history = (1 == _new);
                }
            }
            var _list = json_dic_parse.parse_list("oppz", _parse_result);
            // Opponents are read whenever "oppz" is a list, even an empty one, whatever the rank.
            if (null != _list)
            {
                _response._opponents = new st_matched_user_list();
                _response._opponents.read(_list);
            }
        }

        public class request
        {
            public bool _b_party_info_request;
            public bool _b_opp_list_request;
        }

        public class response
        {
            public bool? _b_not_joined;
            public st_party _st_party;
            public int _rank;
            public int _changed_rank_value;
            public uint? _rank_percentage;
            public st_pvp2_info _st_pvp2_info;
            public st_matched_user_list _opponents;
            public bool _b_new_history;
        }
    }
}
