/// <summary>
/// _none is 0, the default value; _avatar to _eff_buff are 1 to 5.
/// </summary>
public enum e_res_type
{
	_none,
	_avatar,
	_effect,
	_trigger,
	_buff,
	_eff_buff
}
