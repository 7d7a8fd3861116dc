/// <summary>
/// Four origins: _e_skill_pos is 0, _e_owner 1, _e_owner_bone 2 and _e_projectile 3.
/// </summary>
public enum e_skill_pos
{
	_e_skill_pos,
	_e_owner,
	_e_owner_bone,
	_e_projectile
}
