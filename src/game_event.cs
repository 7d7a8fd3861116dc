using Lidgren.Network;

/// <summary>
/// One game event the game server announces (MPT_GU_GAME_EVENT_NOTIFY). write sends its kind first
/// as one byte; game_event_creator.create reads it back and read takes the rest.
/// </summary>
public class game_event
{
	readonly e_game_event _e_game_event;

	public game_event(e_game_event p_e_game_event)
	{
		_e_game_event = p_e_game_event;
	}

	public void write(NetOutgoingMessage _om)
	{
		_om.Write((byte)_e_game_event);
	}

	/// <summary>
	/// The kind byte has already been read by the creator, and an event carries nothing more.
	/// </summary>
	public void read(NetIncomingMessage _im)
	{
	}
}
