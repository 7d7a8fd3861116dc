// Stand-in for the Google Mobile Ads plug-in's MobileAds: there is no ad service here, so initializing does nothing.
namespace GoogleMobileAds.Api
{
	public class MobileAds
	{
		public static void Initialize(string appId)
		{
		}
	}
}
