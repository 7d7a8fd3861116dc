using Lidgren.Network;

/// <summary>
/// Reads the kind byte that game_event.write sends first and makes the event; an unknown kind gives
/// null, and the reader skips the entry.
/// </summary>
public static class game_event_creator
{
	public static game_event create(NetIncomingMessage _im)
	{
		e_game_event _e_kind = (e_game_event)_im.ReadByte();
		if (false == System.Enum.IsDefined(typeof(e_game_event), _e_kind))
		{
			return null;
		}
		return new game_event(_e_kind);
	}
}
