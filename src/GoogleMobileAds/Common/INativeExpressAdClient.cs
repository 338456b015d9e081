namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// The platform side of a native express ad view, with the same events as the banner client.
    /// The view is placed either at an AdPosition anchor or at explicit x, y coordinates; the two
    /// Create overloads differ only in that.
    /// </summary>
    public interface INativeExpressAdClient
    {
        // Fired when an ad finished loading.
        event EventHandler<EventArgs> OnAdLoaded;

        // Fired when an ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Fired when the ad is displayed full screen.
        event EventHandler<EventArgs> OnAdOpening;

        // Fired when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Fired when the user is about to leave application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a NativeExpressAdView with an AdPosition.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a NativeExpressAdView at custom x, y.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Make a request to fetch an ad.
        void LoadAd(AdRequest request);

        // Show NativeExpressAdView on the screen.
        void ShowNativeExpressAdView();

        // Hide the NativeExpressAdView from the screen.
        void HideNativeExpressAdView();

        // Destroy the NativeExpressAdView from the screen.
        void DestroyNativeExpressAdView();
    }
}
