/*
 * Drives Google Mobile Ads for the game. Init picks the Android ad unit set and, unless the
 * RemoveAd preference is set, creates and loads a banner, an interstitial and a native express ad.
 * It then initializes the SDK and starts loading the shared rewarded video. The public show and
 * hide methods act on those instances, and ShowAds shows the interstitial only every
 * m_NumberToShow calls. Failure handlers set flags that the show methods read to start a new load
 * on the next call, and the close handlers reload the interstitial and the rewarded video so
 * another ad is ready. Reward outcomes reach callers through the viewRewardResult delegate.
 */
using Common;
using Facebook.Unity;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles Admob services for mobile platforms
/// </summary>
public class Admob : Singleton<Admob> {
    //ADS
    [SerializeField]
    private AdsFlatform m_AdsFlatform;
    /// <summary>
    /// Ad unit ids in use, taken from the android entry of m_AdsFlatform in Init, so it stays null
    /// until Init runs.
    /// </summary>
    private AdsPack m_AdsId;
    /// <summary>
    /// Counts ShowAds calls since the interstitial last showed; ShowAds and ForceShowAd both reset
    /// it to 0 when they show.
    /// </summary>
    private int m_Count;
    private BannerView m_BannerView;
    private InterstitialAd m_AdsView;
    private NativeExpressAdView m_NativeAd;

    /// <summary>
    /// Instance obtained from RewardBasedVideoAd.Instance in Init; every rewarded show and reload
    /// goes through this one object.
    /// </summary>
    private RewardBasedVideoAd m_RewardBasedVideo;

    [SerializeField]
    private AdPosition m_AdPosition = AdPosition.Bottom;

    [SerializeField]
    private AdType m_AdType = AdType.SmartBanner;

    /// <summary>
    /// Interstitial frequency for ShowAds. With 3, the first two calls only count and the third
    /// shows if an ad is loaded; if none is loaded the count is kept, so the fourth call tries
    /// again. Values of 1 or less show on every call.
    /// </summary>
    [SerializeField]
    private int m_NumberToShow = 1;

    [SerializeField]
    protected string m_AppId;

    private const string KEY_REMOVE_AD = "RemoveAd";

    /// <summary>
    /// Set by the interstitial failure handler and cleared on a successful load. ShowAds and
    /// ForceShowAd start a new load only while it is true, so a load that is still pending is not
    /// replaced.
    /// </summary>
    private bool m_IsAdLoadFailed = false;
    /// <summary>
    /// Same role for the rewarded video: ShowRewardBasedVideo requests a new ad only after a
    /// reported failure.
    /// </summary>
    private bool m_IsRewardLoadFailed = false;

    /// <summary>
    /// Test device ids added to every request that RequestAd builds while testMode is on.
    /// </summary>
    [HideInInspector]
    public List<string> deviceIds;


    public bool testMode;
    private bool m_removeAd;

    /// <summary>
    /// Called with true when the rewarded video grants a reward and with false when an ad click
    /// leaves the app. Closing the video without a reward does not call it.
    /// </summary>
    public Action<bool> viewRewardResult;

    private void Start() {
        Init();
    }

    public void Init() {
        // The android id set is read here whatever the runtime platform.
        m_AdsId = m_AdsFlatform.android;
        // With ads removed, no banner, interstitial or native ad is created, so m_BannerView,
        // m_AdsView and m_NativeAd stay null. The show methods return early on the same flag.
        if(!IsRemoveAd()) {
            // StartCoroutine runs each loader up to its first yield at once, so the banner and
            // interstitial requests go out here, before MobileAds.Initialize below.
            StartCoroutine(LoadBanner());
            StartCoroutine(LoadAds());
            LoadNativeAd();
        }
        MobileAds.SetiOSAppPauseOnBackground(true);
        MobileAds.Initialize(m_AppId);

        // The handlers are attached before the first LoadAd so the outcome of that load reaches
        // them.
        m_RewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        m_RewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        m_RewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        m_RewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        m_RewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        m_RewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        m_RewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        m_RewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        m_RewardBasedVideo.LoadAd(RequestAd(), m_AdsId.videoRewardId);
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args) {
        m_IsRewardLoadFailed = false;
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
            // Nothing reloads automatically after a failure; the flag lets the next
            // ShowRewardBasedVideo call start a new load.
            m_IsRewardLoadFailed = true;

        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args) {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args) {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args) {
        // Reloading on close lets the next ShowRewardBasedVideo find a loaded ad; this is the only
        // automatic reload of the rewarded video.
        m_RewardBasedVideo.LoadAd(RequestAd(), m_AdsId.videoRewardId);
            MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
        // The delegate may have no listener, so it is checked before the call.
        if(viewRewardResult != null) {
            viewRewardResult(true);
        }
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args) {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
        if(viewRewardResult != null) {
            viewRewardResult(false);
        }
    }

    public bool IsRemoveAd() {
        // A missing key reads as 0, so ads show by default; any stored value above 0 counts as
        // removed.
        return PlayerPrefs.GetInt(KEY_REMOVE_AD, 0) > 0;
    }

