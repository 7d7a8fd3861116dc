/// <summary>
/// _none is 0; _ally to _nexus are 1 to 4.
/// </summary>
public enum e_map_item
{
	_none,
	_ally,
	_enemy,
	_tower,
	_nexus
}
