/*
 * Contract for the platform Mobile Ads setup: initializing with an app id and setting the app's
 * volume or mute state.
 */
namespace GoogleMobileAds.Common
{
    using UnityEngine;
    using UnityEngine.SceneManagement;

    /// <summary>
    /// GoogleMobileAds API that configures the Mobile Ads.
    /// </summary>
    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);
    }
}
