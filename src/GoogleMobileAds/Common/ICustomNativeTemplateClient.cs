namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Gives access to one loaded custom native ad's assets. Names from GetAvailableAssetNames are
    /// the keys for GetText and GetImageByteArray.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Returns the ad template id.
        string GetTemplateId();

        // Returns the Image asset for |key| as a byte array.
        byte[] GetImageByteArray(string key);

        // Returns the list of assets available in the current ad.
        List<string> GetAvailableAssetNames();

        // Returns the text asset for |key|.
        string GetText(string key);

        // Performs the click action for |asset name|.
        void PerformClick(string assetName);

        // Records the custom native click impression. This will cause the impression to be counted with AdMob,
        // hence measuring the performance of the native ad.
        void RecordImpression();
    }
}
