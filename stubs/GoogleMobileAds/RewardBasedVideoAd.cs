// Stand-in for the Google Mobile Ads plug-in's RewardBasedVideoAd: no ad ever loads. Each LoadAd answers
// with OnAdFailedToLoad, so nothing is ever loaded and Show has nothing to show. The last request
// loaded is kept for tests.
using System;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		private static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		private RewardBasedVideoAd()
		{
		}

		public static RewardBasedVideoAd Instance
		{
			get { return instance; }
		}

		public AdRequest last_request;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			last_request = request;
			EventHandler<AdFailedToLoadEventArgs> handler = OnAdFailedToLoad;
			if (null != handler)
			{
				handler(this, new AdFailedToLoadEventArgs());
			}
		}

		public void Show()
		{
		}
	}
}
