/// <summary>
/// Requests to the game server itself, not to a peer: pass a packet on to every peer, or to the
/// listed peers, that this client cannot reach directly (Network.send_all_client, send_to_client),
/// and a debug message. They share the Int16 id field with qualalio.eMobilePid, whose codes start
/// at 10, and take the ids below it.
/// </summary>
public enum ePrivateProtocol : short
{
	dbg_test = 1,
	client_send_all_client_request = 2,
	client_send_multi_client_request = 3,
}
