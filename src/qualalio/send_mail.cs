using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// A mail to send: the receiving user id, then the text.
	/// </summary>
	public class send_mail
	{
		public int _to_userid;
		public string _content = string.Empty;

		public void read(NetIncomingMessage _im)
		{
			_to_userid = _im.ReadInt32();
			_content = _im.ReadString();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_to_userid);
			_om.Write(_content);
		}
	}
}
