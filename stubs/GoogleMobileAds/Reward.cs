// Stand-in for the Google Mobile Ads plug-in's Reward: the reward of a watched video ad (never given here).
using System;

namespace GoogleMobileAds.Api
{
	public class Reward : EventArgs
	{
	}
}
