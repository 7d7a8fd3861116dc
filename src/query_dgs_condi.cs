/*
 * Callback that takes a single dgs_condi value.
 */
using UnityEngine;

public delegate void query_dgs_condi( dgs_condi p_condi );
