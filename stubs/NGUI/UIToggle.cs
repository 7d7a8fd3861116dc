// Stand-in for NGUI's UIToggle: a checkbox, or a radio button when group is not 0 (turning one on
// turns the others of its group off, and clicking the one that is on leaves it on). A change runs
// onChange with current set to the toggle; the NGUI "OnClick" message flips it.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> s_enabled = new List<UIToggle>();

	// The toggle whose onChange is running.
	public static UIToggle current;

	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;

	public bool value
	{
		get { return mIsActive; }
		set
		{
			if (0 == group || value)
			{
				Set(value, true);
			}
		}
	}

	public bool isChecked
	{
		get { return value; }
		set { this.value = value; }
	}

	void OnEnable()
	{
		s_enabled.Add(this);
	}

	void OnDisable()
	{
		s_enabled.Remove(this);
	}

	void OnClick()
	{
		if (enabled)
		{
			value = !value;
		}
	}

	public void Set(bool state, bool notify)
	{
		if (mIsActive == state)
		{
			return;
		}
		if (state && 0 != group)
		{
			foreach (UIToggle t in s_enabled.ToArray())
			{
				if (t != this && t.group == group)
				{
					t.Set(false, true);
				}
			}
		}
		mIsActive = state;
		if (notify)
		{
			UIToggle before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}
}
