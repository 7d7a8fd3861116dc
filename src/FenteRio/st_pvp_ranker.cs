/*
 * One entry of a PvP ranking list: the player's name, the delegate avatar from "dlg" and the
 * points from "pvp_pnt".
 */
using System.Collections.Generic;

namespace FenteRio
{

public class st_pvp_ranker
{
    public string _name;
    public st_delegate_avatar _st_delegate_avatar;
    public int _pvp_pnt;
    
    public void read(Dictionary<string, object> _dic)
    {
        _name = json_dic_parse.parse_str("name", _dic);
        _st_delegate_avatar = json_dic_parse.parse_st_delegate_avatar("dlg", _dic);
        _pvp_pnt = json_dic_parse.parse_int("pvp_pnt", _dic);
    }

}
}
