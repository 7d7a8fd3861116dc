/// <summary>
/// Five modes valued 0 to 4, so _max is 5 and _invalid 6.
/// </summary>
public enum e_dgs_inter
{
	_normal,
	_portrait_left,
	_portrait_right,
	_portrait_center,
	_qt_dlg,
	_max,
	_invalid
}
