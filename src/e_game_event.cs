/// <summary>
/// Three event kinds valued 0 to 2, with no max or invalid entry.
/// </summary>
public enum e_game_event
{
	e_multi_exp_event,
	e_stamina_give_event,
	e_wave_content_block_event
}
