using UnityEngine;

/// <summary>
/// Takes the response type nested in FenteRio.packet_quest_end.
/// </summary>
public delegate void query_quest_end( FenteRio.packet_quest_end.response _resp );
