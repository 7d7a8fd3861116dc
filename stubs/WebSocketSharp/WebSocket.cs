// Stand-in for websocket-sharp's WebSocketSharp.WebSocket and its event args: the members the web
// client uses (src/FenteRio/web.connection.cs), on System.Net.WebSockets.ClientWebSocket. The package
// (WebSocketSharp-netstandard 1.0.1) calls delegate BeginInvoke, which net10.0 refuses. As in
// websocket-sharp, the events are raised on background threads: OnOpen once connected,
// OnMessage per text or binary message, OnError on a failure, then OnClose once.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace WebSocketSharp
{
	public class MessageEventArgs : EventArgs
	{
		internal MessageEventArgs(byte[] rawData)
		{
			RawData = rawData;
			Data = Encoding.UTF8.GetString(rawData);
		}

		public string Data { get; private set; }
		public byte[] RawData { get; private set; }
	}

	public class ErrorEventArgs : EventArgs
	{
		internal ErrorEventArgs(string message, Exception exception)
		{
			Message = message;
			Exception = exception;
		}

		public string Message { get; private set; }
		public Exception Exception { get; private set; }
	}

	public class CloseEventArgs : EventArgs
	{
		internal CloseEventArgs(ushort code, string reason)
		{
			Code = code;
			Reason = reason;
		}

		public ushort Code { get; private set; }
		public string Reason { get; private set; }
	}

	public class WebSocket
	{
		readonly Uri m_uri;
		readonly ClientWebSocket m_socket = new ClientWebSocket();
		readonly object m_send_lock = new object();
		Task m_send = Task.CompletedTask;
		int m_closed;

		public WebSocket(string url, params string[] protocols)
		{
			// Only a malformed url throws here, while websocket-sharp also throws
			// ArgumentException for a scheme other than ws or wss.
			m_uri = new Uri(url);
			foreach (string protocol in protocols)
				m_socket.Options.AddSubProtocol(protocol);
		}

		public event EventHandler OnOpen;
		public event EventHandler<MessageEventArgs> OnMessage;
		public event EventHandler<ErrorEventArgs> OnError;
		public event EventHandler<CloseEventArgs> OnClose;

		public void ConnectAsync()
		{
			Task.Run(async () =>
			{
				try
				{
					await m_socket.ConnectAsync(m_uri, CancellationToken.None);
				}
				catch (Exception e)
				{
					error("An error has occurred during a connect.", e);
					closed(1006, string.Empty);
					return;
				}
				raise_open();
				await receive();
			});
		}

		// Sends the close frame; OnClose follows when the server answers it.
		public void Close()
		{
			if (WebSocketState.Open != m_socket.State)
			{
				m_socket.Abort();
				closed(1005, string.Empty);
				return;
			}
			try
			{
				// If the server has not answered in 5 seconds, this returns with nothing closed or
				// raised, unlike websocket-sharp, whose Close raises OnClose itself once its wait
				// time is up.
				m_socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).Wait(5000);
			}
			catch (Exception e)
			{
				error("An error has occurred during a close.", e);
				closed(1006, string.Empty);
			}
		}

		// Sends are queued one after another; completed gets whether the text went out.
		public void SendAsync(string data, Action<bool> completed)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(data);
			lock (m_send_lock)
			{
				m_send = m_send.ContinueWith(async _ =>
				{
					bool sent = false;
					try
					{
						await m_socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
						sent = true;
					}
					catch (Exception e)
					{
						error("An error has occurred during a send.", e);
					}
					if (null != completed)
						completed(sent);
				}).Unwrap();
			}
		}

		async Task receive()
		{
			byte[] buffer = new byte[8192];
			MemoryStream message = new MemoryStream();
			try
			{
				while (true)
				{
					WebSocketReceiveResult result = await m_socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
					if (WebSocketMessageType.Close == result.MessageType)
					{
						if (WebSocketState.CloseReceived == m_socket.State)
							await m_socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
						closed((ushort)(result.CloseStatus ?? WebSocketCloseStatus.Empty), result.CloseStatusDescription ?? string.Empty);
						return;
					}
					message.Write(buffer, 0, result.Count);
					if (!result.EndOfMessage)
						continue;
					byte[] raw = message.ToArray();
					message.SetLength(0);
					raise_message(raw);
				}
			}
			catch (Exception e)
			{
				if (0 == m_closed)
					error("An exception has occurred while receiving.", e);
				closed(1006, string.Empty);
			}
		}

		void raise_open()
		{
			EventHandler handler = OnOpen;
			if (null != handler)
				handler(this, EventArgs.Empty);
		}

		void raise_message(byte[] raw)
		{
			EventHandler<MessageEventArgs> handler = OnMessage;
			if (null != handler)
				handler(this, new MessageEventArgs(raw));
		}

		void error(string message, Exception exception)
		{
			EventHandler<ErrorEventArgs> handler = OnError;
			if (null != handler)
				handler(this, new ErrorEventArgs(message, exception));
		}

		void closed(ushort code, string reason)
		{
			if (0 != Interlocked.Exchange(ref m_closed, 1))
				return;
			EventHandler<CloseEventArgs> handler = OnClose;
			if (null != handler)
				handler(this, new CloseEventArgs(code, reason));
		}
	}
}
