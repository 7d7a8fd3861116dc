/*
 * An empty subclass of ui_panel_top_menu_base with no added behaviour.
 */
using UnityEngine;

public class ui_panel_top_menu_left : ui_panel_top_menu_base
{
}
