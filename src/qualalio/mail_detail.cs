using Lidgren.Network;

namespace qualalio
{
	/// <summary>
	/// An opened mail: the thumb fields, then the text.
	/// </summary>
	public class mail_detail : mail_thumb
	{
		public string _content = string.Empty;

		public new void read(NetIncomingMessage _im)
		{
			base.read(_im);
			_content = _im.ReadString();
		}

		public new void write(NetOutgoingMessage _om)
		{
			base.write(_om);
			_om.Write(_content);
		}
	}
}
