/*
 * Records for RvR deployment and ranking exchanged with the server as JSON dictionaries. The two
 * deploy types write and read the same keys, so write followed by read restores the position and
 * the team or avatar id. The rank types are only read, and nest accumulated data under "accum".
 */
using System.Collections.Generic;
using FenteRio;

namespace FenteRio
{

public class st_rvr_team_deploy
{
    public uint _pos;
    public uint _team;

    public Dictionary<string, object> write()
    {
        Dictionary<string, object> _dic = new Dictionary<string, object>() {
{ "pos", _pos },
{ "team", _team }, 
};
        return _dic;
    }

    public void read(Dictionary<string, object> _dic)
    {
        _pos = json_dic_parse.parse_uint("pos", _dic);
        _team = json_dic_parse.parse_uint("team", _dic);
    }
}

public class st_rvr_avatar_deploy
{
    public uint _pos;
    public string _avatar_id;

    public Dictionary<string, object> write()
    {
        Dictionary<string, object> _dic = new Dictionary<string, object>() {
{ "pos", _pos },
{ "avt_id", _avatar_id }, 
};
        return _dic;
    }
    public void read(Dictionary<string, object> _dic)
    {
        _pos = json_dic_parse.parse_uint("pos", _dic);
        _avatar_id = json_dic_parse.parse_str("avt_id", _dic);
    }
}

/// <summary>
/// One past RvR week: its week number, overall rank and an optional accumulated record.
/// </summary>
public class st_rvr_rank_record
{
    public uint _week;
    public uint _tot_rank;
    public st_rvr_accum_record _st_rvr_accum_record;

    public void read(Dictionary<string, object> _dic)
    {
        _week = json_dic_parse.parse_uint("week", _dic);
        _tot_rank = json_dic_parse.parse_uint("tot_rank", _dic);

        // _st_rvr_accum_record stays as it was, null on a new object, when there is no "accum"
        // dictionary; an empty dictionary still produces a record.
        Dictionary<string, object> _dic_accum = json_dic_parse.parse_dic("accum", _dic);
        if (_dic_accum != null)
        {
            _st_rvr_accum_record = new st_rvr_accum_record();
            _st_rvr_accum_record.read(_dic_accum);
        }
    }
}

public class st_rvr_top_rank_info
{
    public uint _unix_sec;
    public List<st_rvr_ranker> _st_rvr_ranker_list;

    public void read(Dictionary<string, object> _dic)
    {
        _unix_sec = json_dic_parse.parse_uint("unxs", _dic);

        List<object> _rank_list = json_dic_parse.parse_list("lst", _dic);
        // The ranker list stays null when "lst" is absent or empty, and each element must be a
        // dictionary for the foreach cast.
        if (_rank_list != null && 0 < _rank_list.Count)
        {
            _st_rvr_ranker_list = new List<st_rvr_ranker>();

            foreach (Dictionary<string, object> _rank_dic in _rank_list)
            {
                st_rvr_ranker _st_ranker = new st_rvr_ranker();
                _st_ranker.read(_rank_dic);
                _st_rvr_ranker_list.Add(_st_ranker);
            }
        }
    }
}

public class st_rvr_ranker
{
    public string _name;
    public st_delegate_avatar _st_delegate_avatar;
    public int _rvr_pnt;

    public void read(Dictionary<string, object> _dic)
    {
        _name = json_dic_parse.parse_str("name", _dic);
        _st_delegate_avatar = json_dic_parse.parse_st_delegate_avatar("dlg", _dic);

        // Points come from "pnt" inside the nested "accum" dictionary; without it _rvr_pnt keeps
        // its previous value, which is 0 on a new object.
        Dictionary<string, object> _dic_accum = json_dic_parse.parse_dic("accum", _dic);
        if (_dic_accum != null)
        {
            _rvr_pnt = json_dic_parse.parse_int("pnt", _dic_accum);
        }
    }
}
}
