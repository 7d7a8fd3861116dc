using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The spawn points of a siege, by slot index (obj_siege.get_spawn_pos).
/// </summary>
public class db_pos_spawn : MonoBehaviour
{
	public List<Transform> _lst_tf = new List<Transform>();
}
