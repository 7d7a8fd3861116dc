// Stand-in for NGUI's UIAtlas: the list of sprites packed in one texture, looked up by name.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		foreach (UISpriteData sd in spriteList)
		{
			if (sd.name == name)
			{
				return sd;
			}
		}
		return null;
	}
}
