// Stand-in for NGUI's UISpriteData: one sprite of an atlas, by name, with its pixel size.
public class UISpriteData
{
	public string name;
	public int width;
	public int height;
}
