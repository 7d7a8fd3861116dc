using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// Reads the kind byte of a game_stats row and makes the row; its read takes the rest.
	/// </summary>
	public static class table_game_stats_creator
	{
		public static game_stats create(NetIncomingMessage _im)
		{
			game_stats _stats = new game_stats();
			_stats._e_game_stats = (e_game_stats)_im.ReadByte();
			return _stats;
		}
	}
}
