using Lidgren.Network;

/// <summary>
/// One system notice broadcast by the game server (MPT_GM_SYSTEM_NOTICE_BROADCAST_REQ). write sends
/// its kind first as one byte; game_notice_creator.create reads it back and read takes the rest.
/// </summary>
public class game_notice
{
	readonly e_game_notice _e_game_notice;

	public game_notice(e_game_notice p_e_game_notice)
	{
		_e_game_notice = p_e_game_notice;
	}

	public void write(NetOutgoingMessage _om)
	{
		_om.Write((byte)_e_game_notice);
	}

	/// <summary>
	/// The kind byte has already been read by the creator, and a notice carries nothing more.
	/// </summary>
	public void read(NetIncomingMessage _im)
	{
	}
}
