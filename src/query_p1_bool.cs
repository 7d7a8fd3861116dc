/*
 * Callback that receives one bool value.
 */
using UnityEngine;

public delegate void query_p1_bool( bool p_value );
