/*
 * An empty subclass of ui_panel_top_menu_base with no added behaviour.
 */
using UnityEngine;

public class ui_panel_top_menu_right : ui_panel_top_menu_base
{
}
