/*
 * Opens the debug console window when its click handler is called.
 */
using UnityEngine;

public class ui_show_debug_button : MonoBehaviour
{
	public void on_click_show_debug()
	{
		mgr_debug.singleton.show_debug_console_window();
	}
}
