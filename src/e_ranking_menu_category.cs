/// <summary>
/// none is 0, arena is 1 and power is 2.
/// </summary>
public enum e_ranking_menu_category
{
	// 초기 카테고리. none.
	none = 0,
	// 정벌 랭킹 카테고리. (개인 전투 랭킹, 팀 전투 랭킹 등.)
	arena,
	// 전투력 카테고리.
	power,
};
