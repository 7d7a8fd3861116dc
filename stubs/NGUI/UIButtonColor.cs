// Stand-in for NGUI's UIButtonColor: a button look with four states (normal, hover, pressed,
// disabled) driven by the NGUI messages OnHover/OnPress/OnDragOver/OnDragOut. Nothing is drawn
// here, so the state is held as a value on tweenTarget's behalf.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	// The object whose look follows the state; this object when not set.
	public GameObject tweenTarget;

	protected State mState = State.Normal;
	protected bool mInitDone;

	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	public virtual bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	void Awake()
	{
		if (!mInitDone)
		{
			OnInit();
		}
	}

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (null == tweenTarget)
		{
			tweenTarget = gameObject;
		}
	}

	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone)
		{
			OnInit();
		}
		mState = state;
	}

	protected virtual void OnHover(bool isOver)
	{
		if (isEnabled)
		{
			SetState(isOver ? State.Hover : State.Normal, false);
		}
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (isEnabled)
		{
			SetState(isPressed ? State.Pressed : (UICamera.hoveredObject == gameObject ? State.Hover : State.Normal), false);
		}
	}

	protected virtual void OnDragOver()
	{
		if (isEnabled)
		{
			SetState(State.Pressed, false);
		}
	}

	protected virtual void OnDragOut()
	{
		if (isEnabled)
		{
			SetState(State.Normal, false);
		}
	}
}
