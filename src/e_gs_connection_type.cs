/// <summary>
/// Five connection kinds on one line, valued from FIRST_CONNECTION at 0 to RECOVERY_CONNECTION at
/// 4.
/// </summary>
public enum e_gs_connection_type
{
	FIRST_CONNECTION, CONNECTION, RECONNECTION, GS_CHANGE_CONNECTION, RECOVERY_CONNECTION,
}
