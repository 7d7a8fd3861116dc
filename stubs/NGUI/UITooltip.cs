// Stand-in for NGUI's UITooltip: the one tooltip of the UI; ShowText puts text in its label
// (null or empty hides it).
using UnityEngine;

public class UITooltip : MonoBehaviour
{
	static UITooltip mInstance;

	public UILabel text;

	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	public static void ShowText(string tooltipText)
	{
		if (null == mInstance || null == mInstance.text)
		{
			return;
		}
		mInstance.text.text = tooltipText;
		mInstance.text.enabled = !string.IsNullOrEmpty(tooltipText);
	}
}
