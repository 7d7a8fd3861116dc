/// <summary>
/// Battle packet ids. packet_ch_ack.e_ack_type names the acknowledgements a character sends the
/// other clients (mgr_wrap_net.send_uu_dh_ch_ack); each is an int command, sent as the packet id
/// and counted by mgr_obj.set_ack_value, so it sits in eCustomPid's range, past its ids.
/// </summary>
public class Packet_Battle
{
	public class packet_ch_ack
	{
		public static class e_ack_type
		{
			/// <summary>
			/// The turn order was picked (ui_panel_sel_turn).
			/// </summary>
			public const int e_sd = 20004;
		}
	}
}
