using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>What the player does in the tests: start the game, press, go through loading, throw.</summary>
public static class Game
{
    /// <summary>A new start of the game on an empty save file, up to its first frames.</summary>
    public static string Boot()
    {
        string prefs = Path.GetTempFileName();
        Random.InitState(1);
        Scenes.Boot(prefs);
        Scenes.Wait(0.1f);
        return prefs;
    }

    /// <summary>The live components of a type in the loaded scenes, active or not.</summary>
    public static List<T> Made<T>() where T : Component
    {
        return Host.Objects().FindAll(go => go.GetComponent<T>() != null).ConvertAll(go => go.GetComponent<T>());
    }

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

    public static Controller_Dagger Start(string mode)
    {
        Boot();
        Go("Start");
        Go(mode);
        return Scenes.All<Controller_Dagger>()[0];
    }

    /// <summary>A swipe down from the middle of the screen, then a few frames of flight.</summary>
    public static void Throw()
    {
        Scenes.Touch(TouchPhase.Began, 360, 600);
        Scenes.Touch(TouchPhase.Moved, 360, 300);
        Scenes.Touch(TouchPhase.Ended, 360, 300);
        Scenes.Wait(0.1f);
    }
}
