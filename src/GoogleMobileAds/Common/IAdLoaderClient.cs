/*
 * Contract for a client that loads an ad from a request and reports failure or a loaded custom
 * template ad through events.
 */
namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;
    using UnityEngine;

    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        void LoadAd(AdRequest request);
    }
}
