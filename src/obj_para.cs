/// <summary>
/// The buff values a unit's saved state carries; ui_sel_avatar.apply_save_info clears them before
/// it saves the unit's skills.
/// </summary>
public class obj_para
{
	public float buf_health;
	public float buf_att;
	public float buf_critical;
	public float buf_crit_dmg;
	public float buf_def;
	public float buf_elem;
}
