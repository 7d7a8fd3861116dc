/*
 * Takes an mgr_gui panel stack entry and a back-to-current flag.
 */
using UnityEngine;

public delegate void query_request_panel_inner(mgr_gui.panel_stack_data p_panel_stack_data, bool p_back_to_current);
