using System;
using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// A mail as the mail list shows it: id, sender, whether it was read and has an attachment,
	/// and when it was sent.
	/// </summary>
	public class mail_thumb
	{
		public int _mail_id;
		public int _from_userid;
		public string _from_nickname = string.Empty;
		public bool _b_read;
		public bool _b_attach;
		public DateTime _send_time;

		public void read(NetIncomingMessage _im)
		{
			_mail_id = _im.ReadInt32();
			_from_userid = _im.ReadInt32();
			_from_nickname = _im.ReadString();
			_b_read = _im.ReadBoolean();
			_b_attach = _im.ReadBoolean();
			_send_time = DateTime.FromBinary(_im.ReadInt64());
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_mail_id);
			_om.Write(_from_userid);
			_om.Write(_from_nickname);
			_om.Write(_b_read);
			_om.Write(_b_attach);
			_om.Write(_send_time.ToBinary());
		}
	}
}
