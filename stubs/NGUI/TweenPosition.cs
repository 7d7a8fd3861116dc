// Stand-in for NGUI's TweenPosition: moves the object from -> to (local position, or world
// position with worldSpace).
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace = false;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		Vector3 v = from * (1f - factor) + to * factor;
		if (worldSpace)
		{
			transform.position = v;
		}
		else
		{
			transform.localPosition = v;
		}
	}
}
