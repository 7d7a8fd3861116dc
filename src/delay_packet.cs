using UnityEngine;

/// <summary>
/// A character's position update that mgr_wrap_net holds back until its next send pass; a newer
/// one for the same character overwrites it. The objects are pooled and reused.
/// </summary>
public class delay_packet
{
	public eCustomPid _e_pid;
	public int _char_id;
	public Vector3 _pos;
	public Vector3 _dir;
}
