/*
 * Callback that receives a qt_trigger_dir value.
 */
using UnityEngine;

public delegate void query_sel_dir( qt_trigger_dir p_tri );
