// Stand-in for NGUI's UITexture: a widget showing a whole texture (or the uvRect part of it) with
// a material.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Material material;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}
