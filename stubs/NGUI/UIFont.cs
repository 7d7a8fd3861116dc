// Stand-in for NGUI's UIFont: a bitmap font asset. Nothing draws text here, so it holds nothing.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
