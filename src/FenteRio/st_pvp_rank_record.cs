/*
 * Holds one past PvP week, read from the snapshot: week number, points, total and buddy rank, and
 * the win, loss and tie counts for that week.
 */
namespace FenteRio
{

public class st_pvp_rank_record
{
    public uint _week;
    public int _pvp_pnt;
    public uint _tot_rank;
    public uint _buddy_rank;
    public uint _win_cnt;
    public uint _lose_cnt;
    public uint _tie_cnt;

    public void read(System.Collections.Generic.Dictionary<string, object> _dic)
    {
        _week = json_dic_parse.parse_uint("week", _dic);
        _pvp_pnt = json_dic_parse.parse_int("pvp_pnt", _dic);
        _tot_rank = json_dic_parse.parse_uint("tot_rank", _dic);
        _buddy_rank = json_dic_parse.parse_uint("buddy_rank", _dic);
        
        _win_cnt = json_dic_parse.parse_uint("win_cnt", _dic);
        _lose_cnt = json_dic_parse.parse_uint("lose_cnt", _dic);
        _tie_cnt = json_dic_parse.parse_uint("tie_cnt", _dic);
    }

}
}
