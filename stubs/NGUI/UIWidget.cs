// Stand-in for NGUI's UIWidget: a rectangle of width x height around its pivot, with a colour,
// alpha and draw depth, all held as plain values (nothing is drawn here).
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth;
	public int width = 100;
	public int height = 100;

	// Set by the panel that draws the widget; nothing draws here, so it stays null.
	public UIDrawCall drawCall;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	// Stretches the widget over go: left/bottom edges on its minimum, right/top on its maximum.
	public void SetAnchor(GameObject go)
	{
		Transform t = null == go ? null : go.transform;
		leftAnchor.Set(t, 0f, 0f);
		rightAnchor.Set(t, 1f, 0f);
		bottomAnchor.Set(t, 0f, 0f);
		topAnchor.Set(t, 1f, 0f);
	}

	// Sizes the widget from anchor pairs that share a target widget: the distance between the
	// two anchored edges on that target.
	public void UpdateAnchors()
	{
		UIWidget h = anchor_widget(leftAnchor, rightAnchor);
		if (null != h)
		{
			width = Mathf.RoundToInt((rightAnchor.relative - leftAnchor.relative) * h.width) + rightAnchor.absolute - leftAnchor.absolute;
		}
		UIWidget v = anchor_widget(bottomAnchor, topAnchor);
		if (null != v)
		{
			height = Mathf.RoundToInt((topAnchor.relative - bottomAnchor.relative) * v.height) + topAnchor.absolute - bottomAnchor.absolute;
		}
	}

	static UIWidget anchor_widget(AnchorPoint a, AnchorPoint b)
	{
		if (null == a.target || a.target != b.target)
		{
			return null;
		}
		return a.target.GetComponent<UIWidget>();
	}

	// Sizes the object's BoxCollider to the widget's rectangle.
	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (null != box)
		{
			box.size = new Vector3(width, height, 0f);
		}
	}
}
