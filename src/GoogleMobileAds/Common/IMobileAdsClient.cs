namespace GoogleMobileAds.Common
{
    // Defines functionality provided by the native Google Mobile Ads SDK.
    public interface IMobileAdsClient
    {
        // Initializes the native Google Mobile Ads SDK.
        void Initialize(string appId);
    }
}
