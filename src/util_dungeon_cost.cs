/*
 * Turns an entry cost into display text. A null cost gives "-", a stamina cost gives the coded
 * stamina string, and any other kind gives "none".
 */
using UnityEngine;

public class util_dungeon_cost  {
    
    public static string get_dungeon_enter_text( dungeon_enter_cost p_dungeon_enter_cost ){
        if (p_dungeon_enter_cost==null)
            return "-";
        string r_result;
        switch(  p_dungeon_enter_cost._cost_type ){
        case ZENVOVIA.e_cost_type.STAMINA:
            r_result = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.STAMINA ) ;
            break;
        default:
            r_result = "none";
            break;
        }
        return r_result;
    }

}
