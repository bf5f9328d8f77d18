// Stand-in for Google Mobile Ads (GoogleMobileAds.Api and .Common), an ad service: plain, it lets
// the game's code run. A load answers loaded, or failed to load when the ad unit id is empty;
// Show raises the ad's events in order and prints one line of what it shows.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>What every ad of the stand-in shares: its unit id, its load and its events.</summary>
    public abstract class Ad
    {
        protected string m_AdUnitId;
        protected bool m_Loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected Ad(string adUnitId) { m_AdUnitId = adUnitId; }

        public bool IsLoaded() { return m_Loaded; }

        protected void Load()
        {
            m_Loaded = !string.IsNullOrEmpty(m_AdUnitId);
            if (m_Loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
        }

        /// <summary>Prints what is shown and opens it; the caller raises the rest.</summary>
        protected void Open(string what)
        {
            Debug.Log("Ad shown: " + what + " " + m_AdUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }

        protected void Close()
        {
            m_Loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    public static class MobileAds
    {
        public static void Initialize(string appId) { }
        public static void SetiOSAppPauseOnBackground(bool pause) { }
    }

    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        readonly string m_Name;
        AdSize(string name) { m_Name = name; }
        public static readonly AdSize Banner = new AdSize("banner"), IABBanner = new AdSize("IAB banner"),
            Leaderboard = new AdSize("leaderboard"), MediumRectangle = new AdSize("medium rectangle"), SmartBanner = new AdSize("smart banner");
        public override string ToString() { return m_Name; }
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>A banner, or a native express ad: both are shown and hidden in place.</summary>
    public class BannerView : Ad
    {
        readonly string m_What;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : this("banner", adUnitId, adSize, position) { }

        protected BannerView(string kind, string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId)
        {
            m_What = kind + " (" + adSize + ", " + position + ")";
        }

        public void LoadAd(AdRequest request) { Load(); }
        public void Show() { if (m_Loaded) Debug.Log("Ad shown: " + m_What + " " + m_AdUnitId); }
        public void Hide() { Debug.Log("Ad hidden: " + m_What); }
        public void Destroy() { m_Loaded = false; }
    }

    public class NativeExpressAdView : BannerView
    {
        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) : base("native ad", adUnitId, adSize, position) { }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }

        public void LoadAd(AdRequest request) { Load(); }

        public void Show()
        {
            if (!m_Loaded) return;
            Open("interstitial");
            Close();
        }

        public void Destroy() { m_Loaded = false; }
    }

    public class RewardBasedVideoAd : Ad
    {
        internal static RewardBasedVideoAd s_Instance;

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() : base(null) { }

        public static RewardBasedVideoAd Instance { get { return s_Instance ?? (s_Instance = new RewardBasedVideoAd()); } }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            m_AdUnitId = adUnitId;
            Load();
        }

        /// <summary>Opening, started, rewarded, closed.</summary>
        public void Show()
        {
            if (!m_Loaded) return;
            Open("rewarded video");
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            Close();
        }
    }
}
