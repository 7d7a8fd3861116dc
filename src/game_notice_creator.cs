using Lidgren.Network;

/// <summary>
/// Reads the kind byte that game_notice.write sends first and makes the notice; an unknown kind
/// gives null, and the reader skips the entry.
/// </summary>
public static class game_notice_creator
{
	public static game_notice create(NetIncomingMessage _im)
	{
		e_game_notice _e_kind = (e_game_notice)_im.ReadByte();
		if (false == System.Enum.IsDefined(typeof(e_game_notice), _e_kind))
		{
			return null;
		}
		return new game_notice(_e_kind);
	}
}
