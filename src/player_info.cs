using System.IO;

/// <summary>
/// The player's record kept on the device in qualalio_player_info.sav (mgr_network
/// save_player_info, load_player_info). The client puts nothing in it yet, so it writes and reads
/// no bytes.
/// </summary>
public class player_info
{
	public void save(Stream p_stream)
	{
	}

	public void load(Stream p_stream)
	{
	}
}
