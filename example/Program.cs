// The example: does the engine's part to start the game on the stand-in. It boots into Title,
// takes the player's actions from standard input, one a line, and prints what the screen shows
// after each. Actions:
//   press NAME            press a UI button
//   touch X Y | drag X Y | release X Y   the first finger at screen pixels (720 x 1280)
//   trigger TAG [ANGLE]   the blade reaches a trigger of that tag (turned to ANGLE degrees first)
//   hit TAG [ANGLE]       the blade hits a collider of that tag
//   back                  the back key
//   wait SECONDS          let game time pass
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The ad service's test unit for rewarded videos, which the scenes' InputAdsId uses
    /// (TestAds).</summary>
    const string TestRewardVideo = "ca-app-pub-3940256099942544/5224354917";

    public static void Main(string[] args)
    {
        // The ad service's part: a watched video of the test unit pays 10 coins.
        MobileAds.Rewards[TestRewardVideo] = new Reward { Type = "coin", Amount = 10 };
        Scenes.Boot(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "knife-game.prefs"));
        Scenes.Wait(0.5f);
        Console.WriteLine(Screen());
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(Act(words));
        }
    }

    static float Number(string[] words, int index)
    {
        return float.Parse(words[index], CultureInfo.InvariantCulture);
    }

    static string Act(string[] words)
    {
        try
        {
            switch (words[0])
            {
                case "press":
                    Button button = Scenes.Find<Button>(words[1]);
                    if (button == null)
                        return "no button " + words[1] + " here";
                    button.onClick.Invoke();
                    Scenes.Wait(Scenes.Frame);
                    break;
                case "touch":
                case "drag":
                case "release":
                    TouchPhase phase = words[0] == "touch" ? TouchPhase.Began : words[0] == "drag" ? TouchPhase.Moved : TouchPhase.Ended;
                    Scenes.Touch(phase, Number(words, 1), Number(words, 2));
                    break;
                case "trigger":
                case "hit":
                    string done = Scenes.Contact(words[0] == "hit", words[1], words.Length > 2 ? Number(words, 2) : (float?)null);
                    if (done != null)
                        return done;
                    Scenes.Wait(Scenes.Frame);
                    break;
                case "back":
                    Host.KeyUp(KeyCode.Escape);
                    Scenes.Wait(Scenes.Frame);
                    break;
                case "wait":
                    Scenes.Wait(Number(words, 1));
                    break;
                default:
                    return "unknown action: " + words[0];
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            return "usage: see the top of example/Program.cs";
        }
        return Host.QuitRequested ? "the game quit" : Screen();
    }

    /// <summary>The scene, its texts, buttons and blade, the sounds playing, the ads shown and the
    /// games service's state.</summary>
    static string Screen()
    {
        var parts = new List<string> { "scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name };
        foreach (Text text in Scenes.All<Text>())
            parts.Add(text.name + " \"" + text.text + "\"");
        var buttons = Scenes.All<Button>().ConvertAll(b => b.name);
        parts.Add("buttons: " + string.Join(" ", buttons));
        var panels = Scenes.All<Image>().FindAll(i => i.GetComponent<Button>() == null).ConvertAll(i => i.name);
        parts.Add("panels: " + string.Join(" ", panels));
        Transform blade = Scenes.Blade();
        if (blade != null)
            parts.Add("blade at " + blade.position + " turned " + blade.eulerAngles.z.ToString("F0"));
        var playing = new List<string>();
        foreach (Sound s in BM_SoundManager.Instance.sounds)
            if (s.source != null && s.source.isPlaying)
                playing.Add(s.name + (s.source.mute ? " (muted)" : ""));
        parts.Add("playing: " + string.Join(" ", playing));
        parts.Add("coins " + BM_GameManager.Instance.Coin + ", time scale " + Time.timeScale);
        parts.Add("ads: banner " + (MobileAds.BannerShown ? "shown" : "hidden") + ", " + MobileAds.InterstitialsShown + " interstitial(s), " + MobileAds.VideosShown + " video(s)");
        PlayGamesPlatform games = PlayGamesPlatform.Instance;
        parts.Add("games service: " + (games.authenticated ? "signed in" : "signed out") + ", achievements: " + string.Join(" ", games.Achievements.Keys) + ", UIs asked for: " + string.Join(" ", games.ShownUIs));
        return string.Join(" | ", parts);
    }
}
