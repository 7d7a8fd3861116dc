/*
 * Callback taking the e_buy_weapon_type of a weapon purchase.
 */
using UnityEngine;

public delegate void query_buy_weapon( e_buy_weapon_type p_e_type );
