/*
 * Lists event schedule kinds, each pinned to an explicit integer from zero to six.
 */
namespace schedule
{
	public enum e_event_schedule
	{
		/// <summary>
		/// Zero is the default of any unassigned enum field.
		/// </summary>
		e_invalid = 0,
		e_multi_exp_schedule = 1,
		e_stamina_give_schedule = 2,
		e_create_wave_rank_bonus_give_schedule = 3,
		e_wave_content_block_schedule = 4,
		e_create_pvp_rank_bonus_give_schedule = 5,
		e_x_max_double_cash_bonus_give_schedule = 6
	}
}
