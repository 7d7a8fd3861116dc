/*
 * Load callback that receives a dgs_checker as its only argument.
 */
using UnityEngine;

public delegate void query_dgs_load( dgs_checker p_checker );
