// Stand-in for NGUI's UIPanel: the draw group of the widgets under it, with its depth, alpha and
// clip region (centre x,y and size z,w; clipOffset is the scroll offset inside it).
using UnityEngine;

public class UIPanel : UIRect
{
	public int depth;
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;

	float mAlpha = 1f;
	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	// The clip region's height, or the screen's when the panel does not clip.
	public float height
	{
		get { return baseClipRegion.w > 0f ? baseClipRegion.w : Screen.height; }
	}
}
