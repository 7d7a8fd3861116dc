/// <summary>
/// Three sort keys: grade is 0, level 1 and enchant 2.
/// </summary>
public enum e_avatar_sort_by
{
	grade,
	level,
	enchant
}
