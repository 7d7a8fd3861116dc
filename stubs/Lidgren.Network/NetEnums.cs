// Stand-in for Lidgren.Network's enums, with the values the game's code names.
namespace Lidgren.Network
{
	// How a message is to be delivered. The stand-in sends every message as one datagram on the
	// local socket, in the order it is sent, whichever method is asked.
	public enum NetDeliveryMethod : byte
	{
		UnreliableSequenced,
		ReliableOrdered,
	}

	// What a message from NetPeer.ReadMessage carries.
	public enum NetIncomingMessageType
	{
		ErrorMessage,
		StatusChanged,		// a connection changed its status: the status byte, then the reason string
		UnconnectedData,
		ConnectionApproval,	// a remote asks to connect: its hail message; Approve the sender
		Data,				// application data from a connected remote
		VerboseDebugMessage,
		DebugMessage,
		WarningMessage,
		NatIntroductionSuccess,
	}

	// The life of a connection, as reported in StatusChanged messages (as one byte).
	public enum NetConnectionStatus : byte
	{
		None,
		InitiatedConnect,	// we asked the remote to connect
		ReceivedInitiation,	// the remote asked us; waits for Approve when approval is enabled
		RespondedConnect,	// we approved and answered
		Connected,
		Disconnected,
	}
}
