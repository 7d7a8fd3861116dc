using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// One character of a buddy in the detail reply: id, class and level, as Int32 each.
	/// </summary>
	public class st_buddy_char
	{
		public int _charid;
		public int _class;
		public int _lv;

		public void read(NetIncomingMessage _im)
		{
			_charid = _im.ReadInt32();
			_class = _im.ReadInt32();
			_lv = _im.ReadInt32();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_charid);
			_om.Write(_class);
			_om.Write(_lv);
		}
	}
}
