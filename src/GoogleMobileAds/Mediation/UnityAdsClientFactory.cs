using GoogleMobileAds.Common.Mediation.UnityAds;

namespace GoogleMobileAds.Mediation
{
    /// <summary>
    /// A class that constructs a platform specific <see cref="IUnityAdsClient"/>.
    /// </summary>
    public class UnityAdsClientFactory
    {
        /// <summary>
        /// Constructs a platform-specific <see cref="IUnityAdsClient"/>.
        /// </summary>
        /// <returns>The platform-specific native Unity Ads client.</returns>
        public static IUnityAdsClient UnityAdsInstance()
        {
            // Always returns the Android client regardless of the running platform, matching the
            // Chartboost factory.
            return Android.Mediation.UnityAds.UnityAdsClient.Instance;
        }
    }
}
