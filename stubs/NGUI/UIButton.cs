// Stand-in for NGUI's UIButton: a UIButtonColor that runs its onClick delegates when it gets the
// NGUI "OnClick" message while enabled, and shows normalSprite on tweenTarget's sprite in the
// normal state. Disabling it switches its collider off.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	string mNormalSprite;
	UISprite mSprite;

	public override bool isEnabled
	{
		get
		{
			if (!enabled)
			{
				return false;
			}
			Collider col = GetComponent<Collider>();
			return null == col || col.enabled;
		}
		set
		{
			if (isEnabled == value)
			{
				return;
			}
			Collider col = GetComponent<Collider>();
			if (null != col)
			{
				col.enabled = value;
				SetState(value ? State.Normal : State.Disabled, false);
			}
			else
			{
				enabled = value;
			}
		}
	}

	public string normalSprite
	{
		get
		{
			if (!mInitDone)
			{
				OnInit();
			}
			return mNormalSprite;
		}
		set
		{
			if (!mInitDone)
			{
				OnInit();
			}
			mNormalSprite = value;
			if (mState == State.Normal && null != mSprite)
			{
				mSprite.spriteName = value;
			}
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = tweenTarget.GetComponent<UISprite>();
		if (null != mSprite && null == mNormalSprite)
		{
			mNormalSprite = mSprite.spriteName;
		}
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		if (state == State.Normal && null != mSprite && !string.IsNullOrEmpty(mNormalSprite))
		{
			mSprite.spriteName = mNormalSprite;
		}
	}

	void OnClick()
	{
		if (isEnabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}
