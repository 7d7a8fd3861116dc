namespace FenteRio
{
	/// <summary>
	/// Flags of a packet_tran_rule. e_non and e_send_block_ignore alone never block; a rule with
	/// other flags blocks its pid while in flight (or cooling), and e_entire_send_block_flag
	/// blocks every other pid too.
	/// </summary>
	[System.Flags]
	public enum e_packet_rule_flag
	{
		e_non = 0,
		e_send_block_ignore = 1,
		e_in_blocking_latest_packet_rep = 2,
		e_entire_send_block_flag = 4,
	}
}
