// Stand-in for Ultimate Mobile's UM_PurchaseResult: the store's answer to a purchase.
public class UM_PurchaseResult
{
	public UM_InAppProduct product;
	public bool isSuccess;
	public GooglePurchaseTemplate Google_PurchaseInfo;
	public IOSStoreKitResult IOS_PurchaseInfo;
}
