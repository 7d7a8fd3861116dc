/*
 * Callback taking an untyped list of objects.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void query_hidden_quest( List<object> p_list );
