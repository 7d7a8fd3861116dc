// Stand-in for Ultimate Mobile's settings asset: the in-app products set up in the editor. There is no such asset
// here, so the list starts empty.
using System.Collections.Generic;

public class UltimateMobileSettings
{
	private static readonly UltimateMobileSettings instance = new UltimateMobileSettings();

	public List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();

	public static UltimateMobileSettings Instance
	{
		get { return instance; }
	}
}
