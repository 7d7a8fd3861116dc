/*
 * Fills a top menu part with the stamina icon from mgr_gui and the player's ENERGY coin count as
 * text.
 */
using UnityEngine;

public class ui_top_menu_right_energy : ui_top_menu_base
{
	public UISprite		_sprite_stamina_personal_siege;
	public UILabel		_label_value_stamina_personal_siege;

	public override void initialize(ui_panel_top_menu_base p_parent_top_menu_panel, MonoBehaviour p_event_target, string p_callback_name)
	{
		mgr_gui.singleton.get_icon_info__stamina_personal_siege(_sprite_stamina_personal_siege);

		// The count is cast to int before display.
		int		energy_count	= (int)FenteRio.web.singleton._user_info._game_coin_mng.get_game_coin("ENERGY")._count;

		_label_value_stamina_personal_siege.text = energy_count.ToString();
	}
}
