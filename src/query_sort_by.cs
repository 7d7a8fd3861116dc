/*
 * Callback that receives the chosen e_sort_by value.
 */
using UnityEngine;

public delegate void query_sort_by( e_sort_by p_sort_by );
