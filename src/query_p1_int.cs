/*
 * Callback that receives one int value.
 */
using UnityEngine;

public delegate void query_p1_int( int p_value );
