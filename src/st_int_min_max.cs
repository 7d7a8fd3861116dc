/// <summary>
/// An int range. A struct, as ui_list_pvp sets its bounds without creating it.
/// </summary>
public struct st_int_min_max
{
	public int _min;
	public int _max;
}
