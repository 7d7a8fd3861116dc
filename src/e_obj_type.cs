/// <summary>
/// Three object kinds: _e_player is 0, _e_npc 1 and _e_projectile 2.
/// </summary>
public enum e_obj_type
{
	_e_player,
	_e_npc,
	_e_projectile
}
