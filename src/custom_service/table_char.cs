using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// A character row of the selected user: id, class, level and experience, as Int32 each.
	/// </summary>
	public class table_char
	{
		public int _charid;
		public int _class;
		public int _lv;
		public int _exp;

		public void read(NetIncomingMessage _im)
		{
			_charid = _im.ReadInt32();
			_class = _im.ReadInt32();
			_lv = _im.ReadInt32();
			_exp = _im.ReadInt32();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_charid);
			_om.Write(_class);
			_om.Write(_lv);
			_om.Write(_exp);
		}
	}
}
