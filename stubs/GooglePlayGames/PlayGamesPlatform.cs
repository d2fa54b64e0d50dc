// Stand-in for the GooglePlayGames plug-in (the games service is not rebuilt): it signs a local
// player in and out, keeps each achievement reported while signed in with its progress, and
// records each UI that is asked for. The host reads Achievements and ShownUIs.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; private set; }

        /// <summary>The progress of each reported achievement, by id.</summary>
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        /// <summary>The UIs asked for, in order: "achievements" or "leaderboard".</summary>
        public readonly List<string> ShownUIs = new List<string>();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform();
        }

        public static void Activate() { Social.Active = Instance; }

        public bool authenticated { get; private set; }
        public ILocalUser localUser { get { return this; } }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback?.Invoke(true);
        }

        public void SignOut() { authenticated = false; }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (authenticated)
                Achievements[achievementID] = progress;
            callback?.Invoke(authenticated);
        }

        public void ShowAchievementsUI() { ShownUIs.Add("achievements"); }
        public void ShowLeaderboardUI() { ShownUIs.Add("leaderboard"); }
    }
}
