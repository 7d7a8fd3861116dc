/*
 * Reads one equipment entry from a parsed JSON dictionary: an optional weapon under "w", a socket
 * maximum under "sock_max", and socket item ids under "sock_lst", each element turned into text
 * with ToString.
 */
using System.Collections.Generic;

namespace FenteRio
{

public class st_equips
{
    public st_item _weapon_st_item;
    public uint _sock_count;
    public List<string> _sock_item_id_lst;
    
    public void read(Dictionary<string, object> _dic)
    {
        Dictionary<string, object> _weapon_dic = json_dic_parse.parse_dic("w", _dic);
        // A weapon object is built only when "w" holds a non-empty dictionary; otherwise
        // _weapon_st_item keeps its earlier value.
        if (_weapon_dic != null && 0 < _weapon_dic.Count)
        {
            _weapon_st_item = new st_item();
            _weapon_st_item.read(_weapon_dic);
        }

        _sock_count = json_dic_parse.parse_uint("sock_max", _dic);

        List<object> _sock_lst = json_dic_parse.parse_list("sock_lst", _dic);
        _sock_item_id_lst = new List<string>();
        if (_sock_lst != null && 0 < _sock_lst.Count)
        {
            foreach (object packet in _sock_lst)
            {
                _sock_item_id_lst.Add(packet.ToString());
            }
        }
    }
}
}
