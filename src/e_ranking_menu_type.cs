/// <summary>
/// none is 0; pvp is 1, tpvp 2, and test1 to test3 are 3 to 5.
/// </summary>
public enum e_ranking_menu_type
{
	none = 0,
	pvp,
	tpvp,
	test1,
	test2,
	test3,
};