    public void ActiveRemoveAd() {
        // Persists the flag and hides the banner and native views. The interstitial is not
        // destroyed, but ShowAds and ForceShowAd return early from now on.
        PlayerPrefs.SetInt(KEY_REMOVE_AD, 1);
        HideBanner();
        HideNativeAd();
    }

    /// <summary>
    /// show banner at the bottom of screen
    /// </summary>
    public void ShowBanner() {
        if(IsRemoveAd())
            return;

        // The view is null when ads were removed before Init, since LoadBanner never ran.
        if(m_BannerView != null)
            m_BannerView.Show();
    }
    /// <summary>
    /// hide banner
    /// </summary>
    public void HideBanner() {
        if(m_BannerView != null)
            m_BannerView.Hide();
    }

    /// <summary>
    /// Show inter video reward ads, must have button event
    /// </summary>
    public void ShowRewardBasedVideo() {
        // When no ad is loaded, a new load starts only after a reported failure, so a load in
        // progress is left alone. The user sees the notice in both cases.
        if(m_RewardBasedVideo.IsLoaded()) {
            m_RewardBasedVideo.Show();
        }
        else {
            if(m_IsRewardLoadFailed) {
                m_RewardBasedVideo.LoadAd(RequestAd(), m_AdsId.videoRewardId);
            }
            PopUpCommon.Instance.Notify.ShowText("Reward based video ad is not ready yet", 3);
        }
    }

    /// <summary>
    /// Show ads intersital immediately 
    /// </summary>
    public void ForceShowAd() {
        if(IsRemoveAd())
            return;

        // Skips the m_NumberToShow counter but still resets it, so ShowAds counts from zero after
        // a forced show.
        if(m_AdsView.IsLoaded()) {

            m_Count = 0;
            m_AdsView.Show();
        }
        else {
            if(m_IsAdLoadFailed) {
                StartCoroutine(LoadAds());
            }
        }
    }
    /// <summary>
    /// Shows the Ads
    /// </summary>
    public void ShowAds() {
        if(IsRemoveAd())
            return;
        
        m_Count++;
        // With m_NumberToShow at 2, the first call leaves m_Count at 1 and shows nothing. The
        // second call reaches 2 and shows the ad if it is loaded.
        if(m_Count >= m_NumberToShow) {
            if(m_AdsView.IsLoaded()) {

                m_Count = 0;
                m_AdsView.Show();
            }
            else {
                if(m_IsAdLoadFailed) {
                    StartCoroutine(LoadAds());
                }
            }
        }
    }

    private AdSize GetAdSize() {
        // Maps the inspector choice to an SDK size; any value not listed falls back to
        // SmartBanner.
        switch(m_AdType) {

            case AdType.Banner:
                return AdSize.Banner;

            case AdType.IABBanner:
                return AdSize.IABBanner;

            case AdType.Leaderboard:
                return AdSize.Leaderboard;

            case AdType.MediumRectangle:
                return AdSize.MediumRectangle;

            case AdType.SmartBanner:
                return AdSize.SmartBanner;
        }
        return AdSize.SmartBanner;
    }

    /// <summary>
    /// Load banner ads
    /// </summary>
    private IEnumerator LoadBanner() {
        m_BannerView = new BannerView(m_AdsId.bannerId, GetAdSize(), m_AdPosition);
        m_BannerView.LoadAd(RequestAd());
        // The view is built and its request sent before this yield, which only makes the method
        // usable as a coroutine.
        yield return 0;
    }

    /// <summary>
    /// hide native ads
    /// </summary>
    public void HideNativeAd() {
        if(m_NativeAd != null)
            m_NativeAd.Hide();
    }
    /// <summary>
    /// show native ads
    /// </summary>
    public void ShowNativeAd() {
        if(IsRemoveAd())
            return;
        if(m_NativeAd != null) {
            m_NativeAd.Show();
        }
    }

    /// <summary>
    /// Load native ads, hidden once loaded until ShowNativeAd
    /// </summary>
    private void LoadNativeAd() {
        // Uses the banner's position and a fixed MediumRectangle size.
        m_NativeAd = new NativeExpressAdView(m_AdsId.nativeId, AdSize.MediumRectangle, m_AdPosition);
        m_NativeAd.OnAdLoaded += HandleNativeExpressAdLoaded;
        m_NativeAd.OnAdFailedToLoad += HandleNativeExpresseAdFailedToLoad;
        m_NativeAd.OnAdOpening += HandleNativeExpressAdOpened;
        m_NativeAd.OnAdClosed += HandleNativeExpressAdClosed;
        m_NativeAd.OnAdLeavingApplication += HandleNativeExpressAdLeftApplication;
        m_NativeAd.LoadAd(RequestAd());
    }

    #region EVENTS NATIVE ADS
    public void HandleNativeExpressAdLoaded(object sender, EventArgs args) {
        // Hides the native ad as soon as its first load completes, so it appears only through
        // ShowNativeAd. The handler then unsubscribes itself, so later loads do not hide the ad
        // again.
        HideNativeAd();
        m_NativeAd.OnAdLoaded -= HandleNativeExpressAdLoaded;
        MonoBehaviour.print("HandleNativeExpressAdAdLoaded event received");
    }

