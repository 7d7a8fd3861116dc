using UnityEngine;

using FenteRio;
/// <summary>
/// user_info resolves through the using FenteRio line above.
/// </summary>
public delegate void query_pvp_matching(user_info p_user_info);
