using UnityEngine;

/// <summary>
/// buff_target is reached through the ZENVOVIA namespace by its full name.
/// </summary>
public delegate void query_check_target( trigger_skill p_skill, ZENVOVIA.buff_target p_buff );
