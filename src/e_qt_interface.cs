/// <summary>
/// Panels in blank-line groups run from 0 to 23, so _e_max is 24 and _e_invalid is 25.
/// </summary>
public enum e_qt_interface
{
	_e_pl_skill_slot,
	_e_pl_option,
	_e_pl_bottom_left,
	_e_pl_current,

	_e_pl_main,
	_e_pl_shop_hero,
	_e_pl_qt_result,
	_e_pl_hud,
	_e_pl_battle_msg,

	_e_pl_select_next_step,
	_e_pl_boss_ui,
	_e_pl_pvp_info,
	_e_pl_time,
	_e_pl_minimap,
	_e_pl_tut_notice,
	_e_pl_tut_arrow,
	_e_pl_tut_hud_char,
	_e_pl_tut_move_char,
	_e_pl_tut_click,

	_e_pl_block_ui,
	_e_pl_fade,
	_e_pl_view_hud,
	_e_pl_view_main,
	_e_pl_load,
	_e_max,
	_e_invalid,
	/// <summary>
	/// It is declared after _e_max, so it is 26 and lies outside the 0 to 23 range counted by
	/// _e_max.
	/// </summary>
	_e_pl_skill,
};
