/*
 * Callback receiving the Unity Object produced by an asynchronous load.
 */
using UnityEngine;

public delegate void query_async_load(Object p_obj);
