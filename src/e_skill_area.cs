/// <summary>
/// Two area shapes: _e_base is 0 and _e_circle is 1.
/// </summary>
public enum e_skill_area
{
	_e_base,
	_e_circle
}
