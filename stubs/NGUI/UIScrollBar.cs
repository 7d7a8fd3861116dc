// Stand-in for NGUI's UIScrollBar: a slider whose thumb covers barSize (0..1) of the bar.
using UnityEngine;

public class UIScrollBar : UISlider
{
	float mSize = 1f;

	public float barSize
	{
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}
}
