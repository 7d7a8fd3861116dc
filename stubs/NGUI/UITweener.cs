// Stand-in for NGUI's UITweener, the base of the tweens. While enabled it advances on the frame
// loop (Time.deltaTime, or the unscaled delta with ignoreTimeScale), after delay, over duration,
// in the Once/Loop/PingPong style; the factor is eased by method and handed to OnUpdate. A Once
// tween that reaches its end disables itself and fires onFinished (with current set to it) and
// eventReceiver.SendMessage(callWhenFinished).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	// The tween whose finish handlers are running.
	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted;
	float mWait;
	float mFactor;
	float mDirection = 1f;

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mWait = delay;
		}
		if (mWait > 0f)
		{
			mWait -= delta;
			return;
		}

		mFactor += (duration > 0f ? delta / duration : 1000f) * mDirection;
		if (style == Style.Loop)
		{
			if (mFactor > 1f)
			{
				mFactor -= System.MathF.Floor(mFactor);
			}
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - System.MathF.Floor(mFactor));
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= System.MathF.Floor(mFactor);
				mDirection = -mDirection;
			}
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;

			UITweener before = current;
			current = this;
			EventDelegate.Execute(onFinished);
			if (null != eventReceiver && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
			current = before;
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	// Applies the tween at factor (0 = from, 1 = to), eased by method.
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn:
				val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
				break;
			case Method.EaseOut:
				val = Mathf.Sin(0.5f * Mathf.PI * val);
				break;
			case Method.EaseInOut:
				val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
				break;
			case Method.BounceIn:
				val = Bounce(val);
				break;
			case Method.BounceOut:
				val = 1f - Bounce(1f - val);
				break;
		}
		OnUpdate(val, isFinished);
	}

	// Rises to 1 with three shrinking bounces near the end.
	static float Bounce(float val)
	{
		if (val < 1f / 2.75f)
		{
			return 7.5625f * val * val;
		}
		if (val < 2f / 2.75f)
		{
			val -= 1.5f / 2.75f;
			return 7.5625f * val * val + 0.75f;
		}
		if (val < 2.5f / 2.75f)
		{
			val -= 2.25f / 2.75f;
			return 7.5625f * val * val + 0.9375f;
		}
		val -= 2.625f / 2.75f;
		return 7.5625f * val * val + 0.984375f;
	}

	// Runs forward from where it stands.
	public void Play()
	{
		mDirection = 1f;
		enabled = true;
	}

	// Runs back toward from.
	public void PlayReverse()
	{
		mDirection = -1f;
		enabled = true;
	}

	// Back to the start of the current direction; the delay counts again.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void SetOnFinished(EventDelegate del)
	{
		onFinished.Clear();
		onFinished.Add(del);
	}

	public void AddOnFinished(EventDelegate del)
	{
		EventDelegate.Add(onFinished, del);
	}

	public virtual void SetStartToCurrentValue()
	{
	}

	public virtual void SetEndToCurrentValue()
	{
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Adds (or reuses) a T on go and starts it forward, once, from factor 0 over duration.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (null == comp)
		{
			comp = go.AddComponent<T>();
		}
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}
}
