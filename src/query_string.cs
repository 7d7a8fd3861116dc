/*
 * Callback that receives a single string value.
 */
using UnityEngine;

public delegate void query_string( string p_val );
