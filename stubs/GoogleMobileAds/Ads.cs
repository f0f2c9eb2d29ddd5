// Stand-in for the rest of the Google Mobile Ads SDK, which can't be had here: no ad service is
// reached; every load, show and hide is printed, an interstitial loads at once and is dismissed at
// once when shown.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GoogleMobileAds.Api
{
	public class MobileAds
	{
		public static void Initialize (string appId) => Console.WriteLine ("ads initialised: " + appId);
	}

	public class AdRequest
	{
		public List<string> TestDevices { get; } = new List<string> ();
		public Dictionary<string, string> Extras { get; } = new Dictionary<string, string> ();
		public override string ToString () => "request" + string.Concat (Extras.Select (extra => $" {extra.Key}={extra.Value}"));

		public class Builder
		{
			readonly AdRequest request = new AdRequest ();

			public Builder AddTestDevice (string deviceId)
			{
				request.TestDevices.Add (deviceId);
				return this;
			}

			public Builder AddExtra (string key, string value)
			{
				request.Extras [key] = value;
				return this;
			}

			public AdRequest Build () => request;
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}

	public class InterstitialAd
	{
		// Set by a test alone: while it holds a message, loads fail with it.
		public static string failLoadsWith;
		readonly string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd (AdRequest request)
		{
			Console.WriteLine ($"interstitial {adUnitId} loads: {request}");
			if (failLoadsWith != null)
				OnAdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs { Message = failLoadsWith });
			else {
				loaded = true;
				OnAdLoaded?.Invoke (this, EventArgs.Empty);
			}
		}

		public bool IsLoaded () => loaded;

		public void Show ()
		{
			Console.WriteLine ("interstitial shows");
			OnAdOpening?.Invoke (this, EventArgs.Empty);
			loaded = false;
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}

		public void Destroy ()
		{
			loaded = false;
			Console.WriteLine ("interstitial destroyed");
		}
	}

	public class BannerView
	{
		readonly string adUnitId;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

		public void LoadAd (AdRequest request) => Console.WriteLine ($"banner {adUnitId} loads: {request}");
		public void Show () => Console.WriteLine ("banner shows");
		public void Hide () => Console.WriteLine ("banner hidden");
	}
}
