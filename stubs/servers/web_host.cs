// Stand-in host of the game's web servers (not the game's servers): one HttpListener on
// 127.0.0.1 and one port for the service info (service_info_server), the web API (web_api_server)
// and the chat and dungeon WebSockets (chat_server, dungeon_server); each request goes to the
// stand-in of its path. Port 0 takes a free port.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace servers
{
	public class web_host
	{
		public const string host = "127.0.0.1";

		public readonly int port;
		public readonly service_info_server service_info;
		public readonly web_api_server web_api;
		public readonly chat_server chat;
		public readonly dungeon_server dungeon;

		readonly HttpListener m_listener = new HttpListener();

		web_host(int port)
		{
			this.port = port;
			web_api = new web_api_server(this);
			service_info = new service_info_server(this, web_api);
			chat = new chat_server(web_api);
			dungeon = new dungeon_server(web_api);
		}

		// The address the client is given for the web API, the service info's server_addr.
		public string url { get { return "http://" + host + ":" + port; } }

		public static web_host start(int port)
		{
			if (0 == port)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			web_host server = new web_host(port);
			server.m_listener.Prefixes.Add("http://" + host + ":" + port + "/");
			server.m_listener.Start();
			Task.Run(server.accept);
			return server;
		}

		public void stop()
		{
			m_listener.Close();
		}

		async Task accept()
		{
			while (m_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await m_listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => serve(context));
			}
		}

		async Task serve(HttpListenerContext context)
		{
			try
			{
				string path = context.Request.Url.AbsolutePath;
				if (context.Request.IsWebSocketRequest && "/access" == path)
				{
					if (null != context.Request.QueryString["d_id"])
						await dungeon.accept(context);
					else
						await chat.accept(context);
					return;
				}
				if (path.StartsWith("/on_") && "/on_service_info_select" != path)
					web_api.serve(context);
				else
					service_info.serve(context);
			}
			catch (Exception e)
			{
				Console.WriteLine("servers: " + context.Request.Url + ": " + e.Message);
				try { context.Response.Abort(); } catch (Exception) { }
			}
		}

		// Writes a reply body (UTF-8) and closes the response.
		public static void reply(HttpListenerContext context, int status, string content_type, string body)
		{
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			context.Response.ContentType = content_type;
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		// The next text message of a WebSocket, or null once it closed (the close is answered).
		public static async Task<string> receive_text(WebSocket socket)
		{
			byte[] buffer = new byte[8192];
			MemoryStream message = new MemoryStream();
			while (true)
			{
				WebSocketReceiveResult result;
				try
				{
					result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
				}
				catch (Exception)
				{
					return null;
				}
				if (WebSocketMessageType.Close == result.MessageType)
				{
					try { await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None); } catch (Exception) { }
					return null;
				}
				message.Write(buffer, 0, result.Count);
				if (result.EndOfMessage)
					return Encoding.UTF8.GetString(message.ToArray());
			}
		}

		// Sends one text message; a socket sends one message at a time.
		public static async Task send_text(WebSocket socket, SemaphoreSlim send_lock, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			await send_lock.WaitAsync();
			try
			{
				await socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
			}
			catch (Exception)
			{
			}
			finally
			{
				send_lock.Release();
			}
		}
	}
}
