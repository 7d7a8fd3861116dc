using FenteRio;

/// <summary>
/// New best team PvP rank, queued from the team pvp end reply.
/// </summary>
public class check_popup_data__team_pvp_new_best_record : check_popup_data
{
	public int				_new_best_record	= 0;
	public int				_prev_best_record	= 0;
	public st_tpvp_reward	_st_tpvp_reward		= null;

	public override void show_ui()
	{
		show_new_best_record( _prev_best_record, _new_best_record );
	}
}
