// Stand-in for the game's web API server (not the game's server): HTTP POST /on_* with the JSON
// body the client's packets write (src/FenteRio/packet*.cs), replies as packet.is_readable and
// read take them ('0' + plain JSON). It keeps one account per account id in memory: /on_login
// answers "nickname is required" until a nickname is sent and "nickname duplication" for a
// nickname another account holds, then a token, the player and the basis table the login reader
// needs (a game-coin row per coin the client reads); /on_relogin gives the player a new token; a
// request whose token it did not give gets the "session has expired" error. Every other /on_*
// gets an empty success body its packet's read accepts. It holds no game rules: no rewards, no
// results. Each request it received (pid and token) is kept for tests (seen()).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

namespace servers
{
	public class web_api_server
	{
		public class account
		{
			public string account_id;
			public string player_id;
			public string nickname;
		}

		public class seen_request
		{
			public string pid;
			public string token;
			public string body;
		}

		// The pids whose packet reads a JSON array, and those whose read takes only an empty body
		// (for the shop and event infos: nothing newer than the client's); every other pid gets an
		// empty object.
		static readonly HashSet<string> s_list_pids = new HashSet<string>
		{
			"/on_buddy_select_recommended", "/on_gift_battery", "/on_hd_get_list", "/on_invite_kakao",
			"/on_load_avatar_book", "/on_mission_select", "/on_pvp2_history", "/on_pvp2_ranking2",
			"/on_pvp_matching", "/on_rvr_matching", "/on_select_random_helper",
			"/on_select_user_info_by_account_id", "/on_select_user_update_info", "/on_tpvp_history",
			"/on_tpvp_ranking",
		};
		static readonly HashSet<string> s_empty_pids = new HashSet<string>
		{
			"/on_shop_info_select", "/on_event_info_select", "/on_avatar_evolution2", "/on_buddy_summon",
			"/on_buddy_summon_crusader",
		};

		readonly web_host m_host;
		readonly object m_lock = new object();
		readonly Dictionary<string, account> m_accounts = new Dictionary<string, account>();
		readonly Dictionary<string, account> m_tokens = new Dictionary<string, account>();
		readonly List<seen_request> m_seen = new List<seen_request>();
		readonly HashSet<string> m_refused = new HashSet<string>();
		int m_next_player = 1;

		public web_api_server(web_host host)
		{
			m_host = host;
		}

		// The requests received so far, in order.
		public List<seen_request> seen()
		{
			lock (m_lock)
				return new List<seen_request>(m_seen);
		}

		// A test's own call: the pid is answered 404 (no handler) from now on.
		public void refuse(string pid)
		{
			lock (m_lock)
				m_refused.Add(pid);
		}

		// The account of a token this stand-in gave, or null.
		public account find_token(string token)
		{
			lock (m_lock)
			{
				account found;
				return null != token && m_tokens.TryGetValue(token, out found) ? found : null;
			}
		}

		public account find_account(string account_id)
		{
			lock (m_lock)
			{
				account found;
				return null != account_id && m_accounts.TryGetValue(account_id, out found) ? found : null;
			}
		}

		public void serve(HttpListenerContext context)
		{
			string pid = context.Request.Url.AbsolutePath;
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			Dictionary<string, JsonElement> request = parse(body);
			string token = text(request, "token");
			lock (m_lock)
			{
				m_seen.Add(new seen_request { pid = pid, token = token, body = body });
				if (m_refused.Contains(pid))
				{
					web_host.reply(context, 404, "text/plain", "Not Found");
					return;
				}
			}

			string reply;
			if ("/on_login" == pid)
				reply = login(request);
			else if ("/on_relogin" == pid)
				reply = relogin(request);
			else if (null == find_token(token))
				reply = to_json(new Dictionary<string, object> { { "err", "system_fail" }, { "msg", "session has expired" } });
			else if ("/on_chat_channel_guide" == pid)
				reply = to_json(new Dictionary<string, object> { { "ch_name", text(request, "ch_name") ?? "1" }, { "host", web_host.host }, { "port", m_host.port } });
			else if (s_empty_pids.Contains(pid))
				reply = string.Empty;
			else
				reply = s_list_pids.Contains(pid) ? "[]" : "{}";

			web_host.reply(context, 200, "text/plain", 0 == reply.Length ? reply : "0" + reply);
		}

		string login(Dictionary<string, JsonElement> request)
		{
			string account_id = text(request, "_account_id");
			string nickname = text(request, "_nickname");
			account player;
			lock (m_lock)
			{
				if (string.IsNullOrEmpty(account_id))
					return to_json(new Dictionary<string, object> { { "err", "system_fail" }, { "msg", "account id is required" } });
				if (!m_accounts.TryGetValue(account_id, out player))
				{
					player = new account { account_id = account_id, player_id = "p" + m_next_player++ };
					m_accounts.Add(account_id, player);
				}
				if (!string.IsNullOrEmpty(nickname) && nickname != player.nickname)
				{
					foreach (account other in m_accounts.Values)
						if (other != player && nickname == other.nickname)
							return to_json(new Dictionary<string, object> { { "msg", "nickname duplication" } });
					player.nickname = nickname;
				}
				if (string.IsNullOrEmpty(player.nickname))
					return to_json(new Dictionary<string, object> { { "msg", "nickname is required" } });
			}

			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			List<object> coin_basis = new List<object>();
			foreach (string coin in new[] { "STAMINA", "ENERGY", "SP" })
				coin_basis.Add(new Dictionary<string, object> { { "type", coin }, { "charge_count", 1 }, { "max_charge_count", 10 }, { "charge_min", 5 } });
			Dictionary<string, object> player_dic = new Dictionary<string, object>
			{
				{ "_id", player.player_id }, { "account_id", player.account_id }, { "name", player.nickname },
			};
			return to_json(new Dictionary<string, object>
			{
				{ "token", new_token(player) },
				{ "server_unxs", now },
				{ "server_open_unxs", now },
				{ "server_local_time_offset", 0 },
				{ "has_mail", false },
				{ "table_game_coin_basis", coin_basis },
				{ "player_info", new Dictionary<string, object> { { "player", player_dic } } },
			});
		}

		string relogin(Dictionary<string, JsonElement> request)
		{
			account player = null;
			lock (m_lock)
			{
				string player_id = text(request, "_aid");
				foreach (account known in m_accounts.Values)
					if (player_id == known.player_id)
						player = known;
			}
			if (null == player)
				return to_json(new Dictionary<string, object> { { "err", "system_fail" }, { "msg", "account is not found" } });
			return to_json(new Dictionary<string, object> { { "token", new_token(player) } });
		}

		string new_token(account player)
		{
			string token = Guid.NewGuid().ToString("N");
			lock (m_lock)
				m_tokens[token] = player;
			return token;
		}

		static Dictionary<string, JsonElement> parse(string body)
		{
			try
			{
				return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(body) ?? new Dictionary<string, JsonElement>();
			}
			catch (JsonException)
			{
				return new Dictionary<string, JsonElement>();
			}
		}

		static string text(Dictionary<string, JsonElement> request, string key)
		{
			JsonElement value;
			if (!request.TryGetValue(key, out value) || JsonValueKind.Null == value.ValueKind)
				return null;
			return JsonValueKind.String == value.ValueKind ? value.GetString() : value.GetRawText();
		}

		public static string to_json(object value)
		{
			return JsonSerializer.Serialize(value);
		}
	}
}
