using UnityEngine;

// Buff
public delegate void query_buff( obj_buff p_buff, obj_container p_owner );
