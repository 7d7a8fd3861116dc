// Stand-in for the game's chat channel server (not the game's server): the WebSocket that
// FenteRio.web.cs_connect opens at /access?token=..&ch=.. (frames as FenteRio.ws_packet writes and
// reads them). A token the web API stand-in did not give is refused; a chat line
// (NORMAL_CHAT, data = the text) goes to every client on that channel, sender included, as
// NORMAL_CHAT with data [sender's nickname, text].
using System.Collections.Generic;
using System.Net;
using System.Net.WebSockets;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using FenteRio;

namespace servers
{
	public class chat_server
	{
		class client
		{
			public WebSocket socket;
			public string channel;
			public string name;
			public readonly SemaphoreSlim send_lock = new SemaphoreSlim(1);
		}

		readonly web_api_server m_web_api;
		readonly List<client> m_clients = new List<client>();

		public chat_server(web_api_server web_api)
		{
			m_web_api = web_api;
		}

		public async Task accept(HttpListenerContext context)
		{
			web_api_server.account player = m_web_api.find_token(context.Request.QueryString["token"]);
			if (null == player)
			{
				web_host.reply(context, 401, "text/plain", "session has expired");
				return;
			}
			HttpListenerWebSocketContext ws = await context.AcceptWebSocketAsync(null);
			client self = new client { socket = ws.WebSocket, channel = context.Request.QueryString["ch"], name = player.nickname };
			lock (m_clients)
				m_clients.Add(self);
			try
			{
				string text;
				while (null != (text = await web_host.receive_text(self.socket)))
				{
					JsonElement frame = JsonDocument.Parse(text).RootElement;
					JsonElement data;
					if ((int)ws_packet.PID.NORMAL_CHAT != frame.GetProperty("pid").GetInt32() || !frame.TryGetProperty("data", out data))
						continue;
					string line = web_api_server.to_json(new Dictionary<string, object> { { "pid", (int)ws_packet.PID.NORMAL_CHAT }, { "data", new object[] { self.name, data.ToString() } } });
					List<client> channel = new List<client>();
					lock (m_clients)
						foreach (client other in m_clients)
							if (other.channel == self.channel)
								channel.Add(other);
					foreach (client other in channel)
						await web_host.send_text(other.socket, other.send_lock, line);
				}
			}
			finally
			{
				lock (m_clients)
					m_clients.Remove(self);
			}
		}
	}
}
