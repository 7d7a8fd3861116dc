// Stand-in for NGUI's UIProgressBar: a 0..1 value shown by a foreground over a background widget,
// with an optional thumb. A change of value runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public Transform thumb;
	public UIWidget backgroundWidget;
	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v)
			{
				return;
			}
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}
