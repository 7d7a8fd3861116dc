/// <summary>
/// UI resource ids (table_resource indexes) of the common UI and of the tutorial.
/// </summary>
public class mgr_res
{
	public enum e_cmn
	{
		/// <summary>
		/// Each later member is one more than the member before it: center is 44000101, hud__base
		/// 44000103 and hud__fade 44000126.
		/// </summary>
		ui__top_menu__left__container = 44000100,
		ui__top_menu__center__container,
		ui__top_menu__right__container,
		ui__hud__base,
		ui__hud__base__top_left,
		ui__hud__prev_setting,
		ui__hud__base__bottom_left,
		ui__charinfo__grade_3d_1,
		ui__charinfo__grade_1,
		ui__charinfo__grade_3d_2,
		ui__charinfo__grade_2,
		ui__charinfo__grade_3d_3,
		ui__charinfo__grade_3,
		ui__charinfo__grade_3d_4,
		ui__charinfo__grade_4,
		ui__charinfo__grade_3d_5,
		ui__charinfo__grade_5,
		ui__charinfo__grade_3d_6,
		ui__charinfo__grade_6,
		ui__battle_msg,
		ui__hud__boss,
		ui__hud__time,
		ui__hud__skip,
		ui__hud__block_ui,
		ui__hud__msg_left,
		ui__hud__reward,
		ui__hud__fade,
	}

	public enum e_tut
	{
		/// <summary>
		/// This member has no value set, so it is 0, while the e_cmn member of the same name is
		/// 44000104.
		/// </summary>
		ui__hud__base__top_left,
	}
}
