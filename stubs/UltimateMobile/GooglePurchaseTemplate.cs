// Stand-in for Android Native's GooglePurchaseTemplate: one Google Play purchase as the store reports it.
public class GooglePurchaseTemplate
{
	public string SKU;
	public string OriginalJson;
	public string Signature;
}
