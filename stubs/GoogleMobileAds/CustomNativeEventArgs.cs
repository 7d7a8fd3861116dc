// Stand-in for the Google Mobile Ads plug-in's CustomNativeEventArgs: the arguments of a loaded custom native ad (named by src/GoogleMobileAds/Common/IAdLoaderClient.cs).
using System;

namespace GoogleMobileAds.Api
{
	public class CustomNativeEventArgs : EventArgs
	{
	}
}
