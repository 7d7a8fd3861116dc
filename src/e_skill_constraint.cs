/// <summary>
/// _self is set to 1 and _target is 2, so the default value 0 matches no member.
/// </summary>
public enum e_skill_constraint
{
	_self = 1,
	_target,
}
