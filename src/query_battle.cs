/*
 * Callback receiving a battle result as an e_battle_result.
 */
using UnityEngine;

public delegate void query_battle( e_battle_result p_e_type );
