/// <summary>
/// Ids of the packets the clients send each other, directly or relayed by the game server
/// (MPID_GU_RELAY_PACKET). They share the Int16 id field with qualalio.eMobilePid, so they start
/// above its codes; Network hands every id that is no eMobilePid case to OnCustomPacket. The ids
/// also name acknowledgements (mgr_obj.set_ack_value): ui_panel_wait waits for 20003, the
/// load-complete one.
/// </summary>
public enum eCustomPid
{
	MCPID_UU_TEST = 20001,
	CPID_HC_START_LOAD = 20002,
	CPID_CB_COMP_LOAD = 20003,
}
