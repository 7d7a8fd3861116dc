/*
 * Kinds of native ad; CustomTemplate is the only one listed.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
