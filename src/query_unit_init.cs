using UnityEngine;

// Unit 초기화
public delegate void query_unit_init( GameObject p_root, GameObject p_obj, int idx, int code );
