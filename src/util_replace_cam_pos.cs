using UnityEngine;

/// <summary>
/// Scene slot for the component that replaces the camera position (mgr_blackboard holds it; no
/// code calls into it).
/// </summary>
public class util_replace_cam_pos : MonoBehaviour
{
}
