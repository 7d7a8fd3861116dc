// Stand-in for NGUI's UIRoot: the top of a UI, laid out for a fixed virtual screen height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public int activeHeight
	{
		get { return manualHeight; }
	}

	// UI units per screen pixel.
	public float pixelSizeAdjustment
	{
		get { return Screen.height > 0 ? (float)activeHeight / Screen.height : 1f; }
	}
}
