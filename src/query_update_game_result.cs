using UnityEngine;

/// <summary>
/// Takes the response type nested in FenteRio.packet_update_game_result.
/// </summary>
public delegate void query_update_game_result( FenteRio.packet_update_game_result.response _resp );
