using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    #region IMobileAd State API

    /// <summary>
    /// Settings that apply to the plugin as a whole rather than to a single ad.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initializes the Google Mobile Ads Unity plugin.
        void Initialize(string appId);

        // Sets the volume of all game sounds.
        void SetApplicationVolume(float volume);

        // Mutes or unmutes all game sounds.
        void SetApplicationMuted(bool muted);

        // Enables/disables app pause when the user minimizes the app.
        void SetiOSAppPauseOnBackground(bool pause);
    }
    #endregion

    #region IAdLoader Api

    /// <summary>
    /// Results arrive only through these two events, so handlers must be attached before LoadAd is
    /// called.
    /// </summary>
    public interface IAdLoaderClient
    {
        //Occurs when the ad has failed to load.
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        //Occurs when a custom template ad has loaded.
        event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad for the given request.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }

    #endregion

    #region ICustomNativeTemplateClient

    /// <summary>
    /// Assets are looked up by string key, and GetAvailableAssetNames lists the valid keys. Images
    /// come back as raw bytes that the caller must decode.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Gets the CustomNativeTemplate's id.
        string GetTemplateId();

        // Returns the image for the given key.
        byte[] GetImageByteArray(string key);

        // Gets list of available assets.
        List<string> GetAvailableAssetNames();

        // Gets the text value for the given key.
        string GetText(string key);

        // Performs a click action for the given asset.
        void PerformClick(string assetName);

        // Records an impression
        void RecordImpression();
    }

    #endregion
}
