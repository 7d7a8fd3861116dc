/*
 * Callback that receives one Vector3 value.
 */
using UnityEngine;

public delegate void query_p1_vec3( Vector3 p_value );
