// Stand-in for Android Native's AndroidInAppPurchaseManager: holds the inventory of bought, not yet consumed items.
public class AndroidInAppPurchaseManager
{
	private static readonly AndroidInAppPurchaseManager client = new AndroidInAppPurchaseManager();

	private readonly AndroidInventory inventory = new AndroidInventory();

	public static AndroidInAppPurchaseManager _Client
	{
		get { return client; }
	}

	public AndroidInventory Inventory
	{
		get { return inventory; }
	}
}
