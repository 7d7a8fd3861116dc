// Stand-in for Lidgren.Network's NetIncomingMessage: a NetBuffer read from the front, with what
// the peer knows of where it came from. The game's code also builds bare ones around saved bytes
// (Data and LengthBytes set by hand), so the constructor is public.
using System.Net;

namespace Lidgren.Network
{
	public class NetIncomingMessage : NetBuffer
	{
		public NetIncomingMessageType MessageType { get; internal set; }
		public NetConnection SenderConnection { get; internal set; }
		public IPEndPoint SenderEndpoint { get; internal set; }

		public NetIncomingMessage()
		{
			MessageType = NetIncomingMessageType.Data;
		}

		// Bytes not read yet; a part-read byte counts as one.
		public int GetLeftLength()
		{
			int bits = LengthBits - Position;
			return 0 < bits ? (bits + 7) >> 3 : 0;
		}
	}
}
