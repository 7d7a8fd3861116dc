// Stand-in for NGUI's TypewriterEffect: types the label's text out charsPerSecond characters at a
// time from when it is enabled or ResetToBeginning is called; at the end, or on Finish, the whole
// text shows and onFinished runs. ResetToBeginning finishes a typing still under way first.
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UILabel mLabel;
	string mFullText = "";
	int mOffset;
	float mWait;
	bool mReset;
	bool mActive;

	void OnEnable()
	{
		mReset = true;
		mActive = true;
	}

	public void ResetToBeginning()
	{
		Finish();
		mReset = true;
		mActive = true;
	}

	void Update()
	{
		if (!mActive)
		{
			return;
		}
		if (mReset)
		{
			// The label's text is read when typing starts, so it may be set after the reset.
			mReset = false;
			mLabel = GetComponent<UILabel>();
			mFullText = null == mLabel ? "" : mLabel.text;
			mOffset = 0;
			mWait = 0f;
		}
		mWait -= Time.unscaledDeltaTime;
		while (mOffset < mFullText.Length && mWait <= 0f)
		{
			mOffset++;
			mWait += 1f / Mathf.Max(1, charsPerSecond);
		}
		if (null != mLabel)
		{
			mLabel.text = mFullText.Substring(0, mOffset);
		}
		if (mOffset >= mFullText.Length)
		{
			Finish();
		}
	}

	public void Finish()
	{
		if (!mActive)
		{
			return;
		}
		mActive = false;
		// The whole text comes back unless the label has been given another text meanwhile.
		if (!mReset && null != mLabel && mLabel.text == mFullText.Substring(0, mOffset))
		{
			mOffset = mFullText.Length;
			mLabel.text = mFullText;
		}
		EventDelegate.Execute(onFinished);
	}
}
