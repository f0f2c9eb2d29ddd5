// Stand-in for the ads SDK's mediation adapters, which can't be had here: the calls go through the
// factories in src/GoogleMobileAds/Mediation to the Android clients, which print what they were given.
using System;

namespace GoogleMobileAds.Common.Mediation.UnityAds
{
	public interface IUnityAdsClient
	{
		void SetGDPRConsentMetaData (bool consent);
	}
}

namespace GoogleMobileAds.Common.Mediation.Chartboost
{
	public interface IChartboostClient
	{
		void RestrictDataCollection (bool shouldRestrict);
	}
}

namespace GoogleMobileAds.Api.Mediation.UnityAds
{
	public class UnityAds
	{
		public static void SetGDPRConsentMetaData (bool consent) =>
			global::GoogleMobileAds.Mediation.UnityAdsClientFactory.UnityAdsInstance ().SetGDPRConsentMetaData (consent);
	}
}

namespace GoogleMobileAds.Api.Mediation.Chartboost
{
	public class Chartboost
	{
		public static void RestrictDataCollection (bool shouldRestrict) =>
			global::GoogleMobileAds.Mediation.ChartboostClientFactory.ChartboostInstance ().RestrictDataCollection (shouldRestrict);
	}
}

namespace GoogleMobileAds.Android.Mediation.UnityAds
{
	using GoogleMobileAds.Common.Mediation.UnityAds;

	public class UnityAdsClient : IUnityAdsClient
	{
		public static readonly UnityAdsClient Instance = new UnityAdsClient ();
		/// <summary>
		/// Prints the consent instead of passing it to the Unity Ads SDK on Android, as the real
		/// mediation client does.
		/// </summary>
		public void SetGDPRConsentMetaData (bool consent) => Console.WriteLine ("Unity Ads GDPR consent: " + consent);
	}
}

namespace GoogleMobileAds.Android.Mediation.Chartboost
{
	using GoogleMobileAds.Common.Mediation.Chartboost;

	public class ChartboostClient : IChartboostClient
	{
		public static readonly ChartboostClient Instance = new ChartboostClient ();
		public void RestrictDataCollection (bool shouldRestrict) => Console.WriteLine ("Chartboost restricts data collection: " + shouldRestrict);
	}
}
