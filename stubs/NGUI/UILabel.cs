// Stand-in for NGUI's UILabel: a widget showing text. With a Resize overflow the label sizes
// itself to its text; there is no font here, so a glyph is taken as fontSize high and fontSize
// wide (half that for ASCII), and colour/style symbols such as [ff0000] take no room.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ResizeFreely, ResizeHeight }

	public int fontSize = 16;
	public FontStyle fontStyle;

	Overflow mOverflow = Overflow.ShrinkContent;
	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set { mOverflow = value; ProcessText(false, true); }
	}

	string mText = "";
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; ProcessText(false, true); }
	}

	// ResizeFreely: as wide as the widest line and as high as the lines. ResizeHeight: keeps the
	// width and grows to the wrapped lines.
	public void ProcessText(bool legacyMode, bool full)
	{
		if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight)
		{
			return;
		}
		string[] lines = NGUITools.StripSymbols(mText).Split('\n');
		int widest = 0;
		int rows = 0;
		foreach (string line in lines)
		{
			int w = 0;
			foreach (char c in line)
			{
				w += c < 0x80 ? fontSize / 2 : fontSize;
			}
			widest = Mathf.Max(widest, w);
			rows += (mOverflow == Overflow.ResizeHeight && width > 0 && w > width) ? (w + width - 1) / width : 1;
		}
		if (mOverflow == Overflow.ResizeFreely)
		{
			width = widest;
		}
		height = rows * fontSize;
	}
}
