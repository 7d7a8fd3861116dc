using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// The wave record of the loaded character, carried across a game-server change.
	/// </summary>
	public class st_wave_info
	{
		public int _wave_point;

		public void read(NetIncomingMessage _im)
		{
			_wave_point = _im.ReadInt32();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_wave_point);
		}
	}
}
