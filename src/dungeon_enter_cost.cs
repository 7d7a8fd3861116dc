/*
 * Describes one way to pay for entering a dungeon: the kind of cost, how much, and an optional
 * consumed item id that defaults to 0.
 */
using UnityEngine;

public class dungeon_enter_cost{
    public ZENVOVIA.e_cost_type _cost_type;
    public int _quantity;
    public int _consume_item_id;

    public dungeon_enter_cost(ZENVOVIA.e_cost_type p_cost_type,int p_quantity,int p_consume_item_id=0){
        _cost_type=p_cost_type;
        _quantity=p_quantity;
        _consume_item_id=p_consume_item_id;
    }
}
