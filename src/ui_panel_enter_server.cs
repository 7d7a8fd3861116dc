/*
 * Holds the enter-server button reference for this panel.
 */
using UnityEngine;

public class ui_panel_enter_server : ui_panel_base
{
        [Header("--ui_obj--")]
        public  ui_button                  _pl_server__row_0__enter_server_button;
}
