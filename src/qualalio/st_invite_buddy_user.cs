using System;
using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// An invite list entry: the base fields, then when the invitation was sent.
	/// </summary>
	public class st_invite_buddy_user : st_buddy_user_base
	{
		public DateTime _invite_time;

		public new void read(NetIncomingMessage _im)
		{
			base.read(_im);
			_invite_time = DateTime.FromBinary(_im.ReadInt64());
		}

		public new void write(NetOutgoingMessage _om)
		{
			base.write(_om);
			_om.Write(_invite_time.ToBinary());
		}
	}
}
