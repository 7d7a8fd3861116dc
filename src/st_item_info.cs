/*
 * Item record holding code, name, _res_code and the applied stat, type, value and time.
 */
using UnityEngine;

public struct st_item_info
{
    public int _itemcode;
    public string _name;
    public string _apply_stat;
    public string _apply_type;
    public int _apply_value;
    public int _apply_time;
    public int _res_code;
}
