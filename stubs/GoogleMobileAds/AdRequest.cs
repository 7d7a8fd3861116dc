// Stand-in for the Google Mobile Ads plug-in's AdRequest and its Builder. No ad is ever fetched, so the
// request carries nothing.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		private AdRequest()
		{
		}

		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
