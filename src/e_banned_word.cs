/// <summary>
/// Three values: _all is 0, the default, then _nick 1 and _chat 2.
/// </summary>
public enum e_banned_word
{
	_all,
	_nick,
	_chat
}
