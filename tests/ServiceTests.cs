/*
 * These tests check achievement reports, the banner hidden behind achievement alerts, rewarded
 * videos, the choice of ad ids and the sound manager. Most tests boot the full game. BootWith
 * instead builds a Title scene with only BM_GameManager and an InputAdsId whose members are set by
 * name, so that the start-up id handling can be examined alone. The sound test builds its own
 * scene with three Sound entries.
 */
using System.IO;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ServiceTests
{
    const string TestApp = "ca-app-pub-3940256099942544~3347511713";
    const string TestVideo = "ca-app-pub-3940256099942544/5224354917";

    [Fact]
    public void PlaysAndWatchesReportTheirAchievementsAndEachAlertHidesTheBannerForTenSeconds()
    {
        Game.Boot();
        Game.Go("Start");
        PlayGamesPlatform games = PlayGamesPlatform.Instance;
        BM_GameManager manager = BM_GameManager.Instance;
        // 21 plays and 11 watched videos reach every listed id: login, stages 1, 5, 10 and 20, and
        // videos 1, 3 and 10.
        for (int i = 0; i < 21; i++)
            manager.PlayCount();
        for (int i = 0; i < 11; i++)
            manager.PlayReWardCount();
        Assert.Equal(new[] { "ACHIEVEMENT_ID_LOGIN", "ACHIEVEMENT_ID_STAGE_1", "ACHIEVEMENT_ID_STAGE_5", "ACHIEVEMENT_ID_STAGE_10", "ACHIEVEMENT_ID_STAGE_20", "ACHIEVEMENT_ID_VIDEO_1", "ACHIEVEMENT_ID_VIDEO_3", "ACHIEVEMENT_ID_VIDEO_10" }, games.Achievements.Keys);
        Assert.True(manager.ActiveAhieveAlame);
        Assert.False(MobileAds.BannerShown);
        // The banner stays hidden until somewhere between 9.9 and 10.1 s after the alert, and the
        // alert flag then clears.
        Scenes.Wait(9.9f);
        Assert.False(MobileAds.BannerShown);
        Scenes.Wait(0.2f);
        Assert.True(MobileAds.BannerShown);
        Assert.False(manager.ActiveAhieveAlame);

        // After a logout, pressing Achievements or Leaderboard signs in again before showing its
        // UI.
        GPGS_Manager.LogoutGPGS();
        Assert.False(games.authenticated);
        manager.PlayCount();
        Game.Press("Achievements");
        Assert.True(games.authenticated);
        GPGS_Manager.LogoutGPGS();
        Game.Press("Leaderboard");
        Assert.True(games.authenticated);
        Assert.Equal(new[] { "achievements", "leaderboard" }, games.ShownUIs);
        // The set of reported ids stays at eight.
        Assert.Equal(8, games.Achievements.Count);
    }

    [Fact]
    public void TheRewardButtonShowsAVideoThatPaysSavesAndCountsAndTheNextOneIsRequested()
    {
        // The reward is registered before the boot so that each shown video pays 50 coins.
        MobileAds.Rewards[TestVideo] = new Reward { Type = "coin", Amount = 50 };
        string prefs = Game.Boot();
        Game.Go("Start");
        Assert.True(MobileAds.BannerShown);
        Game.Press("Reward");
        Game.Press("Reward");
        Assert.Equal(2, MobileAds.VideosShown);
        Assert.Equal(100, BM_GameManager.Instance.Coin);
        // Two presses give 2 videos and 100 coins. The watch count and the saved prefs file record
        // them.
        Assert.Equal(2, PlayerPrefs.GetInt("PlayReWardCount"));
        Assert.Contains("Coin=100", File.ReadAllText(prefs));
        Assert.Contains("ACHIEVEMENT_ID_VIDEO_1", PlayGamesPlatform.Instance.Achievements.Keys);
        AdsManager.instance.ShowRewardAd(null, true);
        AdsManager.instance.ShowRewardAd(null, false);
        AdsManager.instance.ShowRewardAd(null, false);
        // Three direct calls raise the video count by only two and add 100 coins at 50 each.
        // PlayReWardCount stays at 2, so these calls do not count toward it.
        Assert.Equal(4, MobileAds.VideosShown);
        Assert.Equal(2, PlayerPrefs.GetInt("PlayReWardCount"));
        Assert.Equal(200, BM_GameManager.Instance.Coin);
    }

    /// <summary>A start whose InputAdsId has these ids in the inspector.</summary>
    static void BootWith(bool testAds, string appId, string banner)
    {
        // A temporary prefs file keeps each boot apart from earlier saves.
        Host.Reset(Path.GetTempFileName(), "Title");
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Scenes.Obj("BM_GameManager", Vector3.zero).AddComponent<BM_GameManager>();
            InputAdsId ads = Scenes.Obj("InputAdsId", Vector3.zero).AddComponent<InputAdsId>();
            Scenes.Set(ads, "TestAds", testAds);
            Scenes.Set(ads, "appId", appId);
            Scenes.Set(ads, "unitIdBanner", banner);
            Scenes.Set(ads, "unitidInterstitial", "interstitial");
            Scenes.Set(ads, "unitIdRewardVideo", "video");
        };
        SceneManager.LoadScene(0);
        // One frame lets the components' start code run.
        Host.Step(Scenes.Frame);
    }

    [Fact]
    public void TestAdsReplaceTheIdsAndAMissingIdLeavesEveryAdCallDoingNothing()
    {
        // With TestAds on, the given "app" id is replaced by TestApp.
        BootWith(true, "app", "banner");
        Assert.Equal(TestApp, MobileAds.AppId);

        MobileAds.Initialize("before");
        // With an empty banner id, the app id stays "before". No ad shows, the reward callback
        // never runs and no error is logged.
        BootWith(false, "app", "");
        Assert.Equal("before", MobileAds.AppId);
        bool paid = false;
        AdsManager ads = AdsManager.instance;
        ads.ShowBanner();
        ads.ShowInterstitialAd();
        ads.RequestRewardVideo();
        ads.ShowRewardAd(() => paid = true, true);
        Assert.False(MobileAds.BannerShown || paid);
        Assert.Equal(0, MobileAds.InterstitialsShown + MobileAds.VideosShown);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheSoundManagerMakesASourcePerClipAndPlaysStopsAndMutesByName()
    {
        Host.Reset(null, "Sounds");
        SceneManager.sceneLoaded += (scene, mode) =>
            Scenes.Obj("BM_SoundManager", Vector3.zero).AddComponent<BM_SoundManager>().sounds = new[]
            {
                new Sound { name = "a", clip = new AudioClip(), volum = 0.5f, pitch = 2, loop = true, playonawake = true },
                new Sound { name = "b", clip = new AudioClip(), volum = 1, pitch = 1 },
                new Sound { name = "c", volum = 1, pitch = 1 },
            };
        SceneManager.LoadScene(0);
        Host.Step(Scenes.Frame);
        BM_SoundManager sounds = BM_SoundManager.Instance;
        Sound a = sounds.sounds[0], b = sounds.sounds[1];
        // Each Sound's volum, pitch, loop and playonawake are copied onto its own source. A Sound
        // with no clip gets no source.
        Assert.Equal(new object[] { 0.5f, 2f, true, true }, new object[] { a.source.volume, a.source.pitch, a.source.loop, a.source.playOnAwake });
        Assert.Null(sounds.sounds[2].source);
        Assert.NotSame(a.source, b.source);

        sounds.Play("a");
        // Play without a second argument turns a's loop off, and Play("b", true) turns b's loop
        // on.
        sounds.Play("b", true);
        Assert.True(a.source.isPlaying && !a.source.loop && b.source.loop);
        sounds.Stop("a");
        Assert.False(a.source.isPlaying);
        sounds.Mute();
        Assert.True(a.source.mute && b.source.mute);
        sounds.UnMute();
        Assert.False(a.source.mute || b.source.mute);
        // A clipless sound or an unknown name does nothing, and b keeps playing.
        sounds.Play("c");
        sounds.Play("none");
        sounds.Stop("none");
        Assert.True(b.source.isPlaying);
    }
}
