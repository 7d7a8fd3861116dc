using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// The money a user holds after a trade: coin, then gold.
	/// </summary>
	public class st_update_money
	{
		public ulong _coin;
		public ulong _gold;

		public void read(NetIncomingMessage _im)
		{
			_coin = _im.ReadUInt64();
			_gold = _im.ReadUInt64();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_coin);
			_om.Write(_gold);
		}
	}
}
