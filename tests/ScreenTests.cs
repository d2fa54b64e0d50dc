/*
 * These tests drive the menu, loading and pause screens through Game helpers from a fresh boot.
 * They check the active scene's name, Time.timeScale, the banner, sounds and the Play Games UIs
 * that were shown. Each test calls Game.Boot first and then goes from the title to the select
 * scene with Game.Go("Start"). Host.Step and Scenes.Wait advance simulated time so that scene
 * loads and blinking can run.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    static string Scene() { return SceneManager.GetActiveScene().name; }

    [Fact]
    public void TitleBlinksAndModeSelectGoesToEachGameThroughLoading()
    {
        Game.Boot();
        Text text = Scenes.Find<Text>("PressText");
        var alphas = new List<float>();
        // 120 frames of text alpha are sampled to see the blink.
        for (int i = 0; i < 120; i++)
        {
            Host.Step(Scenes.Frame);
            alphas.Add(text.color.a);
        }
        Assert.Contains(0f, alphas);
        // The alpha reaches 0 and later returns to 1. GetRange(i, 120 - i) covers the samples from
        // the first 0 to the end of the list.
        Assert.Contains(1f, alphas.GetRange(alphas.IndexOf(0f), 120 - alphas.IndexOf(0f)));

        Game.Go("Start");
        // Each mode goes through LoadingScene and then on to a game scene. Game.Go("Select")
        // returns to the select scene before the next mode.
        foreach (string mode in new[] { "Inn", "Up", "Side" })
        {
            Assert.Equal("SelectScene", Scene());
            Game.Press(mode);
            Scenes.Wait(Scenes.Frame);
            Assert.True(Game.Playing("Button"));
            Assert.Equal("LoadingScene", Scene());
            Scenes.Wait(2);
            // The position in the array picks the scene: Inn leads to Game1, Up to Game2 and Side
            // to Game3.
            Assert.Equal("Game" + (System.Array.IndexOf(new[] { "Inn", "Up", "Side" }, mode) + 1), Scene());
            Game.Go("Select");
        }
        // No errors may be logged during the whole round.
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LoadingFillsItsGaugeThenOpensTheChosenOrPreviousScene()
    {
        Game.Boot();
        Game.Go("Start");
        Assert.True(MobileAds.BannerShown);
        // timeScale is set to 0 first, so the check that reads 1 shows that LoadScene resets it.
        Time.timeScale = 0;
        BM_GameManager.Instance.nextScene(SceneState.Shop);
        LoadingScene.LoadScene();
        Assert.Equal(1, Time.timeScale);
        LoadingScene.BackScene();
        Scenes.Wait(2 * Scenes.Frame);
        Assert.Equal("LoadingScene", Scene());
        Assert.False(MobileAds.BannerShown);
        Slider gauge = Scenes.Find<Slider>("LoadingGauge");
        Image fill = Scenes.Find<Image>("LoadingFill");
        float last = 0;
        // The loop steps until the scene changes. The gauge must never fall or pass 1, and the
        // fill image must match it on every frame.
        while (Scene() == "LoadingScene")
        {
            Host.Step(Scenes.Frame);
            Assert.True(gauge.value >= last && gauge.value <= 1);
            Assert.Equal(gauge.value, fill.fillAmount);
            last = gauge.value;
        }
        // The gauge ends at exactly 1 before the next scene opens.
        Assert.Equal(1, last);
        Assert.Equal("Shop", Scene());

        // A BackScene call from the Shop ends in SelectScene.
        LoadingScene.BackScene();
        Scenes.Wait(2);
        Assert.Equal("SelectScene", Scene());
    }

    [Fact]
    public void SubMenuButtonsNavigatePauseAndOpenTheServiceScreens()
    {
        Game.Boot();
        Game.Go("Start");
        Game.Go("Shop");
        Assert.Equal("Shop", Scene());
        Game.Go("Back");
        Assert.Equal("SelectScene", Scene());
        Game.Go("Home");
        Assert.Equal("Title", Scene());
        Game.Go("Start");
        Game.Press("Achievements");
        Game.Press("Leaderboard");
        // The UIs are recorded in the order they were pressed.
        Assert.Equal(new[] { "achievements", "leaderboard" }, PlayGamesPlatform.Instance.ShownUIs);
        Assert.True(Game.Playing("Button"));
        Game.Go("Inn");
        Assert.False(MobileAds.BannerShown);
        Game.Press("Pause");
        Assert.True(Scenes.Find<PopUpUI>("PopUp") != null);
        Assert.Equal(0, Time.timeScale);
        // A second Pause leaves time stopped, so Pause does not toggle.
        Game.Press("Pause");
        Assert.Equal(0, Time.timeScale);
        // Leaving for the select scene restores timeScale to 1.
        Game.Go("Select");
        Assert.Equal("SelectScene", Scene());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PopUpButtonsToggleThePanelsMuteResumeQuitAndNavigate()
    {
        Game.Boot();
        Game.Go("Start");
        Game.Go("Inn");
        Game.Press("Pause");
        // Privacy and Sound each toggle a panel. Sound also mutes or unmutes every sound source.
        Game.Press("Privacy");
        Assert.NotNull(Scenes.Find<Text>("PrivacyPolicy"));
        Game.Press("Privacy");
        Assert.Null(Scenes.Find<Text>("PrivacyPolicy"));
        Game.Press("Sound");
        Assert.NotNull(Scenes.Find<Image>("SoundOff"));
        Assert.All(BM_SoundManager.Instance.sounds, s => Assert.True(s.source.mute));
        Game.Press("Sound");
        Assert.Null(Scenes.Find<Image>("SoundOff"));
        Assert.All(BM_SoundManager.Instance.sounds, s => Assert.False(s.source.mute));
        // Resume removes the pop-up and restarts time.
        Game.Press("Resume");
        Assert.Null(Scenes.Find<PopUpUI>("PopUp"));
        Assert.Equal(1, Time.timeScale);
        Game.Press("Pause");
        Game.Go("PopShop");
        Assert.Equal("Shop", Scene());
        Game.Go("Select");
        Game.Go("Inn");
        Game.Press("Pause");
        Game.Go("PopSelect");
        Assert.Equal("SelectScene", Scene());
        Game.Go("Inn");
        Game.Press("Pause");
        Game.Press("Quit");
        // Quit only sets the host's quit flag, so the test can check it.
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void BackKeyLeavesAGameOrTheShopForSelectAndQuitsFromSelectOrTitle()
    {
        Game.Boot();
        // Escape on the title screen quits at once.
        Host.KeyUp(KeyCode.Escape);
        Host.Step(Scenes.Frame);
        Assert.True(Host.QuitRequested);
        // The flag is cleared so that the later checks can see a fresh request.
        Host.QuitRequested = false;
        Game.Go("Start");
        // Escape from a game or from the Shop goes to SelectScene within 2 s and does not quit.
        foreach (string place in new[] { "Side", "Shop" })
        {
            Game.Go(place);
            Host.KeyUp(KeyCode.Escape);
            Scenes.Wait(2);
            Assert.Equal("SelectScene", Scene());
            Assert.False(Host.QuitRequested);
        }
        // From SelectScene, Escape quits.
        Host.KeyUp(KeyCode.Escape);
        Host.Step(Scenes.Frame);
        Assert.True(Host.QuitRequested);
    }
}
