// Stand-in for NGUI's UIDragScrollView: lets drags on an item scroll its scroll view. There is no
// pointer here, so it is only switched on and off.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
