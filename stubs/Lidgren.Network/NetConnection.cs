// Stand-in for Lidgren.Network's NetConnection: one remote peer of a NetPeer. `_netid` is the
// modified library's spare field, which the game's code sets to the game-server code it was
// given (or -1 when it closes the connection on purpose).
using System.Net;

namespace Lidgren.Network
{
	public class NetConnection
	{
		public int _netid;

		internal readonly NetPeer m_peer;
		internal readonly IPEndPoint m_remote;
		internal byte[] m_local_hail;			// our hail as sent in the handshake
		internal double m_last_heard;
		internal double m_last_sent;

		// The hail the remote sent when connecting or approving; null if it sent none.
		public NetIncomingMessage RemoteHailMessage { get; internal set; }
		public NetConnectionStatus Status { get; internal set; }

		internal NetConnection(NetPeer peer, IPEndPoint remote)
		{
			m_peer = peer;
			m_remote = remote;
		}

		public void SendMessage(NetOutgoingMessage msg, NetDeliveryMethod method, int sequenceChannel)
		{
			m_peer.send_data(this, msg);
		}

		// Accepts a connection that waits in ReceivedInitiation; the hail goes back to the remote
		// as its RemoteHailMessage.
		public void Approve(NetOutgoingMessage localHail)
		{
			m_peer.approve(this, localHail);
		}

		public void Disconnect(string byeMessage)
		{
			m_peer.close(this, byeMessage, true);
		}
	}
}
