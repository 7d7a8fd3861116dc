// Stand-in for NGUI's UISprite: a widget showing one named sprite of an atlas, with a fill amount.
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;

	float mFillAmount = 1f;
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	// Takes the sprite's own size from the atlas.
	public void MakePixelPerfect()
	{
		UISpriteData sd = null == atlas ? null : atlas.GetSprite(spriteName);
		if (null != sd)
		{
			width = sd.width;
			height = sd.height;
		}
	}
}
