/// <summary>
/// _e_max is 2, the count of collision modes before it.
/// </summary>
public enum e_skill_col : int
{
	_e_col_none, // 충돌 체크 안함.
	_e_col_all, // 몬스터 & 케릭터 다 체크함.
	_e_max, // 전체 타입 카운트.
	_e_invalide, // 잘못된 타입.
}
