// Stand-in for Android Native's AndroidInventory: the purchases the store still holds for the player.
using System.Collections.Generic;

public class AndroidInventory
{
	public readonly List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
}
