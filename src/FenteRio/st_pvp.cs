/*
 * Holds a player's PvP points, win, loss and tie counts and past weekly rank records read from the
 * server, and folds each match result back into the points and counts.
 */
using System.Collections.Generic;

namespace FenteRio
{

public class st_pvp
{
    /// <summary>
    /// 1000 only until read, which overwrites it from "pvp_pnt".
    /// </summary>
    public int _pvp_pnt = 1000;
    /// <summary>
    /// read and sync_st_pvp_calc_result leave this untouched.
    /// </summary>
    public int _rank;
    public uint _win_cnt;
    public uint _lose_cnt;
    public uint _tie_cnt;
    public List<st_pvp_rank_record> _st_pvp_rank_record_list;

    public void read(Dictionary<string, object> _dic)
    {
        _pvp_pnt = json_dic_parse.parse_int("pvp_pnt", _dic);

        _win_cnt = json_dic_parse.parse_uint("win_cnt", _dic);
        _lose_cnt = json_dic_parse.parse_uint("lose_cnt", _dic);
        _tie_cnt = json_dic_parse.parse_uint("tie_cnt", _dic);

        List<object> _rank_record_list = json_dic_parse.parse_list("rank_record", _dic);
        if (_rank_record_list != null && 0 < _rank_record_list.Count)
        {
            _st_pvp_rank_record_list = new List<st_pvp_rank_record>();

            foreach (Dictionary<string, object> _rank_record_dic in _rank_record_list)
            {
                st_pvp_rank_record _rank_record = new st_pvp_rank_record();
                _rank_record.read(_rank_record_dic);
                _st_pvp_rank_record_list.Add(_rank_record);
            }
        }
    }

    /// <summary>
    /// Increments the counter for the match outcome, then sets points to the result's base points
    /// plus its increment, not to the current points plus the increment. Example: base 1000 and
    /// increment -15 give 985.
    /// </summary>
    public void sync_st_pvp_calc_result(st_pvp_calc_result _st_pvp_calc_result)
    {
        switch(_st_pvp_calc_result._result)
        {
            case e_pvp_result.e_win: _win_cnt++; break;
            case e_pvp_result.e_lose: _lose_cnt++; break;
            case e_pvp_result.e_tie: _tie_cnt++; break;
        }

        _pvp_pnt = _st_pvp_calc_result._pvp_pnt + _st_pvp_calc_result._inc_pnt;
    }
}
}
