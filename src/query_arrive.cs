/*
 * Callback given a move event and its target position.
 */
using UnityEngine;

public delegate void query_arrive( e_event_move p_evt, Vector3 p_v_target );
