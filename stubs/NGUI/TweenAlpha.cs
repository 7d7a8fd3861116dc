// Stand-in for NGUI's TweenAlpha: fades the object's widget or panel from -> to.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIRect rect = GetComponent<UIRect>();
		if (null != rect)
		{
			rect.alpha = Mathf.Lerp(from, to, factor);
		}
	}
}
