/*
 * Boots the game on an empty save file and checks what the first start writes and starts: default
 * prefs, the login achievement, the ads app id and looping background music. It then changes coins
 * and items, checks that the manager outlives a scene load, and boots again on the same file. The
 * second boot must build a new manager that reads those values back, with no error logged.
 */
using System.IO;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests
{
    [Fact]
    public void FirstStartWritesTheDefaultsAndALaterStartLoadsThem()
    {
        string prefs = Game.Boot();

        Assert.Equal(1, PlayerPrefs.GetInt("DoneInit"));
        foreach (string key in new[] { "Coin", "PlayCount", "PlayReWardCount", "SelectItem" })
            Assert.Equal(0, PlayerPrefs.GetInt(key));
        for (int i = 0; i < 10; i++)
            Assert.Equal(i == 0 ? 1 : 0, PlayerPrefs.GetInt(((ItemType)i).ToString()));
        Assert.Equal(100, PlayGamesPlatform.Instance.Achievements["ACHIEVEMENT_ID_LOGIN"]);
        Assert.Equal("ca-app-pub-3940256099942544~3347511713", MobileAds.AppId);
        Sound music = System.Array.Find(BM_SoundManager.Instance.sounds, s => s.name == "BackGround");
        Assert.True(music.source.isPlaying && music.source.loop);

        BM_GameManager manager = BM_GameManager.Instance;
        manager.IncreaseCoin(500);
        manager.UnlockType(ItemType.Axe);
        SceneManager.LoadScene((int)SceneState.SelectScene);
        Scenes.Wait(0.1f);
        Assert.True(manager == BM_GameManager.Instance);
        Assert.Equal("SelectScene", SceneManager.GetActiveScene().name);

        Scenes.Boot(prefs);
        Scenes.Wait(0.1f);
        Assert.False(manager == BM_GameManager.Instance);
        Assert.Equal(500, BM_GameManager.Instance.Coin);
        Assert.Equal(ItemType.Axe, BM_GameManager.Instance.SelectedItem);
        Assert.True(BM_GameManager.Instance.CheckItemUnlocked(ItemType.Axe));
        Assert.Empty(Host.Errors);
    }
}
