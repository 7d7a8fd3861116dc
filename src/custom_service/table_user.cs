using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// A user row as MPT_EU_SELECT_USER_REP shows it: user id, account name, nickname, coin and gold.
	/// </summary>
	public class table_user
	{
		public int _userid;
		public string _account_name;
		public string _nickname;
		public ulong _coin;
		public ulong _gold;

		public void read(NetIncomingMessage _im)
		{
			_userid = _im.ReadInt32();
			_account_name = _im.ReadString();
			_nickname = _im.ReadString();
			_coin = _im.ReadUInt64();
			_gold = _im.ReadUInt64();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_userid);
			_om.Write(_account_name);
			_om.Write(_nickname);
			_om.Write(_coin);
			_om.Write(_gold);
		}
	}
}
