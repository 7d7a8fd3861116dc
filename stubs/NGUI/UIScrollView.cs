// Stand-in for NGUI's UIScrollView: an object whose content scrolls by moving it (and its panel's
// clipOffset the other way). ResetPosition scrolls back to where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	bool mSaved;
	Vector3 mStartPosition;
	Vector2 mStartOffset;

	void Awake()
	{
		save();
	}

	void save()
	{
		mSaved = true;
		mStartPosition = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (null != panel)
		{
			mStartOffset = panel.clipOffset;
		}
	}

	public void ResetPosition()
	{
		if (!mSaved)
		{
			save();
		}
		transform.localPosition = mStartPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (null != panel)
		{
			panel.clipOffset = mStartOffset;
		}
	}
}
