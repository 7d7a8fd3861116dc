/// <summary>
/// ascending is 0, the default value, and descending is 1.
/// </summary>
public enum e_sort_order
{
	ascending,
	descending
}
