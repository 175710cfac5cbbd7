/*
 * Kinds of native ad. Only the custom template, value 0, is defined.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0,
    }
}
