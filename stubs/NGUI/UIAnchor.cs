// Stand-in for NGUI's UIAnchor: keeps an object at a screen side; runOnlyOnce stops it after the
// first placement. Nothing is placed on a screen here, so it holds the flag only.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public bool runOnlyOnce = true;
}
