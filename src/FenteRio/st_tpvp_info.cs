/*
 * Holds a player's team pvp rank, win count, remaining plays and three optional times. read fills
 * only the remaining count and the times, so _rank and _win_cnt keep what was set before, for
 * example by st_matched_user_list. copy_from overwrites all six fields from another instance.
 */
using System.Collections.Generic;
using System;

namespace FenteRio
{
    public class st_tpvp_info : IPacket
    {
        public uint _rank;
        public uint _win_cnt;
        public uint _remain_cnt;
        public DateTime? _rwd_tm;        
        public DateTime? _next_play_tm;       
        public DateTime? _cnt_reset_tm;

        public st_tpvp_info()
        {
        }
        public void read( Dictionary<string, object> _dic ){
            _remain_cnt   = json_dic_parse.parse_uint("remain_cnt", _dic);
            _rwd_tm       = json_dic_parse.parse_date_nullable("rwd_tm", _dic);
            _next_play_tm = json_dic_parse.parse_date_nullable("next_play_tm", _dic);
            _cnt_reset_tm = json_dic_parse.parse_date_nullable("cnt_reset_tm", _dic);
        }
        /// <summary>
        /// Every field is a value type or nullable value type, so the copy shares nothing with
        /// p_from afterwards.
        /// </summary>
        public void copy_from( st_tpvp_info p_from ){
            _rank = p_from._rank;
            _win_cnt = p_from._win_cnt;
            _remain_cnt = p_from._remain_cnt;
            _rwd_tm = p_from._rwd_tm;
            _next_play_tm = p_from._next_play_tm;
            _cnt_reset_tm = p_from._cnt_reset_tm;
        }
    }
}
