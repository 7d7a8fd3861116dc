using UnityEngine;

// UI
public delegate void query_ui( ui_panel_base p_ui );
