/*
 * Callback that takes an e_recruit_type value.
 */
using UnityEngine;

public delegate void query_recruit( e_recruit_type p_e_type );
