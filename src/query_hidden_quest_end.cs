using UnityEngine;

/// <summary>
/// Takes the response type nested in FenteRio.packet_hidden_dungeon_end.
/// </summary>
public delegate void query_hidden_quest_end( FenteRio.packet_hidden_dungeon_end.response _resp );
