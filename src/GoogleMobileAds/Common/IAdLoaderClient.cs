namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Loads custom native template ads. Outcomes arrive only through these events, never as a
    /// return value.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Fired when an ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Fired when a custom native ad loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Requests ad.
        void LoadAd(AdRequest request);
    }
}
