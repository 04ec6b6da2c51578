/*
 * Contract for a custom native template ad: reads text and image bytes by asset name, and reports
 * clicks and impressions.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();
        List<string> GetAvailableAssetNames();
        string GetText(string key);
        byte[] GetImageByteArray(string key);
        void PerformClick(string assetName);
        void RecordImpression();
    }
}
