namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // This interface is implemented by the platform-specific classes.
    public interface IBannerClient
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

		// Creates a banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

		// Creates a banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

		// Loads an ad.
        void LoadAd(AdRequest request);

		// Shows the ad.
        void ShowBannerView();

		// Hides the ad.
        void HideBannerView();

		// Destroys the ad.
        void DestroyBannerView();
    }
}
