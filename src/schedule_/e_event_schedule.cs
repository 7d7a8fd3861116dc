/*
 * Lists event schedule kinds with explicit values zero through five.
 */
namespace schedule_
{
	public enum e_event_schedule
	{
		/// <summary>
		/// Zero is what an unassigned enum holds.
		/// </summary>
		e_invalid = 0,
		e_multi_exp_schedule = 1,
		e_stamina_give_schedule = 2,
		e_create_wave_rank_bonus_give_schedule = 3,
		e_wave_content_block_schedule = 4,
		e_create_pvp_rank_bonus_give_schedule = 5,
	}
}
