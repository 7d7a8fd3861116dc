// Stand-in for NGUI's UISpriteAnimation: flips a sprite through atlas frames. Only switched on and
// off by the code; nothing is drawn here.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
}
