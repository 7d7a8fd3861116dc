/// <summary>
/// none is 0, so grade, level and enchant are 1 to 3, one higher than in e_avatar_sort_by.
/// </summary>
public enum e_sort_by
{
	none = 0,
	grade,
	level,
	enchant,
	quantity,
	atk,
}
