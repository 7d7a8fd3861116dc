/*
 * Callback that receives the chosen e_sort_order value.
 */
using UnityEngine;

public delegate void query_sort_order( e_sort_order p_sort_order );
