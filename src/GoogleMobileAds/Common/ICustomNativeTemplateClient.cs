/*
 * Contract for reading a loaded custom native ad: its template id, text and image assets by key,
 * the list of asset names, and reporting of clicks and impressions.
 */
namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Custom native template API.
    /// </summary>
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
