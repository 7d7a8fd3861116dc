/// <summary>
/// Holds only _max, which is 0 and also the default value.
/// </summary>
public enum e_item_grade
{
	_max
}
