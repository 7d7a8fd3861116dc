/*
 * Callback that receives one Vector2 value.
 */
using UnityEngine;

public delegate void query_p1_vec2( Vector2 p_value );
