/*
 * Like query_arrive, with an obj_container passed first.
 */
using UnityEngine;

public delegate void query_arrive_with_con( obj_container p_con, e_event_move p_evt, Vector3 p_v_target );
