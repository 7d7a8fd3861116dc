/*
 * Stores a user's account, nickname and stamina state in public fields without checks.
 * _stamina_gift_able_count is a byte, limited to 0 through 255.
 */
using qualalio;

public class com_user
{
	public com_user()
	{
	}

	public string _account_name;

	public int _userid;

	public int _latest_update_char_id;

	public int _stamina;

	public string _nickname;

	public bool _b_nickname_registered;

	public bool _b_stamina_recv_btn_active;

	public byte _stamina_gift_able_count;

	public int _kakao_invite_count;
}
