using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// Coin and gold to set on the user. ulong.MaxValue means "not set": that value goes as a false
	/// flag with nothing after it, and set_update_status leaves the user's value as it is.
	/// </summary>
	public class st_update_user_status
	{
		public ulong _coin = ulong.MaxValue;
		public ulong _gold = ulong.MaxValue;

		public bool is_coin_empty() { return ulong.MaxValue == _coin; }
		public bool is_gold_empty() { return ulong.MaxValue == _gold; }
		public bool is_empty() { return is_coin_empty() && is_gold_empty(); }

		public void read(NetIncomingMessage _im)
		{
			if (_im.ReadBoolean()) _coin = _im.ReadUInt64();
			if (_im.ReadBoolean()) _gold = _im.ReadUInt64();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(!is_coin_empty());
			if (!is_coin_empty()) _om.Write(_coin);
			_om.Write(!is_gold_empty());
			if (!is_gold_empty()) _om.Write(_gold);
		}
	}
}