    public void HandleNativeExpresseAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        MonoBehaviour.print(
            "HandleNativeExpressAdFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleNativeExpressAdOpened(object sender, EventArgs args) {
        MonoBehaviour.print("HandleNativeExpressAdAdOpened event received");
    }

    public void HandleNativeExpressAdClosed(object sender, EventArgs args) {
        MonoBehaviour.print("HandleNativeExpressAdAdClosed event received");
    }

    public void HandleNativeExpressAdLeftApplication(object sender, EventArgs args) {
        MonoBehaviour.print("HandleNativeExpressAdAdLeftApplication event received");
    }


    void HandleNativeAdLoaded(object sender, System.EventArgs args) {
        HideNativeAd();
        m_NativeAd.OnAdLoaded -= HandleNativeAdLoaded;
    }

    void HandleBannerLoaded(object sender, System.EventArgs args) {
        Debug.Log("Long Banner Loaded");
    }
    #endregion

    /// <summary>
    /// Load interstitial ads
    /// </summary>
    private IEnumerator LoadAds() {
        // Each load makes a new InterstitialAd; the old one loses its handlers and is destroyed,
        // and the handlers are attached to the new instance.
        RemoveAdEvent();
        if(m_AdsView != null)
            m_AdsView.Destroy();
        m_AdsView = new InterstitialAd(m_AdsId.interstitialId);
        AddEvents();
        m_AdsView.LoadAd(RequestAd());
        yield return 0;
    }

    /// <summary>
    /// Runs after each new InterstitialAd is created. RemoveAdEvent is its counterpart and runs
    /// before the old instance is destroyed.
    /// </summary>
    private void AddEvents() {
        if(m_AdsView != null) {
            m_AdsView.OnAdLoaded += HandleInterstitialLoaded;
            m_AdsView.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
            m_AdsView.OnAdClosed += HandleInterstitialClosed;
        }
    }

    #region UNITY GUI
    private void RemoveAdEvent() {
        if(m_AdsView != null) {
            m_AdsView.OnAdLoaded -= HandleInterstitialLoaded;
            m_AdsView.OnAdFailedToLoad -= HandleInterstitialFailedToLoad;
            m_AdsView.OnAdClosed -= HandleInterstitialClosed;

        }
    }

    private void RemoveNativeAdEvent() {
        if(m_NativeAd != null) {
            m_NativeAd.OnAdLoaded -= HandleNativeExpressAdLoaded;
            m_NativeAd.OnAdFailedToLoad -= HandleNativeExpresseAdFailedToLoad;
            m_NativeAd.OnAdLoaded -= HandleNativeExpressAdOpened;
            m_NativeAd.OnAdClosed -= HandleNativeExpressAdClosed;
            m_NativeAd.OnAdLeavingApplication -= HandleNativeExpressAdLeftApplication;
        }
    }

    private void RemoveEvents() {

        RemoveAdEvent();
        RemoveNativeAdEvent();
    }

    #endregion

    #region INTERSTITAL VIDEO EVENTS

    private void HandleInterstitialLoaded(object sender, EventArgs args) {
        m_IsAdLoadFailed = false;
        Debug.Log("HandleInterstitialLoaded event received.");
    }

    private void HandleInterstitialFailedToLoad(object sender,
                                              AdFailedToLoadEventArgs args) {
        m_IsAdLoadFailed = true;
        Debug.Log(
            "HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
    }

    /// <summary>
    /// Each close starts LoadAds, which replaces this instance with a new one and loads it.
    /// </summary>
    private void HandleInterstitialClosed(object sender, EventArgs args) {
        //Reload
        StartCoroutine(LoadAds());

        Debug.Log("HandleInterstitialClosed event received");
    }
    #endregion

    /// <summary>
    /// Returns an ad request with custom ad targeting.
    /// </summary>
    private AdRequest RequestAd() {
        // In test mode the request marks the simulator and every id in deviceIds as test devices;
        // otherwise the request is built with no extra settings.
        AdRequest.Builder adRequestBuilder = new AdRequest.Builder();
        if(testMode) {

            adRequestBuilder.AddTestDevice("SIMULATOR");
            for(int i = 0; i < deviceIds.Count; i++) {
                Debug.Log("ID: " + deviceIds[i]);
                adRequestBuilder.AddTestDevice(deviceIds[i]);
            }
        }

        return adRequestBuilder.Build();
    }

    /// <summary>
    /// Detaches this object's handlers from the interstitial and the native ad, then destroys each
    /// view that was created. Views never created stay null and are skipped.
    /// </summary>
    public override void OnDestroy() {
        base.OnDestroy();
        RemoveEvents();
        if(m_BannerView != null)
            m_BannerView.Destroy();

        if(m_AdsView != null)
            m_AdsView.Destroy();

        if(m_NativeAd != null)
            m_NativeAd.Destroy();
    }

}
