/*
 * Exercises the game's service singletons (sound, AdMob ads, Facebook login and sharing, the
 * leaderboard, push notifications, the pay menu and scene-spanning singletons) by driving them
 * directly and through scripted Play commands, then checking their state or the text log they
 * produce. Most tests call Scenes.Start first, and the Capture helper isolates the log text
 * produced by a single call.
 */
using System.Collections.Generic;
using System.Reflection;
using Common;
using Facebook;
using Facebook.Unity;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void SoundClampsAndSavesVolumesAndPlaysPausesAndFadesMusic()
    {
        Scenes.Start();
        var sound = SoundManager.Instance;
        // Out-of-range volumes are passed on purpose: 1.5 must clamp to 1 and -0.2 to 0, both on
        // the audio sources and in PlayerPrefs.
        sound.SetBgMusicVolume(1.5f);
        sound.SetSFXSoundVolume(-0.2f);
        Assert.Equal(1, sound.bgAudio.volume);
        Assert.Equal(0, sound.sfxEffect.volume);
        Assert.Equal(1, PlayerPrefs.GetFloat(SoundManager.KEY_MUSIC_VOLUME));
        Assert.Equal(0, PlayerPrefs.GetFloat(SoundManager.KEY_SOUND_VOLUME, 1));

        sound.PlayAudio(SoundType.BGMain);
        Assert.Equal("BGMain", sound.bgAudio.clip.name);
        sound.PauseBgMusic();
        Assert.False(sound.bgAudio.isPlaying);
        sound.ResumeBgMusic();
        Assert.True(sound.bgAudio.isPlaying);
        sound.StopBgMusic();
        // Half a second into the stop fade the volume should sit near 0.5. After another 0.6
        // seconds the music has stopped and the volume is back at 1 for the next track.
        Play("wait 0.5");
        Assert.InRange(sound.bgAudio.volume, 0.4f, 0.6f);
        Play("wait 0.6");
        Assert.False(sound.bgAudio.isPlaying);
        Assert.Equal(1, sound.bgAudio.volume);

        sound.PlayOneShot(SoundType.Finished);
        Assert.Equal("Finished", sound.sfxEffect.lastOneShot.name);
    }

    [Fact]
    public void AdsShowBannerInterstitialVideoAndNativeUntilRemoved()
    {
        Scenes.Start();
        var admob = Admob.Instance;
        // A nullable flag tells "callback never fired" (null) apart from "fired with false".
        bool? rewarded = null;
        admob.viewRewardResult += result => rewarded = result;
        Assert.Contains("Ad shown: banner (smart banner, Bottom) banner-unit", Capture(admob.ShowBanner));
        Assert.Contains("Ad hidden: banner", Capture(admob.HideBanner));
        string shown = Capture(admob.ShowAds);
        Assert.Contains("Ad shown: interstitial", shown);
        // Checks that a "HandleInterstitialLoaded" entry appears no earlier than 60 characters
        // before the close message, so a new interstitial loads around or after the close.
        Assert.Contains("HandleInterstitialLoaded", shown.Substring(shown.IndexOf("HandleInterstitialClosed") - 60));
        Assert.Contains("Ad shown: interstitial", Capture(admob.ForceShowAd));
        Assert.Contains("Ad shown: native ad", Capture(admob.ShowNativeAd));
        admob.ShowRewardBasedVideo();
        Assert.True(rewarded);

        // Removing ads must hide what is showing. Afterwards, every show call is silent except the
        // rewarded video.
        string removed = Capture(admob.ActiveRemoveAd);
        Assert.Contains("Ad hidden: banner", removed);
        Assert.Contains("Ad hidden: native ad", removed);
        Assert.DoesNotContain("Ad shown", Capture(() => { admob.ShowAds(); admob.ForceShowAd(); admob.ShowBanner(); admob.ShowNativeAd(); }));
        Assert.Contains("Ad shown: rewarded video", Capture(admob.ShowRewardBasedVideo));
    }

    [Fact]
    public void AdsCountShowsAndSayWhenTheVideoIsNotReady()
    {
        Scenes.Start();
        var admob = Admob.Instance;
        // With the private show threshold set to 3, the first two ShowAds calls show nothing and
        // the third shows. After ForceShowAd, the next two ShowAds calls are silent again, so the
        // count starts over.
        typeof(Admob).GetField("m_NumberToShow", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(admob, 3);
        Assert.DoesNotContain("Ad shown", Capture(() => { admob.ShowAds(); admob.ShowAds(); }));
        Assert.Contains("Ad shown", Capture(admob.ShowAds));
        admob.ShowAds();
        admob.ForceShowAd();
        Assert.DoesNotContain("Ad shown", Capture(() => { admob.ShowAds(); admob.ShowAds(); }));

        var ids = (AdsFlatform)typeof(Admob).GetField("m_AdsFlatform", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(admob);
        ids.android.videoRewardId = "";
        // This first call runs before any listener is attached. The second call must leave the new
        // listener unfired and put the not-ready notice in the popup.
        admob.ShowRewardBasedVideo();
        bool? rewarded = null;
        admob.viewRewardResult += result => rewarded = result;
        admob.ShowRewardBasedVideo();
        Assert.Null(rewarded);
        Assert.Equal("Reward based video ad is not ready yet", PopUpCommon.Instance.Notify.m_TxtNotify.text);
    }

    string Capture(System.Action call)
    {
        // The output of this first Play call is dropped, so only the text that follows the call is
        // returned.
        Play();
        call();
        return Play();
    }

    [Fact]
    public void FacebookLogsInSharesInvitesPostsAndLogsOut()
    {
        Scenes.Start();
        var fb = FBManager.Instance;
        var outcomes = new List<string>();
        UserProfile user = default(UserProfile);
        fb.LoginListener(ok => outcomes.Add("login " + ok));
        fb.ShareListener(ok => outcomes.Add("share " + ok));
        fb.InviteListener(ok => outcomes.Add("invite " + ok));
        fb.GetUserListener(profile => user = profile);
        FB.userId = "42";
        FB.userName = "Ann";
        fb.Login();
        fb.ShareLink();
        fb.ShareApp();
        fb.ShareSceenShot();
        fb.Invite();
        // Makes the next dialog cancel, so the last ShareLink reports false as the sixth outcome.
        FB.cancelNext = true;
        fb.ShareLink();
        Assert.Equal(new[] { "login True", "share True", "share True", "share True", "invite True", "share False" }, outcomes);
        Assert.Equal("Ann", user.Name);
        Assert.Equal("42", user.UserId);
        Assert.Contains("Post score success", Capture(() => fb.PostScore(7)));
        fb.LogOut();
        Assert.False(FB.IsLoggedIn);
    }

    [Fact]
    public void FacebookReplaysTheInviteThatNeededALoginOnlyAfterOne()
    {
        // Builds the manager by hand without Scenes.Start, so it starts logged out. The invite
        // therefore needs a login first.
        var fb = new GameObject("FBManager").AddComponent<FBManager>();
        var outcomes = new List<string>();
        fb.LoginListener(ok => outcomes.Add("login " + ok));
        fb.InviteListener(ok => outcomes.Add("invite " + ok));
        FB.cancelNext = true;
        fb.Invite();
        // The cancelled login reports false, and the invite is held back without a result.
        Assert.Equal(new[] { "login False" }, outcomes);
        fb.Login();
        fb.Login();
        // The first successful login replays the held invite, which reports before the login
        // itself. The second login has nothing left to replay.
        Assert.Equal(new[] { "login False", "invite True", "login True", "login True" }, outcomes);
    }

    [Fact]
    public void LeaderboardHandsOverEveryScoreWithItsAvatarWhenLoggedIn()
    {
        Scenes.Start();
        var board = new PublicLeaderboard();
        List<UserProfile> users = null;
        int handed = 0;
        board.OnDataHandler = list => { users = list; handed++; };
        FB.userId = "1";
        FB.userName = "Ann";
        FBManager.Instance.Login();
        FBManager.Instance.PostScore(30);
        FB.userId = "2";
        FB.userName = "Bob";
        FBManager.Instance.Login();
        FBManager.Instance.PostScore(50);
        FBManager.Instance.LogOut();
        // While logged out, Loader hands nothing over, even though scores exist.
        board.Loader();
        Assert.Equal(0, handed);

        FBManager.Instance.Login();
        board.Loader();
        Assert.Equal(1, handed);
        // After login, one hand-off carries both scores, highest first: Bob's 50, then Ann's 30,
        // each with an avatar sprite.
        Assert.Equal(new[] { "Bob", "Ann" }, users.ConvertAll(u => u.Name));
        Assert.Equal(new[] { "50", "30" }, users.ConvertAll(u => u.Score));
        Assert.Equal("Sprite128x128", users[1].Avatar.name);
    }

    [Fact]
    public void OpenedNotificationOpensItsLaunchUrl()
    {
        Scenes.Start();
        Assert.Contains("OpenURL: https://example.com/news", Play("push https://example.com/news"));
    }

    [Fact]
    public void PayMenuSendsTheProductAndShowsItIsUnpaid()
    {
        Scenes.Start();
        Play();
        Assert.Contains("Result: Error: unpaid: https://example.org/og/coins.html", Play("pay https://example.org/og/coins.html"));
        // Without a URL argument, the command is rejected with this exact line.
        Assert.Equal("Cannot do: pay\n", Play("pay"));
    }

    [Fact]
    public void SingletonsAreOneATypeAndOnlyTheStaticKindDiesWithItsScene()
    {
        StartMain();
        var sound = SoundManager.Instance;
        var duplicate = new GameObject("SoundManager2").AddComponent<SoundManager>();
        // Unity's overloaded == reports a destroyed object as null, so the duplicate SoundManager
        // must have been destroyed at creation.
        Assert.True(duplicate == null);
        Assert.Same(sound, SoundManager.Instance);
        var controller = GameController.Instance;
        Assert.NotNull(controller);

        SceneLoader.Instance.LoadScene(SceneName.Menu);
        // Three seconds give the Menu scene time to load. The scene-bound GameController is gone
        // by then, while the SoundManager instance survives unchanged.
        Play("wait 3");
        Assert.True(controller == null);
        Assert.True(sound != null);
        Assert.Same(sound, SoundManager.Instance);
    }

    [Fact]
    public void ASingletonFoundBeforeItsAwakeIsKeptAcrossScenes()
    {
        LevelHandler found = null;
        // Instance is read right after AddComponent, in the same load callback. This checks that a
        // lookup made before Awake still yields the object kept across the following scene switch.
        Engine.Load(() =>
        {
            new GameObject("LevelHandler").AddComponent<LevelHandler>();
            found = LevelHandler.Instance;
        });
        SceneManager.LoadSceneAsync(SceneName.Menu.ToString());
        Engine.Frame();
        Assert.True(found != null);
        Assert.Same(found, LevelHandler.Instance);
    }
}
