using UnityEngine;

/// <summary>
/// Takes the response type nested in FenteRio.packet_gacha_play.
/// </summary>
public delegate void query_gacha_play_rep( FenteRio.packet_gacha_play.response _resp );
