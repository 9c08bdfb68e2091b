// Stand-in for the Google Mobile Ads plug-in's API types that src/GoogleMobileAds does not declare (no ad service runs here): ads load and show; events come on later frames.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest() { }

        public class Builder
        {
            /// <summary>
            /// Builder methods keep none of these values, and Build returns an empty request; the
            /// real builder sends keywords, test devices and extras with the ad request.
            /// </summary>
            public Builder AddKeyword(string keyword) { return this; }
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
        public static readonly AdSize Banner = new AdSize();
    }

    public static class MobileAds
    {
        /// <summary>
        /// Does nothing in this stub, whereas the real call starts the ads SDK.
        /// </summary>
        public static void Initialize(string appId) { }
        public static void SetiOSAppPauseOnBackground(bool pause) { }
    }

    public class BannerView
    {
        private readonly string m_AdUnitId;
        private bool m_Destroyed;

        /// <summary>
        /// Size and position are ignored and no banner is ever drawn, whereas the real plug-in
        /// places a banner view on screen.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_AdUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>Next frame: OnAdLoaded, or OnAdFailedToLoad without an ad unit id. A destroyed banner says nothing.</summary>
        public void LoadAd(AdRequest request)
        {
            Engine.Later(() =>
            {
                if (m_Destroyed) return;
                if (string.IsNullOrEmpty(m_AdUnitId))
                {
                    if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
                    return;
                }
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            m_Destroyed = true;
        }
    }

    public class RewardedAd
    {
        private readonly string m_AdUnitId;
        private bool m_Loaded;

        public RewardedAd(string adUnitId) { m_AdUnitId = adUnitId; }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToLoad;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToShow;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnUserEarnedReward;

        /// <summary>Loaded from the next frame (OnAdLoaded) until shown; without an ad unit id, OnAdFailedToLoad.</summary>
        public void LoadAd(AdRequest request)
        {
            Engine.Later(() =>
            {
                if (string.IsNullOrEmpty(m_AdUnitId))
                {
                    if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdErrorEventArgs { Message = "Invalid ad unit id" });
                    return;
                }
                m_Loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() { return m_Loaded; }

        /// <summary>OnAdOpening, OnUserEarnedReward (1 "reward") and OnAdClosed, each on a later frame; not loaded: OnAdFailedToShow.</summary>
        public void Show()
        {
            if (!m_Loaded)
            {
                Engine.Later(() => { if (OnAdFailedToShow != null) OnAdFailedToShow(this, new AdErrorEventArgs { Message = "Ad is not ready" }); });
                return;
            }
            m_Loaded = false;
            Engine.Later(() =>
            {
                if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
                Engine.Later(() =>
                {
                    if (OnUserEarnedReward != null) OnUserEarnedReward(this, new Reward { Type = "reward", Amount = 1 });
                    Engine.Later(() => { if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty); });
                });
            });
        }
    }

    public class InterstitialAd
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
