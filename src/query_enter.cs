/*
 * Callback taking a qt_trigger and the obj_container entering it.
 */
using UnityEngine;

public delegate void query_enter( qt_trigger p_tri, obj_container p_con );
