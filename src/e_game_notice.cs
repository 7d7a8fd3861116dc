/// <summary>
/// Three notice kinds: e_managent is 0, e_gotcha 1 and e_strength 2.
/// </summary>
public enum e_game_notice
{
	e_managent,
	e_gotcha,
	e_strength
}
