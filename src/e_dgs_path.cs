/// <summary>
/// Two path kinds: _path is 0 and _spawn is 1.
/// </summary>
public enum e_dgs_path
{
	_path,
	_spawn
}
