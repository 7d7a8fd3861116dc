/*
 * Contract for reading a custom native template ad's id, text and image assets by key, and
 * recording clicks and impressions.
 */
namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;
    using UnityEngine;

    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
