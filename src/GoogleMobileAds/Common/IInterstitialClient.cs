namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// The platform side of a full-screen interstitial. Loading finishes later, through OnAdLoaded
    /// or OnAdFailedToLoad. IsLoaded reports whether ShowInterstitial has an ad to display.
    /// </summary>
    public interface IInterstitialClient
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

        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads an interstitial ad.
        void LoadAd(AdRequest request);

        // Checks if the interstitial is loaded.
        bool IsLoaded();

        // Shows the ad.
        void ShowInterstitial();

        // Destroys the ad.
        void DestroyInterstitial();
    }
}
