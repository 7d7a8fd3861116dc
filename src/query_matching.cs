using UnityEngine;

/// <summary>
/// Same signature as query_pvp_matching, written with the full FenteRio path.
/// </summary>
public delegate void query_matching( FenteRio.user_info p_user_info );
