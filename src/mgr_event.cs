using UnityEngine;

/// <summary>
/// Holds what the running event scene gives the HUD: its minimap, which mgr_gui takes at
/// init_stage. Nothing sets it yet.
/// </summary>
public class mgr_event : MonoBehaviour
{
	public static GameObject _info_minimap = null;
}
