using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// Makes the game_log record whose kind leads an admin log reply; its read takes the rest. The
	/// records and their kinds are those of game_log_creator.
	/// </summary>
	public static class table_game_log_creator
	{
		public static game_log create(NetIncomingMessage _im)
		{
			return game_log_creator.create(_im);
		}
	}
}
