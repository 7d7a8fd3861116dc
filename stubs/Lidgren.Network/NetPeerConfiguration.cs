// Stand-in for Lidgren.Network's NetPeerConfiguration: what a NetPeer binds to and how it keeps
// its connections. Peers only talk to peers of the same application identifier.
using System.Collections.Generic;
using System.Net;

namespace Lidgren.Network
{
	public class NetPeerConfiguration
	{
		internal readonly string m_app_identifier;
		readonly HashSet<NetIncomingMessageType> m_disabled = new HashSet<NetIncomingMessageType>
		{
			NetIncomingMessageType.ConnectionApproval,
			NetIncomingMessageType.NatIntroductionSuccess,
		};

		public IPAddress LocalAddress = IPAddress.Any;
		public int Port;						// 0: any free port
		public float ConnectionTimeout = 25.0f;	// seconds without a word from the remote
		public float PingInterval = 4.0f;		// seconds between keep-alives

		public NetPeerConfiguration(string appIdentifier)
		{
			m_app_identifier = appIdentifier ?? string.Empty;
		}

		public void SetMessageTypeEnabled(NetIncomingMessageType type, bool enabled)
		{
			if (enabled)
			{
				m_disabled.Remove(type);
			}
			else
			{
				m_disabled.Add(type);
			}
		}

		internal bool IsMessageTypeEnabled(NetIncomingMessageType type)
		{
			return !m_disabled.Contains(type);
		}
	}
}
