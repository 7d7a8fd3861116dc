namespace FenteRio
{
	/// <summary>
	/// Send rule of the chat channel: one chat message per second.
	/// </summary>
	public class ws_packet_tran : packet_transaction
	{
		public override void create()
		{
			create_rule(e_packet_rule_flag.e_in_blocking_latest_packet_rep, 1000, ws_packet.PID.NORMAL_CHAT.ToString());
		}
	}
}
