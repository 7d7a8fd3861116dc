using System;
using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// A buddy list entry: the base fields, the last access time (MinValue, never, goes as a false
	/// flag only) and whether stamina can be gifted to him today.
	/// </summary>
	public class st_buddy_user : st_buddy_user_base
	{
		public DateTime _latest_access_time = DateTime.MinValue;
		public bool _b_stamina_gift_able;

		public new void read(NetIncomingMessage _im)
		{
			base.read(_im);
			if (_im.ReadBoolean())
			{
				_latest_access_time = DateTime.FromBinary(_im.ReadInt64());
			}
			_b_stamina_gift_able = _im.ReadBoolean();
		}

		public new void write(NetOutgoingMessage _om)
		{
			base.write(_om);
			_om.Write(DateTime.MinValue != _latest_access_time);
			if (DateTime.MinValue != _latest_access_time)
			{
				_om.Write(_latest_access_time.ToBinary());
			}
			_om.Write(_b_stamina_gift_able);
		}
	}
}
