// Stand-in for NGUI's TweenFOV: zooms the object's camera, field of view from -> to.
using UnityEngine;

public class TweenFOV : UITweener
{
	public float from = 45f;
	public float to = 45f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		Camera cam = GetComponent<Camera>();
		if (null != cam)
		{
			cam.fieldOfView = from * (1f - factor) + to * factor;
		}
	}
}
