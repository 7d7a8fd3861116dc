/// <summary>
/// none is 0, which is also default(e_cant_equip_reason); avatar_level is 1 and has_no_item 2.
/// </summary>
public enum e_cant_equip_reason
{
	none,
	avatar_level,
	has_no_item
}
