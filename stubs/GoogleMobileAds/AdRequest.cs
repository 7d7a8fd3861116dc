// Stand-in for the Google Mobile Ads plug-in's AdRequest and its Builder. No ad is ever fetched, so the
// request carries only the test devices added to it (for tests).
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public readonly List<string> test_devices = new List<string>();

		private AdRequest()
		{
		}

		public class Builder
		{
			readonly AdRequest m_request = new AdRequest();

			public Builder AddTestDevice(string deviceId)
			{
				m_request.test_devices.Add(deviceId);
				return this;
			}

			public AdRequest Build()
			{
				return m_request;
			}
		}
	}
}
