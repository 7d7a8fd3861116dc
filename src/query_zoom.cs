/*
 * Callback taking a bool that is true for zoom in.
 */
using UnityEngine;

public delegate void query_zoom(bool p_zoom_in);
