using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// One user as the buddy lists show him: user id, nickname and level. The recommend and find
	/// replies carry it as it is; the buddy and invite entries extend it.
	/// </summary>
	public class st_buddy_user_base
	{
		public int _userid;
		public string _nickname = string.Empty;
		public byte _lv;

		public void read(NetIncomingMessage _im)
		{
			_userid = _im.ReadInt32();
			_nickname = _im.ReadString();
			_lv = _im.ReadByte();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_userid);
			_om.Write(_nickname);
			_om.Write(_lv);
		}
	}
}
