// Stand-in for the game's dungeon channel server (not the game's server): the WebSocket that
// FenteRio.web.dcs_connect opens at /access?token=..&d_id=.. (frames as FenteRio.ws_packet writes
// and reads them). A token the web API stand-in did not give is refused. It keeps each dungeon's
// boss HP in memory (boss_max_hp at first): on connect it sends DUNGEON_ENTER [d_id, 0, members,
// 0, boss HP]; an attack (data = damage) is answered with the boss HP less the damage; an exit
// (data = is_dead) is acknowledged with DUNGEON_EXIT [d_id, is_dead, boss HP, members, damage the
// client sent]; a client counts as a member until its socket closes.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.WebSockets;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using FenteRio;

namespace servers
{
	public class dungeon_server
	{
		public long boss_max_hp = 1000000;

		readonly web_api_server m_web_api;
		readonly Dictionary<string, long> m_boss_hp = new Dictionary<string, long>();
		readonly Dictionary<string, int> m_members = new Dictionary<string, int>();

		public dungeon_server(web_api_server web_api)
		{
			m_web_api = web_api;
		}

		public async Task accept(HttpListenerContext context)
		{
			if (null == m_web_api.find_token(context.Request.QueryString["token"]))
			{
				web_host.reply(context, 401, "text/plain", "session has expired");
				return;
			}
			string dungeon_id = context.Request.QueryString["d_id"];
			HttpListenerWebSocketContext ws = await context.AcceptWebSocketAsync(null);
			WebSocket socket = ws.WebSocket;
			SemaphoreSlim send_lock = new SemaphoreSlim(1);
			long damage_sent = 0;
			long hp;
			int members;
			lock (m_boss_hp)
			{
				if (!m_boss_hp.TryGetValue(dungeon_id, out hp))
					m_boss_hp[dungeon_id] = hp = boss_max_hp;
				m_members.TryGetValue(dungeon_id, out members);
				m_members[dungeon_id] = ++members;
			}
			await web_host.send_text(socket, send_lock, frame(ws_packet.PID.DUNGEON_ENTER, new object[] { dungeon_id, 0, members, 0, hp }));

			string text;
			while (null != (text = await web_host.receive_text(socket)))
			{
				JsonElement request = JsonDocument.Parse(text).RootElement;
				ws_packet.PID pid = (ws_packet.PID)request.GetProperty("pid").GetInt32();
				string data = request.TryGetProperty("data", out JsonElement value) ? value.ToString() : "0";
				if (ws_packet.PID.DUNGEON_ATTACK == pid)
				{
					long damage = long.Parse(data);
					damage_sent += damage;
					lock (m_boss_hp)
						m_boss_hp[dungeon_id] = hp = Math.Max(0, m_boss_hp[dungeon_id] - damage);
					await web_host.send_text(socket, send_lock, frame(pid, hp));
				}
				else if (ws_packet.PID.DUNGEON_EXIT == pid)
				{
					lock (m_boss_hp)
					{
						hp = m_boss_hp[dungeon_id];
						members = m_members[dungeon_id];
					}
					await web_host.send_text(socket, send_lock, frame(pid, new object[] { dungeon_id, data, hp, members, damage_sent }));
				}
			}
			lock (m_boss_hp)
				m_members[dungeon_id]--;
		}

		static string frame(ws_packet.PID pid, object data)
		{
			return web_api_server.to_json(new Dictionary<string, object> { { "pid", (int)pid }, { "ret", 0 }, { "data", data } });
		}
	}
}
