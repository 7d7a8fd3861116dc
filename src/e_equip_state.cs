/// <summary>
/// Three states: NOT_USABLE is 0, RELEASE 1 and EQUIP 2.
/// </summary>
public enum e_equip_state
{
	NOT_USABLE,
	RELEASE,
	EQUIP
}
