// Stand-in for iOS Native's IOSProductTemplate: a product's App Store entry.
public class IOSProductTemplate
{
	public string Id;
}
