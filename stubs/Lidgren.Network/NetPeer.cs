// Stand-in for Lidgren.Network's NetPeer: a UDP socket with a network thread, connections made by
// a handshake that carries hail messages, and a queue of NetIncomingMessages for ReadMessage.
// Handshake: the connecting side sends its application identifier and hail; the receiving side
// reports StatusChanged ReceivedInitiation (and a ConnectionApproval message when that type is
// enabled; otherwise it approves at once), Approve answers with the local hail, and both sides
// report Connected. Keep-alives go every PingInterval; a remote silent for ConnectionTimeout is
// dropped. Data goes as single datagrams with no resending, which the local socket does not need.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lidgren.Network
{
	public class NetPeer
	{
		const byte c_connect = 1;
		const byte c_connect_response = 2;
		const byte c_established = 3;
		const byte c_data = 4;
		const byte c_disconnect = 5;
		const byte c_ping = 6;
		const double c_handshake_resend = 1.0;

		readonly NetPeerConfiguration m_config;
		readonly object m_lock = new object();
		readonly Dictionary<IPEndPoint, NetConnection> m_connections = new Dictionary<IPEndPoint, NetConnection>();
		readonly ConcurrentQueue<NetIncomingMessage> m_received = new ConcurrentQueue<NetIncomingMessage>();
		readonly Stopwatch m_clock = Stopwatch.StartNew();
		Socket m_socket;
		Thread m_thread;
		volatile bool m_running;

		public NetPeer(NetPeerConfiguration config)
		{
			m_config = config;
		}

		public int Port { get; private set; }

		// The connected remotes.
		public List<NetConnection> Connections
		{
			get
			{
				lock (m_lock)
				{
					List<NetConnection> list = new List<NetConnection>();
					foreach (NetConnection conn in m_connections.Values)
					{
						if (NetConnectionStatus.Connected == conn.Status)
						{
							list.Add(conn);
						}
					}
					return list;
				}
			}
		}

		public void Start()
		{
			if (m_running)
			{
				return;
			}
			m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			m_socket.Bind(new IPEndPoint(m_config.LocalAddress ?? IPAddress.Any, m_config.Port));
			Port = ((IPEndPoint)m_socket.LocalEndPoint).Port;
			m_running = true;
			m_thread = new Thread(run);
			m_thread.IsBackground = true;
			m_thread.Name = "NetPeer " + Port;
			m_thread.Start();
		}

		public void Shutdown(string bye)
		{
			if (!m_running)
			{
				return;
			}
			lock (m_lock)
			{
				foreach (NetConnection conn in new List<NetConnection>(m_connections.Values))
				{
					close(conn, bye, true);
				}
			}
			m_running = false;
			m_thread.Join();
			m_socket.Close();
		}

		public NetOutgoingMessage CreateMessage()
		{
			return new NetOutgoingMessage();
		}

		public NetIncomingMessage ReadMessage()
		{
			NetIncomingMessage msg;
			return m_received.TryDequeue(out msg) ? msg : null;
		}

		public NetConnection Connect(string host, int port, NetOutgoingMessage hailMessage)
		{
			IPAddress address;
			if (!IPAddress.TryParse(host, out address))
			{
				address = Array.Find(Dns.GetHostAddresses(host), a => AddressFamily.InterNetwork == a.AddressFamily);
			}
			return Connect(new IPEndPoint(address, port), hailMessage);
		}

		public NetConnection Connect(IPEndPoint remoteEndPoint, NetOutgoingMessage hailMessage)
		{
			if (!m_running)
			{
				throw new NetException("Must call Start() first");
			}
			lock (m_lock)
			{
				NetConnection conn;
				if (m_connections.TryGetValue(remoteEndPoint, out conn))
				{
					return conn;
				}
				conn = new NetConnection(this, remoteEndPoint);
				conn.m_local_hail = bits_of(hailMessage);
				conn.m_last_heard = now();
				m_connections.Add(remoteEndPoint, conn);
				send_connect(conn);
				set_status(conn, NetConnectionStatus.InitiatedConnect, string.Empty);
				return conn;
			}
		}

		public void SendMessage(NetOutgoingMessage msg, List<NetConnection> recipients, NetDeliveryMethod method, int sequenceChannel)
		{
			foreach (NetConnection conn in recipients)
			{
				send_data(conn, msg);
			}
		}

		//------------------------------------------------------------------ connections

		internal void send_data(NetConnection conn, NetOutgoingMessage msg)
		{
			lock (m_lock)
			{
				if (NetConnectionStatus.Disconnected == conn.Status)
				{
					return;
				}
				send(conn, c_data, null, bits_of(msg));
			}
		}

		internal void approve(NetConnection conn, NetOutgoingMessage hail)
		{
			lock (m_lock)
			{
				if (NetConnectionStatus.ReceivedInitiation != conn.Status)
				{
					return;
				}
				conn.m_local_hail = bits_of(hail);
				send(conn, c_connect_response, null, conn.m_local_hail);
				set_status(conn, NetConnectionStatus.RespondedConnect, string.Empty);
			}
		}

		internal void close(NetConnection conn, string reason, bool tell_remote)
		{
			lock (m_lock)
			{
				if (NetConnectionStatus.Disconnected == conn.Status)
				{
					return;
				}
				if (tell_remote)
				{
					send(conn, c_disconnect, reason ?? string.Empty, null);
				}
				m_connections.Remove(conn.m_remote);
				set_status(conn, NetConnectionStatus.Disconnected, reason ?? string.Empty);
			}
		}

		void set_status(NetConnection conn, NetConnectionStatus status, string reason)
		{
			conn.Status = status;
			if (m_config.IsMessageTypeEnabled(NetIncomingMessageType.StatusChanged))
			{
				NetIncomingMessage msg = new NetIncomingMessage();
				msg.Write((byte)status);
				msg.Write(reason);
				enqueue(msg, NetIncomingMessageType.StatusChanged, conn);
			}
		}

		void enqueue(NetIncomingMessage msg, NetIncomingMessageType type, NetConnection conn)
		{
			msg.MessageType = type;
			msg.SenderConnection = conn;
			msg.SenderEndpoint = conn.m_remote;
			m_received.Enqueue(msg);
		}

		//------------------------------------------------------------------ datagrams

		// A hail or data body travels as its bit count and bytes.
		static byte[] bits_of(NetBuffer msg)
		{
			if (null == msg)
			{
				return null;
			}
			NetOutgoingMessage body = new NetOutgoingMessage();
			body.Write(msg.LengthBits);
			body.Write(msg);
			byte[] bytes = new byte[body.LengthBytes];
			Array.Copy(body.Data, bytes, bytes.Length);
			return bytes;
		}

		static NetIncomingMessage message_of(NetIncomingMessage packet)
		{
			int bits = packet.ReadInt32();
			if (bits < 0)
			{
				return null;
			}
			NetIncomingMessage msg = new NetIncomingMessage();
			msg.Data = packet.ReadBytes((bits + 7) >> 3);
			msg.LengthBits = bits;
			return msg;
		}

		void send_connect(NetConnection conn)
		{
			send(conn, c_connect, m_config.m_app_identifier, conn.m_local_hail);
		}

		void send(NetConnection conn, byte kind, string text, byte[] body)
		{
			NetOutgoingMessage packet = new NetOutgoingMessage();
			packet.Write(kind);
			if (null != text)
			{
				packet.Write(text);
			}
			if (null != body)
			{
				packet.Write(body);
			}
			else if (c_connect == kind || c_connect_response == kind)
			{
				packet.Write(-1);
			}
			try
			{
				m_socket.SendTo(packet.Data, packet.LengthBytes, SocketFlags.None, conn.m_remote);
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			conn.m_last_sent = now();
		}

		double now()
		{
			return m_clock.Elapsed.TotalSeconds;
		}

		void run()
		{
			byte[] buffer = new byte[65536];
			while (m_running)
			{
				try
				{
					while (m_socket.Poll(10000, SelectMode.SelectRead))
					{
						EndPoint from = new IPEndPoint(IPAddress.Any, 0);
						int length = m_socket.ReceiveFrom(buffer, ref from);
						byte[] datagram = new byte[length];
						Array.Copy(buffer, datagram, length);
						lock (m_lock)
						{
							receive((IPEndPoint)from, datagram);
						}
					}
				}
				catch (SocketException)
				{
				}
				catch (NetException)
				{
				}
				lock (m_lock)
				{
					heartbeat();
				}
			}
		}

		void receive(IPEndPoint from, byte[] datagram)
		{
			NetIncomingMessage packet = new NetIncomingMessage();
			packet.Data = datagram;
			packet.LengthBytes = datagram.Length;
			byte kind = packet.ReadByte();

			NetConnection conn;
			if (!m_connections.TryGetValue(from, out conn))
			{
				if (c_connect == kind)
				{
					receive_connect(from, packet);
				}
				return;
			}
			conn.m_last_heard = now();

			switch (kind)
			{
			case c_connect:
				// our answer was lost: answer again
				if (NetConnectionStatus.RespondedConnect == conn.Status)
				{
					send(conn, c_connect_response, null, conn.m_local_hail);
				}
				break;
			case c_connect_response:
				if (NetConnectionStatus.InitiatedConnect == conn.Status)
				{
					conn.RemoteHailMessage = hail_of(conn, packet);
					set_status(conn, NetConnectionStatus.Connected, string.Empty);
				}
				send(conn, c_established, null, null);
				break;
			case c_established:
				if (NetConnectionStatus.RespondedConnect == conn.Status)
				{
					set_status(conn, NetConnectionStatus.Connected, string.Empty);
				}
				break;
			case c_data:
				// data before the handshake's last packet means that packet was lost
				if (NetConnectionStatus.RespondedConnect == conn.Status)
				{
					set_status(conn, NetConnectionStatus.Connected, string.Empty);
				}
				if (NetConnectionStatus.Connected == conn.Status)
				{
					NetIncomingMessage msg = message_of(packet);
					if (null != msg)
					{
						enqueue(msg, NetIncomingMessageType.Data, conn);
					}
				}
				break;
			case c_disconnect:
				close(conn, packet.ReadString(), false);
				break;
			}
		}

		void receive_connect(IPEndPoint from, NetIncomingMessage packet)
		{
			NetConnection conn = new NetConnection(this, from);
			if (m_config.m_app_identifier != packet.ReadString())
			{
				send(conn, c_disconnect, "Wrong application identifier!", null);
				return;
			}
			conn.m_last_heard = now();
			conn.RemoteHailMessage = hail_of(conn, packet);
			m_connections.Add(from, conn);
			set_status(conn, NetConnectionStatus.ReceivedInitiation, string.Empty);

			if (m_config.IsMessageTypeEnabled(NetIncomingMessageType.ConnectionApproval))
			{
				NetIncomingMessage request = new NetIncomingMessage();
				if (null != conn.RemoteHailMessage)
				{
					request.Write(conn.RemoteHailMessage);
				}
				enqueue(request, NetIncomingMessageType.ConnectionApproval, conn);
			}
			else
			{
				approve(conn, null);
			}
		}

		NetIncomingMessage hail_of(NetConnection conn, NetIncomingMessage packet)
		{
			NetIncomingMessage hail = message_of(packet);
			if (null != hail)
			{
				hail.SenderConnection = conn;
				hail.SenderEndpoint = conn.m_remote;
			}
			return hail;
		}

		void heartbeat()
		{
			double t = now();
			foreach (NetConnection conn in new List<NetConnection>(m_connections.Values))
			{
				if (m_config.ConnectionTimeout < t - conn.m_last_heard)
				{
					close(conn, NetConnectionStatus.InitiatedConnect == conn.Status ?
						"Failed to establish connection - no response from remote host" : "Connection timed out", false);
					continue;
				}
				switch (conn.Status)
				{
				case NetConnectionStatus.InitiatedConnect:
					if (c_handshake_resend < t - conn.m_last_sent)
					{
						send_connect(conn);
					}
					break;
				case NetConnectionStatus.RespondedConnect:
					if (c_handshake_resend < t - conn.m_last_sent)
					{
						send(conn, c_connect_response, null, conn.m_local_hail);
					}
					break;
				case NetConnectionStatus.Connected:
					if (m_config.PingInterval < t - conn.m_last_sent)
					{
						send(conn, c_ping, null, null);
					}
					break;
				}
			}
		}
	}
}
