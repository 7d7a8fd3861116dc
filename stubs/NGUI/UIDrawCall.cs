// Stand-in for NGUI's UIDrawCall: the batch a panel draws widgets in, with its render queue.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public int renderQueue;
}
