/// <summary>
/// Two message kinds: e_invite_msg is 0 and e_stamina_msg is 1.
/// </summary>
public enum e_kakao_msg_type
{
	e_invite_msg,
	e_stamina_msg
}
