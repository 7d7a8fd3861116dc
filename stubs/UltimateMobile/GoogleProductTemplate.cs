// Stand-in for Android Native's GoogleProductTemplate: a product's Google Play entry.
public class GoogleProductTemplate
{
	public string SKU;
	public string OriginalJson;
}
