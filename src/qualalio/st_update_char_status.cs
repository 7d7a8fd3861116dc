using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// Level and experience to set on a character. int.MaxValue means "not set" and goes as a false
	/// flag with nothing after it.
	/// </summary>
	public class st_update_char_status
	{
		public int _lv = int.MaxValue;
		public int _exp = int.MaxValue;

		public bool is_empty() { return int.MaxValue == _lv && int.MaxValue == _exp; }

		public void read(NetIncomingMessage _im)
		{
			if (_im.ReadBoolean()) _lv = _im.ReadInt32();
			if (_im.ReadBoolean()) _exp = _im.ReadInt32();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(int.MaxValue != _lv);
			if (int.MaxValue != _lv) _om.Write(_lv);
			_om.Write(int.MaxValue != _exp);
			if (int.MaxValue != _exp) _om.Write(_exp);
		}
	}
}
