/// <summary>
/// Five reactions valued 0 to 4; these values differ from e_anim's same-named states, where
/// _e_beaten is 6.
/// </summary>
public enum e_ignore_beaten
{
	_e_beaten,
	_e_critical,
	_e_knock_down,
	_e_stun,
	_e_freeze
}
