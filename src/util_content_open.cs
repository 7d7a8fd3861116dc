/*
 * Checks whether the current user's level reaches the PvP opening level from the constant table;
 * when it does not, shows a fading OK message box carrying the required level and returns false.
 */
using System.Text;
using UnityEngine;

public class util_content_open
{
	public static bool check_enable_to_enter_arena_with_player_level()
	{
		int level = util_user_data.get_current_user_level();
		int player_level = (int)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_PVP_OPEN_LEVEL);
		// Equal levels pass: with an open level of 10, a level-10 user gets true.
		bool result = player_level <= level;
		if (result == false)
		{
			StringBuilder msg_builder = mgr_gui.singleton.get_string_builder();
			msg_builder.AppendFormat(table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.MSG_PVP_UNDER_LEVEL), player_level);

			int popup_depth = mgr_gui.singleton.get_popup_depth_front(30);
			mgr_gui.singleton.request_message_box_fade_out(msg_builder.ToString(), e_ui_msg._e_ok, popup_depth);
		}

		return result;
	}
}
