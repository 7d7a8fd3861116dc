/*
 * Holds a PvP top-ranking list with its "unxs" timestamp, building one st_pvp_ranker per element
 * of "lst"; the list stays null when "lst" is missing or empty, and each element must be a
 * dictionary.
 */
using System.Collections.Generic;

namespace FenteRio
{

public class st_pvp_top_rank_info
{
    public uint _unix_sec;
    public List<st_pvp_ranker> _st_pvp_ranker_list;

    public void read(Dictionary<string, object> _dic)
    {
        _unix_sec = json_dic_parse.parse_uint("unxs", _dic);

        List<object> _rank_list = json_dic_parse.parse_list("lst", _dic);
        if (_rank_list != null && 0 < _rank_list.Count)
        {
            _st_pvp_ranker_list = new List<st_pvp_ranker>();

            foreach (Dictionary<string, object> _rank_dic in _rank_list)
            {
                st_pvp_ranker _st_ranker = new st_pvp_ranker();
                _st_ranker.read(_rank_dic);
                _st_pvp_ranker_list.Add(_st_ranker);
            }
        }
    }

}
}
