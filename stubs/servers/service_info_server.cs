// Stand-in for the game's service-info server (not the game's server): /service_info answers the
// JSON that FenteRio.service_info reads (service open, one patch entry per market, a notice,
// three server groups whose url is the web API stand-in, terms and event pages, server_addr =
// the web API stand-in); /on_service_info_select answers the server status (group 2 is the new,
// recommended one) and the player of a known account on group 1. It also serves the notice list
// XML of mgr_wrap_native (/notice_info.xml), the event XML (/event_info.xml, no events) and a
// plain page for every other path (notice, terms, event and coupon pages).
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;

namespace servers
{
	public class service_info_server
	{
		readonly web_host m_host;
		readonly web_api_server m_web_api;

		public service_info_server(web_host host, web_api_server web_api)
		{
			m_host = host;
			m_web_api = web_api;
		}

		public void serve(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			if ("/service_info" == path)
				web_host.reply(context, 200, "application/json", web_api_server.to_json(service_info()));
			else if ("/on_service_info_select" == path)
				web_host.reply(context, 200, "application/json", web_api_server.to_json(server_status(context)));
			else if ("/notice_info.xml" == path)
				web_host.reply(context, 200, "text/xml", "<notice_info><sequence>1</sequence></notice_info>");
			else if ("/event_info.xml" == path)
				web_host.reply(context, 200, "text/xml", "<data><event><lst></lst></event></data>");
			else
				web_host.reply(context, 200, "text/html", "<html><body>" + WebUtility.HtmlEncode(path) + "</body></html>");
		}

		Dictionary<string, object> service_info()
		{
			string url = m_host.url;
			List<object> patch_list = new List<object>();
			foreach (string market in new[] { "google", "nstore", "onestore", "apple" })
				patch_list.Add(new Dictionary<string, object> { { "type", market }, { "min", "1.0.0" }, { "cur", "1.0.0" }, { "app_url", url + "/app" }, { "bundle_url", url + "/bundle" } });
			return new Dictionary<string, object>
			{
				{ "name", "stand-in" },
				{ "status", 1 },
				{ "patch_list", patch_list },
				{ "popup_list", new object[] { new Dictionary<string, object> { { "type", "NORM" }, { "start_unxs", 0 }, { "end_unxs", 4102444800L }, { "title", "Notice" }, { "msg", "The game servers are stand-ins." }, { "url", url + "/notice?Seq=1" } } } },
				{ "server_addr", url },
				{ "select_account_url", url },
				{ "gsg_list", new object[] { group(1, "NORMAL"), group(2, "NEW"), group(3, "FULL") } },
				{ "terms_url_list", new object[] { url + "/terms/service", url + "/terms/privacy" } },
				{ "event_info_ver", 1 },
				{ "event_info_url", url + "/event_info.xml" },
				{ "coupon_url", url + "/coupon" },
				{ "ui_list", new object[0] },
			};
		}

		Dictionary<string, object> group(int code, string status)
		{
			return new Dictionary<string, object> { { "code", code }, { "url", m_host.url }, { "name", "server " + code }, { "status", status } };
		}

		Dictionary<string, object> server_status(HttpListenerContext context)
		{
			string account_id = null;
			try
			{
				string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
				JsonElement acc_id;
				if (JsonDocument.Parse(body).RootElement.TryGetProperty("acc_id", out acc_id))
					account_id = acc_id.ToString();
			}
			catch (JsonException)
			{
			}

			List<object> players = new List<object>();
			web_api_server.account player = m_web_api.find_account(account_id);
			if (null != player)
				players.Add(new Dictionary<string, object> { { "gsgc", 1 }, { "_id", player.player_id }, { "account_id", player.account_id }, { "name", player.nickname } });
			return new Dictionary<string, object>
			{
				{ "server_status", new Dictionary<string, object>
					{
						{ "status", new Dictionary<string, object> { { "1", "NORMAL" }, { "2", "NEW" }, { "3", "FULL" } } },
						{ "ccu", new Dictionary<string, object>() },
						{ "tcu", new Dictionary<string, object>() },
					} },
				{ "players", players },
			};
		}
	}
}
