using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// The status kept with a character's data: class, experience, hp, level and mana, as Int32 each.
	/// </summary>
	public class char_status
	{
		public int _class;
		public int _exp;
		public int _hp;
		public int _lv;
		public int _mp;

		public void read(NetIncomingMessage _im)
		{
			_class = _im.ReadInt32();
			_exp = _im.ReadInt32();
			_hp = _im.ReadInt32();
			_lv = _im.ReadInt32();
			_mp = _im.ReadInt32();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_class);
			_om.Write(_exp);
			_om.Write(_hp);
			_om.Write(_lv);
			_om.Write(_mp);
		}
	}
}
