/// <summary>
/// none is 0, the default value; auto_equip is 1 and manual_equip 2.
/// </summary>
public enum e_equip_type
{
	none,
	auto_equip,
	manual_equip,
}
