using System.Collections.Generic;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    public static void Press(string button)
    {
        Scenes.Find<Button>(button).onClick.Invoke();
    }

    /// <summary>Presses a button and waits until the loading screen has opened the next scene.</summary>
    public static void Go(string button)
    {
        Press(button);
        Scenes.Wait(2);
    }

    public static bool Playing(string sound)
    {
        return System.Array.Find(BM_SoundManager.Instance.sounds, s => s.name == sound).source.isPlaying;
    }

    static string Scene() { return SceneManager.GetActiveScene().name; }

    [Fact]
    public void TitleBlinksAndModeSelectGoesToEachGameThroughLoading()
    {
        BootTests.Boot();
        Text text = Scenes.Find<Text>("PressText");
        var alphas = new List<float>();
        for (int i = 0; i < 120; i++)
        {
            Host.Step(Scenes.Frame);
            alphas.Add(text.color.a);
        }
        Assert.Contains(0f, alphas);
        Assert.Contains(1f, alphas.GetRange(alphas.IndexOf(0f), 120 - alphas.IndexOf(0f)));

        Go("Start");
        foreach (string mode in new[] { "Inn", "Up", "Side" })
        {
            Assert.Equal("SelectScene", Scene());
            Press(mode);
            Scenes.Wait(Scenes.Frame);
            Assert.True(Playing("Button"));
            Assert.Equal("LoadingScene", Scene());
            Scenes.Wait(2);
            Assert.Equal("Game" + (System.Array.IndexOf(new[] { "Inn", "Up", "Side" }, mode) + 1), Scene());
            Go("Select");
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LoadingFillsItsGaugeThenOpensTheChosenOrPreviousScene()
    {
        BootTests.Boot();
        Go("Start");
        Assert.True(MobileAds.BannerShown);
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
        while (Scene() == "LoadingScene")
        {
            Host.Step(Scenes.Frame);
            Assert.True(gauge.value >= last && gauge.value <= 1);
            Assert.Equal(gauge.value, fill.fillAmount);
            last = gauge.value;
        }
        Assert.Equal(1, last);
        Assert.Equal("Shop", Scene());

        LoadingScene.BackScene();
        Scenes.Wait(2);
        Assert.Equal("SelectScene", Scene());
    }

    [Fact]
    public void SubMenuButtonsNavigatePauseAndOpenTheServiceScreens()
    {
        BootTests.Boot();
        Go("Start");
        Go("Shop");
        Assert.Equal("Shop", Scene());
        Go("Back");
        Assert.Equal("SelectScene", Scene());
        Go("Home");
        Assert.Equal("Title", Scene());
        Go("Start");
        Press("Achievements");
        Press("Leaderboard");
        Assert.Equal(new[] { "achievements", "leaderboard" }, PlayGamesPlatform.Instance.ShownUIs);
        Assert.True(Playing("Button"));
        Go("Inn");
        Assert.False(MobileAds.BannerShown);
        Press("Pause");
        Assert.True(Scenes.Find<PopUpUI>("PopUp") != null);
        Assert.Equal(0, Time.timeScale);
        Press("Pause");
        Assert.Equal(0, Time.timeScale);
        Go("Select");
        Assert.Equal("SelectScene", Scene());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PopUpButtonsToggleThePanelsMuteResumeQuitAndNavigate()
    {
        BootTests.Boot();
        Go("Start");
        Go("Inn");
        Press("Pause");
        Press("Privacy");
        Assert.NotNull(Scenes.Find<Text>("PrivacyPolicy"));
        Press("Privacy");
        Assert.Null(Scenes.Find<Text>("PrivacyPolicy"));
        Press("Sound");
        Assert.NotNull(Scenes.Find<Image>("SoundOff"));
        Assert.All(BM_SoundManager.Instance.sounds, s => Assert.True(s.source.mute));
        Press("Sound");
        Assert.Null(Scenes.Find<Image>("SoundOff"));
        Assert.All(BM_SoundManager.Instance.sounds, s => Assert.False(s.source.mute));
        Press("Resume");
        Assert.Null(Scenes.Find<PopUpUI>("PopUp"));
        Assert.Equal(1, Time.timeScale);
        Press("Pause");
        Go("PopShop");
        Assert.Equal("Shop", Scene());
        Go("Select");
        Go("Inn");
        Press("Pause");
        Go("PopSelect");
        Assert.Equal("SelectScene", Scene());
        Go("Inn");
        Press("Pause");
        Press("Quit");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void BackKeyLeavesAGameOrTheShopForSelectAndQuitsFromSelectOrTitle()
    {
        BootTests.Boot();
        Host.KeyUp(KeyCode.Escape);
        Host.Step(Scenes.Frame);
        Assert.True(Host.QuitRequested);
        Host.QuitRequested = false;
        Go("Start");
        foreach (string place in new[] { "Side", "Shop" })
        {
            Go(place);
            Host.KeyUp(KeyCode.Escape);
            Scenes.Wait(2);
            Assert.Equal("SelectScene", Scene());
            Assert.False(Host.QuitRequested);
        }
        Host.KeyUp(KeyCode.Escape);
        Host.Step(Scenes.Frame);
        Assert.True(Host.QuitRequested);
    }
}
