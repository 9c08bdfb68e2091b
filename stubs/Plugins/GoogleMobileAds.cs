// Stand-in for the Google Mobile Ads plug-in's API types that src/GoogleMobileAds does not declare (no ad service runs here): ads load and show; events come on later frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        internal readonly List<string> keywords, testDevices;
        internal readonly Dictionary<string, string> extras;
        internal readonly DateTime? birthday;
        internal readonly Gender? gender;
        internal readonly bool? childDirected;

        private AdRequest(Builder b)
        {
            keywords = new List<string>(b.keywords);
            testDevices = new List<string>(b.testDevices);
            extras = new Dictionary<string, string>(b.extras);
            birthday = b.birthday;
            gender = b.gender;
            childDirected = b.childDirected;
        }

        public class Builder
        {
            internal readonly List<string> keywords = new List<string>();
            internal readonly List<string> testDevices = new List<string>();
            internal readonly Dictionary<string, string> extras = new Dictionary<string, string>();
            internal DateTime? birthday;
            internal Gender? gender;
            internal bool? childDirected;

            public Builder AddKeyword(string keyword) { keywords.Add(keyword); return this; }
            public Builder AddTestDevice(string deviceId) { testDevices.Add(deviceId); return this; }
            public Builder AddExtra(string key, string value) { extras[key] = value; return this; }
            public Builder SetBirthday(DateTime birthday) { this.birthday = birthday; return this; }
            public Builder SetGender(Gender gender) { this.gender = gender; return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { childDirected = tag; return this; }
            public AdRequest Build() { return new AdRequest(this); }
        }
    }

    public class AdSize
    {
        /// <summary>A full-width banner; its width is the screen's.</summary>
        public static readonly AdSize SmartBanner = new AdSize(0, 0);
        public static readonly AdSize Banner = new AdSize(320, 50);

        internal readonly int width, height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class MobileAds
    {
        internal static string appId;
        internal static bool iOSAppPauseOnBackground;

        public static void Initialize(string appId) { MobileAds.appId = appId; }
        public static void SetiOSAppPauseOnBackground(bool pause) { iOSAppPauseOnBackground = pause; }
    }

    public class BannerView
    {
        private readonly string m_AdUnitId;
        private readonly AdSize m_Size;
        private readonly AdPosition m_Position;
        private bool m_Destroyed;
        /// <summary>True while a loaded banner is on screen.</summary>
        internal bool showing;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_AdUnitId = adUnitId;
            m_Size = adSize;
            m_Position = position;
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
                showing = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            m_Destroyed = true;
            showing = false;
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
