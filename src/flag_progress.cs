/*
 * A serializable pair of boolean flags, both false until set; mgr_loader keeps one as
 * _flag_progress.
 */
using UnityEngine;

[System.Serializable]
public class flag_progress
{
	public bool _b_table_base = false;
	public bool _b_table = false;
}
