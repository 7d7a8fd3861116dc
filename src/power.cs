/// <summary>
/// UI states of the power (grade) notices.
/// </summary>
public static class power
{
	public static ui_state_mgr.state	_notice__grade_up_state	= new ui_state_mgr.state();
}
