using System;

namespace FenteRio
{
	/// <summary>
	/// Send rules of the web requests. packet_transaction blocks a pid that has no rule, so every
	/// packet of the client gets one: a pid is held back while its own request is in flight, and
	/// once it has had a reply, the request held back gets that latest reply again.
	/// </summary>
	public class web_packet_tran : packet_transaction
	{
		public override void create()
		{
			foreach (Type _type in typeof(packet).Assembly.GetTypes())
			{
				if (false == _type.IsSubclassOf(typeof(packet)) || _type.IsAbstract || null == _type.GetConstructor(Type.EmptyTypes))
					continue;

				packet _packet = (packet)Activator.CreateInstance(_type);
				create_rule(e_packet_rule_flag.e_in_blocking_latest_packet_rep, _packet._pid);
			}

			// The buddy refresh is cooled; on_buddy_select_refresh_rep lifts the cooldown when the
			// server reports changes.
			create_rule(e_packet_rule_flag.e_in_blocking_latest_packet_rep, 3000, "/on_buddy_select_refresh");
		}

		public override void on_intran_rep(object _packet)
		{
			web.singleton.route((packet)_packet);
		}
	}
}
