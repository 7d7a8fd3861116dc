using UnityEngine;

/// <summary>
/// Takes the response type nested in FenteRio.packet_quest_reward_select.
/// </summary>
public delegate void query_quest_rw_select( FenteRio.packet_quest_reward_select.response _resp );
