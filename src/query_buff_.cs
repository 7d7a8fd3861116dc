/*
 * Callback taking an info_buff and the obj_container that owns it.
 */
using UnityEngine;

public delegate void query_buff_(info_buff p_buff, obj_container p_owner);
