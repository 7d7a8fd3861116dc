using Lidgren.Network;

/// <summary>
/// One play log record for the game server (MPT_UG_LOG_REQ, MPT_EU_LOG_REP). write sends its kind
/// first as one byte; game_log_creator.create reads that byte back and makes the record of that
/// kind, and read takes the rest. Each e_game_log kind has its own record class.
/// </summary>
public class game_log
{
	readonly e_game_log _e_game_log;

	protected game_log(e_game_log p_e_game_log)
	{
		_e_game_log = p_e_game_log;
	}

	public void write(NetOutgoingMessage _om)
	{
		_om.Write((byte)_e_game_log);
	}

	/// <summary>
	/// The kind byte has already been read by the creator, and the records carry nothing more.
	/// </summary>
	public void read(NetIncomingMessage _im)
	{
	}
}
