// Stand-in for iOS Native's IOSStoreKitResult: one App Store purchase as the store reports it.
public class IOSStoreKitResult
{
	public string ProductIdentifier;
	public string Receipt;
}
