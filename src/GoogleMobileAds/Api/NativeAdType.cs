namespace GoogleMobileAds.Api
{
    // Specifies the location types of a given NativeAd.
    public enum NativeAdType
    {
        // The custom native type
        CustomTemplate,
    }
}
