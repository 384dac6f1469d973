// Stand-in for the Google Play Games plugin, not the plugin: it signs a local player in, with no server.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;

        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

        public PlayGamesPlatform localUser => this;
        public bool authenticated { get; private set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();
        public static void Activate() => Social.Active = Instance;

        public bool IsAuthenticated() => authenticated;

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds at once in this stub, unlike the plugin, whose sign-in can
            // fail and reports later.
            authenticated = true;
            callback(true);
        }

        public void ShowLeaderboardUI(string leaderboardId) => Console.WriteLine("Google Play Games shows the leaderboard " + leaderboardId);
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}
