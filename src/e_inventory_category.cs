/// <summary>
/// none is 0, the default value; weapon, item and etc are 1 to 3.
/// </summary>
public enum e_inventory_category
{
	none,
	weapon,
	item,
	etc
}
