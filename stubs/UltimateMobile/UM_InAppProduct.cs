// Stand-in for Ultimate Mobile's UM_InAppProduct: one product of the billing settings, with its store templates.
public class UM_InAppProduct
{
	public string id;
	public string LocalizedPrice;
	public string ActualPrice;
	public string CurrencyCode;
	public GoogleProductTemplate AndroidTemplate = new GoogleProductTemplate();
	public IOSProductTemplate IOSTemplate = new IOSProductTemplate();
}
