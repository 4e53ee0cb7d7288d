/*
 * Targeting and native ad enums for the Mobile Ads API, in which Unknown and CustomTemplate are
 * both 0, the default value.
 */
namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// MobileAds enum type gender.
    /// </summary>
    public enum Gender
    {
        Unknown = 0,
        Male,
        Female,
    }

    /// <summary>
    /// Custom native template ad Type.
    /// </summary>
    public enum NativeAdType
    {
        CustomTemplate = 0
    }
}
