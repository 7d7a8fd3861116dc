// Stand-in for Lidgren.Network's NetOutgoingMessage: a NetBuffer that is written and then sent,
// or written into another message.
namespace Lidgren.Network
{
	public class NetOutgoingMessage : NetBuffer
	{
	}
}
