/// <summary>
/// Three values: _attack is 0, _enemy 1 and _reset 2.
/// </summary>
public enum e_prev_setting
{
	_attack,
	_enemy,
	_reset
}
