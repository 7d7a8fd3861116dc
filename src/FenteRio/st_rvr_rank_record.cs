/*
 * Reads one rank row with player id, name and rank from a server dictionary; _b_me is never set by
 * read and stays false until other code assigns it.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio
{
    public class st_rvr_rank_record
    {
        public string _player_id;                       // Player ID
        public string _name;                            // 닉네임
        public int _rank;
        public bool _b_me;
        public st_rvr_rank_record()
        {
        }
        public void read(Dictionary<string, object> _dic)
        {
            _player_id = json_dic_parse.parse_str("aid", _dic);
            _name = json_dic_parse.parse_str("name", _dic);
            _rank = json_dic_parse.parse_int("rank", _dic);
        }
    }

}
