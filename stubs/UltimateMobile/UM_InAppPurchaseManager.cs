// Stand-in for Ultimate Mobile's in-app billing client (UM_InAppPurchaseManager.Client). There is no store here:
// Connect answers connected, and every Purchase answers unpaid (isSuccess false), a frame later as a store
// would. Only a test may give other answers, through TestPurchaseAnswer.
using System;
using System.Collections.Generic;

public class UM_InAppPurchaseManager : SA.Common.Pattern.Singleton<UM_InAppPurchaseManager>
{
	// Test hook: when set, its result answers the purchase of the product instead of the unpaid one.
	public static Func<UM_InAppProduct, UM_PurchaseResult> TestPurchaseAnswer;

	public event Action<UM_BillingConnectionResult> OnServiceConnected;
	public event Action<UM_PurchaseResult> OnPurchaseFinished;

	private readonly Queue<Action> answers = new Queue<Action>();
	private bool connected;

	public static UM_InAppPurchaseManager Client
	{
		get { return Instance; }
	}

	public bool IsConnected
	{
		get { return connected; }
	}

	public void Connect()
	{
		answers.Enqueue(delegate
		{
			connected = true;
			UM_BillingConnectionResult result = new UM_BillingConnectionResult();
			result.isSuccess = true;
			result.message = "Billing connected";
			if (null != OnServiceConnected)
				OnServiceConnected(result);
		});
	}

	public void Purchase(string productId)
	{
		UM_InAppProduct product = UltimateMobileSettings.Instance.InAppProducts.Find(p => p.id == productId);
		if (null == product)
		{
			product = new UM_InAppProduct();
			product.id = productId;
		}

		answers.Enqueue(delegate
		{
			UM_PurchaseResult result = null != TestPurchaseAnswer ? TestPurchaseAnswer(product) : new UM_PurchaseResult();
			if (null == result.product)
				result.product = product;
			if (result.isSuccess && null != result.Google_PurchaseInfo)
				AndroidInAppPurchaseManager._Client.Inventory.Purchases.Add(result.Google_PurchaseInfo);
			if (null != OnPurchaseFinished)
				OnPurchaseFinished(result);
		});
	}

	// Consuming takes the bought item out of the inventory.
	public void Consume(string sku)
	{
		AndroidInAppPurchaseManager._Client.Inventory.Purchases.RemoveAll(p => p.SKU == sku);
	}

	void Update()
	{
		while (0 < answers.Count)
			answers.Dequeue()();
	}
}
