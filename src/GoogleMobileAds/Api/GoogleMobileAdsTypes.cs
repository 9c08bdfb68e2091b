/*
 * Shared types for ad integration. The enums name screen placement, adapter readiness, gender and
 * native ad format. The client interfaces split the ad work: a loader runs LoadAd and reports
 * through either its failure event or its custom-native-template event; a template client exposes
 * the template id and keyed assets, and reports clicks and impressions; a mobile-ads client takes
 * the app id, volume, mute and iOS pause settings.
 */
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api {
    public enum AdPosition {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6,
    }

    public enum AdapterState {
        NotReady = 0,
        Ready = 1,
    }

    public enum Gender {
        Unknown = 0,
        Male = 1,
        Female = 2,
    }

    public enum NativeAdType {
        CustomTemplate = 0,
    }
}

namespace GoogleMobileAds.Common {
    /// <summary>
    /// LoadAd only starts loading, so a result arrives later through one of these two events.
    /// </summary>
    public interface IAdLoaderClient {
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        void LoadAd (GoogleMobileAds.Api.AdRequest request);
    }

    public interface ICustomNativeTemplateClient {
        string GetTemplateId ();
        byte[] GetImageByteArray (string key);
        List<string> GetAvailableAssetNames ();
        string GetText (string key);
        void PerformClick (string assetName);
        void RecordImpression ();
    }

    public interface IMobileAdsClient {
        void Initialize (string appId);
        void SetApplicationVolume (float volume);
        void SetApplicationMuted (bool muted);
        void SetiOSAppPauseOnBackground (bool pause);
    }
}
