/*
 * Callback taking an array of untyped parameters.
 */
using UnityEngine;

public delegate void query_parameters( object[] p_parameters );
