/*
 * Ad-related enums: a native ad type, and gender with explicit codes.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }

    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
