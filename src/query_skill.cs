/*
 * Callback taking an obj_container and a skill number.
 */
using UnityEngine;

public delegate void query_skill(obj_container p_con, int p_skill);
