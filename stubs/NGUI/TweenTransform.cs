// Stand-in for NGUI's TweenTransform: moves and turns the object from the from transform to the to
// transform (world position and rotation); without from it starts where the object first was.
using UnityEngine;

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	bool mCached;
	Vector3 mPos;
	Quaternion mRot;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (null == to)
		{
			return;
		}
		Transform t = transform;
		if (!mCached)
		{
			mCached = true;
			mPos = t.position;
			mRot = t.rotation;
		}
		Vector3 p = null != from ? from.position : mPos;
		Quaternion r = null != from ? from.rotation : mRot;
		t.position = p * (1f - factor) + to.position * factor;
		t.rotation = Quaternion.Slerp(r, to.rotation, factor);
	}
}
