using GoogleMobileAds.Common.Mediation.Chartboost;

namespace GoogleMobileAds.Mediation
{
    /// <summary>
    /// A class that constructs a platform specific <see cref="IChartboostClient"/>.
    /// </summary>
    public class ChartboostClientFactory
    {
        /// <summary>
        /// Constructs a platform-specific <see cref="IChartboostClient"/>.
        /// </summary>
        /// <returns>The platform-specific native Chartboost client.</returns>
        public static IChartboostClient ChartboostInstance()
        {
            // Always returns the Android client; no other platform is chosen here, so non-Android
            // builds get the Android implementation.
            return Android.Mediation.Chartboost.ChartboostClient.Instance;
        }
    }
}
