/// <summary>
/// _e_none is 0; _e_skip, _e_local, _e_down and _e_story are 1 to 4.
/// </summary>
public enum e_progress_patch
{
	_e_none,
	_e_skip,
	_e_local,
	_e_down,
	_e_story
}
