// Stand-in for the Google Mobile Ads plug-in's AdFailedToLoadEventArgs: the arguments of a failed ad load.
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
	}
}
